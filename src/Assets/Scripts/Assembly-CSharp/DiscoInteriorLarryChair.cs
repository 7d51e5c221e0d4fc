using UnityEngine;

/// <summary>
/// Runs Larry's chair sequence once per scene load. The first update decides whether he stands up.
/// If he does, it waits for player control and then for the get-up animation. Done has no case, so
/// the component then does nothing.
/// </summary>
public class DiscoInteriorLarryChair : MonoBehaviour
{
	enum eSitState
	{
		Set = 0,
		Sit,
		Stand,
		Standing,
		Done
	}
	
	public NPCAnimation m_LarryChairAnimations;
	
	private eSitState m_SitState;
	
	private void Update ()
	{
		if (GameVariables.GetInstance() == null)
		{
			// Skip update until all needed global variables are active in the scene
			return;
		}
		switch (m_SitState)
		{
		case eSitState.Set:		// Larry sits in chair
			if (GameVariables.GetInstance().GetString(eGameVariable.LastSceneName) == "Room615FawnCloseUp" &&
				GameVariables.GetInstance().GetBool(eGameVariable.TriggerLarryStandDisco))
			{
				// Get up from chair
				m_SitState = eSitState.Stand;
				// Clearing the trigger means a later return from the same close-up leaves him
				// seated unless something sets it again.
				GameVariables.GetInstance().UpdateBool(eGameVariable.TriggerLarryStandDisco, false);
				m_LarryChairAnimations.PlayAnimationAtIndex(0, false);
			}
			else
			{
				m_SitState = eSitState.Done;
			}
			return;	// the state set here plays on from the next update
		case eSitState.Stand:	// If user has control, trigger get up animation
			// Waits in any scene state other than Normal, so the get-up starts only once the
			// player has control.
			if (GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
			{
				m_SitState = eSitState.Standing;
				m_LarryChairAnimations.PlayAnimationAtIndex(1, false);
			}
			break;
		case eSitState.Standing:// Animate to get up from chair
			// Polled every frame until animation 1 ends; then Larry is handed back facing left.
			if (!m_LarryChairAnimations.IsAnimatingAtIndex(1))
			{
				m_SitState = eSitState.Done;
				m_LarryChairAnimations.StopCurrentAnimation();
				PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
			}
			break;
		}
		if (m_SitState == eSitState.Set && GameVariables.GetInstance() != null)
		{
			if (GameVariables.GetInstance().GetString(eGameVariable.LastSceneName) == "Room615FawnCloseUp")
			{
				// Animate Larry getting up from chair
				m_LarryChairAnimations.PlayAnimationAtIndex(0, false);
				m_SitState = eSitState.Stand;
			}
			else
			{
				// Larry sits in chair
				m_SitState = eSitState.Done;
			}
		}
		else if (m_SitState == eSitState.Stand && GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
		{
			// Animate to get up from chair
			m_LarryChairAnimations.PlayAnimationAtIndex(1, false);
			m_SitState = eSitState.Standing;
		}
	}
}
