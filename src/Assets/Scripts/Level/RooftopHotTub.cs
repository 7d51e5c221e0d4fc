/*
 * Restores the rooftop hot-tub scene from saved flags and drives the closing animation sequence.
 * On the first frame where GameVariables and the Larry object both exist, Update places Larry in
 * the tub or in an undressing state, and uses the valve use count to decide whether Eve's bubbles
 * run. On later frames it waits for the side animation to end before idling, and steps through
 * eFinaleState only when the awaited animation slots have stopped. The private methods switch
 * Larry's collision objects as he undresses, dresses and enters the tub.
 */
using UnityEngine;

public class RooftopHotTub : MonoBehaviour {
	public GameObject m_LarryDressDestinationObject;
	
	public GameObject m_LarryNakedCollision;
	public GameObject m_LarryClothesCollision;
	public GameObject m_LarryInHotTubCollision;
	
	public BoxCollider m_ValveCollider;

	public NPCAnimation m_LarryDressAnimations;
	public NPCAnimation m_LarryHotTubAnimations;
	public NPCAnimation m_EveAnimations;
	public NPCAnimation m_EveBubbleAnimations;
	
	public NPCAl m_NPCAl;
	
	private bool m_SetScene = true;
	
	private bool m_BubblesOn = true;
	
	private bool m_StartSideIdle;
	
	private eFinaleState m_FinaleState;
	
	private enum eFinaleState
	{
		None,
		EveToCenter,
		LarryToCenter,
		EveGoDown,
		LarryWink,
		LarryGoDown,
		TheEnd
	};
	
	void Start()
	{
		// All three collision objects start off; the first Update turns on the ones that match the
		// saved state.
		m_LarryNakedCollision.SetActive( false );
		m_LarryClothesCollision.SetActive( false );
		m_LarryInHotTubCollision.SetActive( false );
	}
	
	void Update()
	{
		if( m_SetScene && GameVariables.GetInstance() != null && PlayerController.GetInstance().GetLarryObject() != null)
		{
			m_SetScene = false;
			
			// The order makes being in the tub win over naked, and naked win over half-naked. If
			// no flag is set, the collisions stay off.
			if( GameVariables.GetInstance().GetBool( eGameVariable.InHotTub ) )
			{
				PlayerController.GetInstance().SetAutoFace( false );
				PlayerController.GetInstance().HideNormalLarry( true );
				m_LarryInHotTubCollision.SetActive( true );
				StartSideIdle();
				PlayerController.GetInstance().SetLarryObjectPosition( m_LarryDressDestinationObject.transform.position );
				m_LarryClothesCollision.SetActive( true );
				m_LarryDressAnimations.PlayAnimationAtIndex( 4, false );	// "empty"
			}
			else if( GameVariables.GetInstance().GetBool( eGameVariable.LarryNaked ) )
			{
				StartUndressing();
				m_LarryDressAnimations.PlayAnimationAtIndex( 1, true );		// "naked"
			}
			else if( GameVariables.GetInstance().GetBool( eGameVariable.LarryHalfNaked ) )
			{
				StartUndressing();
				m_LarryDressAnimations.PlayAnimationAtIndex( 0, true );		// "open"
			}
			
			// A use count of 9 starts the bubbles and a count of 10 leaves them off. When they are
			// off, every bubble animation in the finale is skipped.
			if( GameVariables.GetInstance().GetInt( eGameVariable.ValveUseCount ) < 10 )
			{
				m_BubblesOn = true;
				m_EveBubbleAnimations.PlayAnimationAtIndex( 0, false );
			}
			else
			{
				m_BubblesOn = false;
			}
		}
		
		if( m_StartSideIdle )
		{
			// StartSideIdle only sets this flag and slot 2's type; the idle itself starts once
			// slot 1 has stopped.
			if( !m_LarryHotTubAnimations.IsAnimatingAtIndex( 1 ) )
			{
				m_StartSideIdle = false;
				m_LarryHotTubAnimations.PlayIdle();
			}
		}
		
		switch( m_FinaleState )
		{
		case eFinaleState.EveToCenter:	// Wait until Eve is in the middle. Play to center.
			
			// Eve's move in slot 1 and Larry's "middle" in slot 3 both start in StartFinale, and
			// both must finish before Larry plays to center.
			if( !m_EveAnimations.IsAnimatingAtIndex( 1 ) && !m_LarryHotTubAnimations.IsAnimatingAtIndex( 3 ) )
			{
				m_FinaleState = eFinaleState.LarryToCenter;
				m_LarryHotTubAnimations.PlayAnimationAtIndex( 4, false );	// Play to center
			}
			break;
		case eFinaleState.LarryToCenter:	// Wait until Larry is at center. Play go down. Eve goes down.
			
			if( !m_LarryHotTubAnimations.IsAnimatingAtIndex( 4 ) )
			{
				m_FinaleState = eFinaleState.EveGoDown;
				m_EveAnimations.PlayAnimationAtIndex( 2, false );			// Eve goes down
				if( m_BubblesOn ) {
					m_EveBubbleAnimations.PlayAnimationAtIndex( 2, false );	// Eve bubbles stop
				}
				m_LarryHotTubAnimations.PlayAnimationAtIndex( 5, false );	// "goDown"
			}
			break;
		case eFinaleState.EveGoDown:		// Wait until Eve has gone down. Play wink. Eve bubbles on.
			
			if( !m_EveAnimations.IsAnimatingAtIndex( 2 ) )
			{
				// Eve stops as soon as her go-down ends, but the state stays EveGoDown until
				// Larry's slot 5 also finishes, so this branch can run for several frames.
				m_EveAnimations.StopAll();
				if( m_BubblesOn ) {
					m_EveBubbleAnimations.StopAll();								// Eve bubbles on
				}
				
				if( !m_LarryHotTubAnimations.IsAnimatingAtIndex( 5 ) ){
					m_FinaleState = eFinaleState.LarryWink;
					m_LarryHotTubAnimations.PlayAnimationAtIndex( 6, false );		// "wink"
				}
			}
			break;
		case eFinaleState.LarryWink:		// Wait until Larry has winked. Larry goes down.
			
			if( !m_LarryHotTubAnimations.IsAnimatingAtIndex( 6 ) )
			{
				m_FinaleState = eFinaleState.LarryGoDown;
				m_LarryHotTubAnimations.PlayAnimationAtIndex( 7, false );		// "goDown"
			}
			break;
		case eFinaleState.LarryGoDown:		// Wait until Larry has gone down.
			
			if( !m_LarryHotTubAnimations.IsAnimatingAtIndex( 7 ) )
			{
				m_FinaleState = eFinaleState.TheEnd;
				m_LarryHotTubAnimations.StopAll();
				
				// Achievements are checked only here, on the single transition into TheEnd, which
				// does nothing further.
				if(GameVariables.GetInstance().GetBool( eGameVariable.NeverPeedOn ))
				{
					AchievementsManager.GetInstance().EarnAchievement(eAchievement.OrderOfTheWhitePants);
				}
				if(GameVariables.GetInstance().GetBool( eGameVariable.NeverBeenBroke ))
				{
					AchievementsManager.GetInstance().EarnAchievement(eAchievement.FiscallyResponsible);
				}
				
				m_NPCAl.StartFinale();
			}
			break;
		case eFinaleState.TheEnd:
			break;
		}
	}
	
