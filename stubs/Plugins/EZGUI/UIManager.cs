// Plain stand-in for EZ GUI's UIManager (AnBSoft), members this game calls: the UI's cameras, input lock and focus.
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	private static UIManager s_Instance;

	// The cameras it takes input through, in order.
	public EZCamSettings[] uiCameras = new EZCamSettings[0];

	private int m_InputLockCount;

	private IUIObject m_FocusObject;

	// The UIManager in the scene.
	public static UIManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = (UIManager)FindObjectOfType(typeof(UIManager));
			}

			return s_Instance;
		}
	}

	void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
		}
	}

	// Index of the camera among uiCameras, or -1.
	public int GetCameraID(Camera cam)
	{
		for (int i = 0; i < uiCameras.Length; i++)
		{
			if (uiCameras[i].camera == cam)
			{
				return i;
			}
		}

		return -1;
	}

	public void AddCamera(Camera cam, int mask, float depth, int index)
	{
		EZCamSettings settings = new EZCamSettings();
		settings.camera = cam;
		settings.mask = mask;
		settings.rayDepth = depth;

		List<EZCamSettings> cameras = new List<EZCamSettings>(uiCameras);
		cameras.Insert(System.Math.Max(0, System.Math.Min(index, cameras.Count)), settings);
		uiCameras = cameras.ToArray();
	}

	public void RemoveCamera(Camera cam)
	{
		List<EZCamSettings> cameras = new List<EZCamSettings>(uiCameras);
		cameras.RemoveAll(settings => settings.camera == cam);
		uiCameras = cameras.ToArray();
	}

	// While locked (each LockInput until its UnlockInput), controls take no input.
	public void LockInput()
	{
		m_InputLockCount++;
	}

	public void UnlockInput()
	{
		if (m_InputLockCount > 0)
		{
			m_InputLockCount--;
		}
	}

	public bool IsInputLocked()
	{
		return m_InputLockCount > 0;
	}

	// The control with the keyboard focus; a text field given the focus calls its focus delegate.
	public IUIObject FocusObject
	{
		get { return m_FocusObject; }
		set
		{
			m_FocusObject = value;
			UITextField textField = value as UITextField;
			if (textField != null)
			{
				textField.GotFocus();
			}
		}
	}
}
