/*
 * Starts the wedding by running this object's verb override, and switches Fawn's animation slots
 * between two layouts. The normal Larry is hidden while the first layout is active and shown again
 * when it ends.
 */
using UnityEngine;

public class QuikiWedInteriorWedding : MonoBehaviour {
	public NPCAnimation m_FawnAnimations;
	
	private void StartWedding()
	{
		GameManager.GetInstance().DoVerbOverrideBase( gameObject );
	}
	
	private void BasicPosition()
	{
		// BasicPosition makes slots 0 and 3 Special and slots 2, 4 and 5 Idle or Phonemes.
		// EndBasicPosition inverts this, so calling the pair swaps which group of slots is live.
		m_FawnAnimations.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Special, 0f );
		m_FawnAnimations.SetAnimationParameters( 3, NPCAnimation.eAnimationType.Special, 0f );
		
		m_FawnAnimations.SetAnimationParameters( 2, NPCAnimation.eAnimationType.Idle, 1f );
		m_FawnAnimations.SetAnimationParameters( 4, NPCAnimation.eAnimationType.Phonemes, 0f );
		m_FawnAnimations.SetAnimationParameters( 5, NPCAnimation.eAnimationType.Phonemes, 0f );
		m_FawnAnimations.PlayIdle();
		
		PlayerController.GetInstance().HideNormalLarry( true );
	}
	
	private void EndBasicPosition()
	{
		m_FawnAnimations.SetAnimationParameters( 2, NPCAnimation.eAnimationType.Special, 0f );
		m_FawnAnimations.SetAnimationParameters( 4, NPCAnimation.eAnimationType.Special, 0f );
		m_FawnAnimations.SetAnimationParameters( 5, NPCAnimation.eAnimationType.Special, 0f );
		
		m_FawnAnimations.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Idle, 1f );
		m_FawnAnimations.SetAnimationParameters( 3, NPCAnimation.eAnimationType.Phonemes, 0f );
		m_FawnAnimations.PlayIdle();
		
		PlayerController.GetInstance().HideNormalLarry( false );
	}
}