	private void StartUndressing()
	{
		PlayerController.GetInstance().SetAutoFace( false );
		
		m_LarryNakedCollision.SetActive( true );
		m_LarryClothesCollision.SetActive( true );
	}
	
	private void GetDressed()
	{
		PlayerController.GetInstance().SetAutoFace( true );
		
		m_LarryNakedCollision.SetActive( false );
		m_LarryClothesCollision.SetActive( true );
	}
	
	private void EnterHotTub()
	{
		// Awards 500 points under Enter_Hot_Tub_with_Eve each time this runs.
		InGamePointsManager.instance.AddPoints( InGamePointsManager.eGamePoints.Enter_Hot_Tub_with_Eve, 500 );
		
		m_LarryDressAnimations.PlayAnimationAtIndex( 4, false ); // "empty"
		
		m_LarryNakedCollision.SetActive( false );
		m_LarryInHotTubCollision.SetActive( true );
	}
	
	private void StartSideIdle()
	{
		m_StartSideIdle = true;
		m_LarryHotTubAnimations.SetAnimationParameters( 2, NPCAnimation.eAnimationType.Idle, 1f ); // breathe
	}
	
	private void StartFinale()
	{
		// Blocks input, then enters EveToCenter and starts the two animations that state waits on.
		GameManager.GetInstance().BlockInput(true);
		m_FinaleState = eFinaleState.EveToCenter;
		m_EveAnimations.PlayAnimationAtIndex( 1, false ); // move to middle of hot tub
		if( m_BubblesOn ) {
			m_EveBubbleAnimations.PlayAnimationAtIndex( 1, false ); 	// Eve bubbles off
		}
		m_LarryHotTubAnimations.PlayAnimationAtIndex( 3, false );		// "middle"
	}
	
	private void EmptyInventoryHand()
	{
		InventoryManager.GetInstance().DeselectItem();
	}
}
