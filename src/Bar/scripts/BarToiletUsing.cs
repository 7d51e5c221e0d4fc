/*
 * Tracks whether Larry sits on the toilet through the OnTheToilet game variable. While he sits, an
 * NPC animation plays a two-layer idle and a blocking collision object is enabled. One shared
 * instance is kept, and GetOffToilet tells outside code that Larry is seated and starts the
 * get-off dialogue.
 */
using UnityEngine;

public class BarToiletUsing : MonoBehaviour
{
	// Singleton
	private static BarToiletUsing m_Instance;

	// Inspector Assigned
	public AudioSource m_SFXFart = null;
	public NPCAnimation m_NPCAnimation = null;
	public GameObject m_LarryOnToiletCollision = null;
	public GameObject m_GetOffToiletDialogue = null;

	// Private
	private bool m_ResetUsing = true;

	private void Awake()
	{
		// The first instance becomes the shared one; any later copy destroys its own GameObject.
		if (m_Instance == null) {
			m_Instance = this;
		} else {
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another BarToiletUsing.");
		}
	}

	public static BarToiletUsing GetInstance()
	{
		return m_Instance;
	}

	private void Update()
	{
		// sneaky little backdoor using to make sure Larry can get off the toilet
		if (m_ResetUsing && GameVariables.GetInstance() != null) {
			// Runs once, on the first frame GameVariables exists, so the scene starts with Larry
			// off the toilet and the collision disabled.
			m_ResetUsing = false;
			GameVariables.GetInstance().UpdateBool (eGameVariable.OnTheToilet, false);
			m_LarryOnToiletCollision.SetActive(false);
		}
	}

	private void OnToilet()
	{
		GameVariables.GetInstance().UpdateBool (eGameVariable.OnTheToilet, true);
		m_NPCAnimation.SetAnimationParameters(0, NPCAnimation.eAnimationType.Idle, 0.9f);
		m_NPCAnimation.SetAnimationParameters(1, NPCAnimation.eAnimationType.Idle, 0.1f);
		m_NPCAnimation.PlayIdle();
		m_LarryOnToiletCollision.SetActive(true);
	}

	private void Fart()
	{
		m_SFXFart.Play();
	}

	private void OffToilet()
	{
		GameVariables.GetInstance().UpdateBool (eGameVariable.OnTheToilet, false);
		m_NPCAnimation.StopAll();
		m_NPCAnimation.SetAnimationParameters(0, NPCAnimation.eAnimationType.Special, 0f);
		m_NPCAnimation.SetAnimationParameters(1, NPCAnimation.eAnimationType.Special, 0f);
		m_LarryOnToiletCollision.SetActive(false);
	}

	public bool GetOffToilet()
	{
		// this is special code written to block inputs versus the toilet object
		if (GameVariables.GetInstance().GetBool(eGameVariable.OnTheToilet)) {
			// Returns true only when the variable says Larry is seated, after starting the get-off
			// dialogue; otherwise it returns false and does nothing.
			GameManager.GetInstance().DoVerbOverrideBase(m_GetOffToiletDialogue);
			return true;
		}
		return false;
	}

	private void DoNextAction()
	{
		PlayerController.GetInstance().DoNextAction();
	}
}
