/*
 * Sets up the condom menu panel and two crowd panels for the shop scene. All three are
 * instantiated from prefabs as siblings of this object, and their panel components are kept for
 * later reveal and hide calls. The menu receives this script and the speaker object from this
 * object's InteractiveObjects component. The crowd panels start inactive. ShowCrowd activates and
 * reveals both and restarts their sprite animations, while HideCrowd only hides them.
 */
using UnityEngine;

public class QuikMartInteriorCondom : MonoBehaviour {
	public NPCAnimation m_LarryShoppingAnimations;
	
	public GameObject m_CondomPanelPrefab;
	private UIBistateInteractivePanel m_CondomPanel;

	public GameObject m_CrowdFrontPrefab;
	public GameObject m_CrowdMidPrefab;
	private UIBistateInteractivePanel m_CrowdFront;
	private UIBistateInteractivePanel m_CrowdMid;
	
	void Start()
	{
		GameObject go = GameObject.Instantiate( m_CondomPanelPrefab ) as GameObject;
		go.transform.parent = gameObject.transform.parent;
		m_CondomPanel = go.GetComponent<UIBistateInteractivePanel>();
		
		CondomMenu condomMenu = go.GetComponent<CondomMenu>();
		// Requires an InteractiveObjects component on this object, or the lookup fails.
		condomMenu.SetSpeakerObject( gameObject.GetComponent<InteractiveObjects>().m_SpeakerObject );
		condomMenu.SetCondomScript( this );
		
		// CROWDS
		go = GameObject.Instantiate( m_CrowdFrontPrefab ) as GameObject;
		go.transform.parent = gameObject.transform.parent;
		m_CrowdFront = go.GetComponent<UIBistateInteractivePanel>();
		// Both crowds are deactivated right after their components are cached, so ShowCrowd must
		// reactivate each one before Reveal.
		go.SetActive( false );

		go = GameObject.Instantiate( m_CrowdMidPrefab ) as GameObject;
		go.transform.parent = gameObject.transform.parent;
		m_CrowdMid = go.GetComponent<UIBistateInteractivePanel>();
		go.SetActive( false );
	}
	
	private void SetIdle()
	{
		// Slot 6 is set to Idle with 1f before the idle plays. ResetIdle returns the same slot to
		// Special with 0f.
		m_LarryShoppingAnimations.SetAnimationParameters( 6, NPCAnimation.eAnimationType.Idle, 1f );
		m_LarryShoppingAnimations.PlayIdle();
	}

	private void ResetIdle()
	{
		m_LarryShoppingAnimations.SetAnimationParameters( 6, NPCAnimation.eAnimationType.Special, 0f );
	}
	
	private void ShowCondomPanel()
	{
		m_CondomPanel.Reveal();
	}

	public void ShowCrowd()
	{
		m_CrowdFront.gameObject.SetActive( true );
		m_CrowdFront.Reveal();
		// GetComponentsInChildren is called after activation, so it finds sprites on the
		// now-active children.
		SuperSprite[] sprites = m_CrowdFront.GetComponentsInChildren<SuperSprite>();
		foreach( SuperSprite s in sprites )
		{
			s.PlayAnim(0);
		}
		
		m_CrowdMid.gameObject.SetActive( true );
		m_CrowdMid.Reveal();
		sprites = m_CrowdMid.GetComponentsInChildren<SuperSprite>();
		foreach( SuperSprite s in sprites )
		{
			s.PlayAnim(0);
		}
	}
	
	public void HideCrowd()
	{
		m_CrowdFront.Hide();
		m_CrowdMid.Hide();
	}
}
