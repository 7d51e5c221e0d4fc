/*
 * Shows a PIN entry popup with its own camera and blocks game input while it is open.
 * BringInIAPPopup registers the camera with UIManager and resets the texts and the placeholder;
 * DismissIAPPopup undoes each of those steps. The input field's focus delegate clears the
 * placeholder, and its validation delegate strips every non-digit, so "12a-34" becomes "1234".
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class TwitterPopUp : MonoBehaviour
{
	public UITextField m_PINInput;
	public SpriteText m_StatusText;
	public GameObject m_PopupBox;

	public SpriteText m_PopUpText;

	public SpriteText m_ConnectButtonText;

	public GameObject m_InputBlocker;

	public Camera m_Camera;


	private bool m_DefaultText = true;
	private bool m_FirstShowSave = true;
	private static bool _instanceFound = false;

	public static TwitterPopUp m_This = null;
	void Awake()
	{
		_instanceFound = true;

		m_This = this;
	}

	// Use this for initialization
	void Start()
	{
		m_InputBlocker.SetActive(false);
		m_StatusText.Hide(true);

		m_PopupBox.SetActive(false);

		m_PINInput.SetFocusDelegate(this.FocusSaveName);
		m_PINInput.SetValidationDelegate(this.ValidatePIN);

	}

	public void BringInIAPPopup()
	{
		GameObject obj = GameObject.FindWithTag("UIManager");
		UIManager manager = obj.GetComponent<UIManager>();

		// A camera ID of -1 means the camera is not yet registered, so repeated calls add it only
		// once.
		if (manager.GetCameraID(m_Camera) == -1)
		{
			manager.AddCamera(m_Camera, m_Camera.cullingMask, 100, 0);
		}

		GameManager.GetInstance().ShowDefaultPointer(true);

		m_PopUpText.Text = "Please enter your PIN from the website here";
		m_ConnectButtonText.Text = "Connect";

		m_Camera.enabled = true;

		m_InputBlocker.SetActive(true);
		m_PopupBox.SetActive(true);

		GameManager.GetInstance().BlockInput(true);

		m_PINInput.controlIsEnabled = true;

		m_PINInput.Text = "Enter PIN";
		// Marks the field as showing the placeholder, so the next focus clears it.
		m_DefaultText = true;

	}


	public void DismissIAPPopup()
	{
		GameObject obj = GameObject.FindWithTag("UIManager");
		UIManager manager = obj.GetComponent<UIManager>();

		if (manager.GetCameraID(m_Camera) != -1)
		{
			manager.RemoveCamera(m_Camera);
		}

		m_Camera.enabled = false;

		m_InputBlocker.SetActive(false);
		m_PopupBox.SetActive(false);

		GameManager.GetInstance().BlockInput(false);

		m_PINInput.controlIsEnabled = false;
	}

	public void ConnectButtonPressed()
	{
		if(SocialManager.instance.IsInternetConnected())
		{
			if(m_PINInput.text.Length > 0)
			{
				DismissIAPPopup();
			}
			else
			{
				DismissIAPPopup();
			}
		}
		else
		{
			DismissIAPPopup();
		}
	}

	private void FocusSaveName(UITextField field)
	{
		// Clears the placeholder on the first focus after each BringInIAPPopup; later focuses keep
		// what was typed.
		if (m_DefaultText == true)
		{
			m_DefaultText = false;
			m_FirstShowSave = false;
			field.Text = string.Empty;
		}
		else if (m_FirstShowSave)
		{
			m_FirstShowSave = false;
			field.Text = string.Empty;
		}
	}

	private string ValidatePIN(UITextField field, string text, ref int insertionPoint)
	{
		text = Regex.Replace(text, "[^0-9]", string.Empty);
		return text;
	}
}
