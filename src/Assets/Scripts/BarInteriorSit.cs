/*
 * Tracks Larry sitting on a bar stool. On the first frame GameVariables exists, SittingInBar is
 * cleared and the on-stool collision is hidden, and OnStool shows that collision. While
 * SittingInBar is set, GetOffStool hides it, plays the get-off dialogue and returns true;
 * otherwise it returns false. DoNextAction passes through to the player controller.
 */
using UnityEngine;

public class BarInteriorSit : MonoBehaviour
{
	/// <summary>
	/// Only the first instance is kept; duplicates destroy their game object in Awake.
	/// </summary>
	private static BarInteriorSit m_Instance;
	public GameObject m_GetOffStoolDialogue;
	public GameObject m_LarryOnStoolCollision;
	private bool m_ResetSitting = true;
	
	void Awake()
	{
		if( m_Instance == null )
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another " + typeof(BarInteriorSit) + ".");
		}
	}
	public static BarInteriorSit GetInstance()
	{
		return m_Instance;
	}
	
	void Update()
	{
		if( m_ResetSitting == true && GameVariables.GetInstance() != null )
		{
			m_ResetSitting = false;
			GameVariables.GetInstance().UpdateBool(eGameVariable.SittingInBar, false);
			m_LarryOnStoolCollision.SetActive(false);
		}
	}
	
	private void OnStool()
	{
		m_LarryOnStoolCollision.SetActive(true);
	}
	
	public bool GetOffStool()
	{
		if( GameVariables.GetInstance().GetBool(eGameVariable.SittingInBar) == true )
		{
			m_LarryOnStoolCollision.SetActive(false);
			GameManager.GetInstance().DoVerbOverrideBase(m_GetOffStoolDialogue);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private void DoNextAction()
	{
		PlayerController.GetInstance().DoNextAction();
	}
}
