/*
 * Runs an NPC that walks into the scene, stops and starts a dialogue, and can later walk back out.
 * TriggerBum picks the reason for the walk: the player has no money, a cheat, or a random roll in
 * two named scenes. StartWalking then works out the start and end points, the walk time and which
 * way the sprite faces. Update moves the NPC between those points each frame and, on arrival,
 * moves to the next state for that walk. SetPoints must run before any walk, because every walk
 * reads the spawn point.
 */
using UnityEngine;

public class NPCBum : MonoBehaviour
{
	/// <summary>
	/// TriggerBum compares these with Random.value. The chance is one half while GaveBoxWineToBum
	/// is false and about one in six after it is set.
	/// </summary>
	private const float m_SpawnChancePreWine = 0.50f;
	private const float m_SpawnChancePostWine = 0.1666666667f;
	
	private const float m_WalkSpeed = 1.5f;
	
	public NPCAnimation m_BumAnimations;
	
	public BoxCollider m_BumCollider;
	
	public GameObject m_IntroDialogue;
	public GameObject m_MoneyDialogue;
	
	private GameObject m_SpawnPoint;
	private GameObject m_StopPoint;
	/// <summary>
	/// Limits for the money walk. When m_ZLimit is nonzero and Larry stands at a greater z, the end
	/// point is clamped to this z and to m_YLimit.
	/// </summary>
	private float m_ZLimit;
	private float m_YLimit;
	private Vector3 m_StartPosition;
	private Vector3 m_EndPosition;
	/// <summary>
	/// m_WalkTime is the length of the walk in seconds and m_WalkCounter is the time elapsed;
	/// Update interpolates by their ratio.
	/// </summary>
	private float m_WalkTime;
	private float m_WalkCounter;
	
	public enum eBumState
	{
		NotInScene,
		WaitForLarry,
		EnterNormal,
		EnterForMoney,
		Exit,
		Idle,
		GiveMoney
	};
	
	private eBumState m_BumState;
	
	void Start()
	{
		m_BumAnimations.StopAll();
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch( m_BumState )
		{
		case eBumState.NotInScene:
			break;
			
		// Only TriggerBum sets this state, on the broke path. It holds the walk until the player
		// controller reports idling.
		case eBumState.WaitForLarry:
		{
			if( PlayerController.GetInstance().IsIdling() )
			{
				StartWalking( eBumState.EnterForMoney );
			}
		}
		break;
			
		case eBumState.EnterNormal:
		case eBumState.EnterForMoney:
		case eBumState.Exit:
		{
			// If start and end are the same point, the walk time is zero and the counter is not
			// below it, so the arrival branch runs on the first frame.
			if( m_WalkCounter < m_WalkTime )
			{
				float blendTime = m_WalkCounter / m_WalkTime;
				if( blendTime > 1.0f )
				{
					blendTime = 1.0f;
				}
				gameObject.transform.position = Vector3.Lerp( m_StartPosition, m_EndPosition, blendTime );
				m_WalkCounter += Time.deltaTime;	
			}
			else
			{
				// On arrival, the state that StartWalking chose decides what happens next: idle
				// with the intro dialogue, hand over money, or leave the scene.
				if( m_BumState == eBumState.EnterNormal )
				{
					m_BumState = eBumState.Idle;
					m_BumAnimations.PlayIdle();
					GameManager.GetInstance().DoVerbOverrideBase( m_IntroDialogue );
					m_BumCollider.enabled = true;
				}
				else if( m_BumState == eBumState.EnterForMoney )
				{
					m_BumState = eBumState.GiveMoney;
					GameManager.GetInstance().BlockInput( false );
					m_BumAnimations.PlayIdle();
					// Turns Larry toward the bum: he faces right when he stands to the left of it.
					if( PlayerController.GetInstance().GetLarryObject().transform.position.x < gameObject.transform.position.x )
					{
						PlayerController.GetInstance().GetLarryBasicAnims().FaceRight();
					}
					else
					{
						PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
					}
					GameManager.GetInstance().DoVerbOverrideBase( m_MoneyDialogue );
				}
				else
				{
					m_BumState = eBumState.NotInScene;
					m_BumAnimations.StopAll();
					// Clearing TriggerBum after the exit stops TriggerBum's random-spawn branch
					// until the variable is set true again.
					GameVariables.GetInstance().UpdateBool( eGameVariable.TriggerBum, false );
				}
			}
		}
		break;
		
		case eBumState.Idle:
			break;
		
		case eBumState.GiveMoney:
			break;
		}
	}
	
	public void SetPoints( GameObject spawn, GameObject stop, float zLimit, float yLimit )
	{
		m_SpawnPoint = spawn;
		m_StopPoint = stop;
		m_ZLimit = zLimit;
		m_YLimit = yLimit;
	}
	
	public bool TriggerBum( bool cheat = false )
	{
		// Having no money comes before the cheat and the random roll. The method returns true with
		// the bum in WaitForLarry and input blocked.
		if( GameVariables.GetInstance().GetInt( eGameVariable.TotalMoney ) <= 0 )
		{
			GameVariables.GetInstance().UpdateBool( eGameVariable.NeverBeenBroke, false );
			m_BumState = eBumState.WaitForLarry;
			GameManager.GetInstance().BlockInput( true );
			return true;
		}
		
		if( cheat )
		{
			StartWalking( eBumState.EnterNormal );
			return true;
		}
		
		if( GameVariables.GetInstance().GetBool( eGameVariable.TriggerBum ) )
		{
			// Random spawns happen only in these two scenes and only while the TriggerBum variable
			// is true. Random.value lies in [0,1], so a chance of 0.5 passes about half the time.
			if( GameVariables.GetInstance().GetString( eGameVariable.CurrentSceneName ) == "Room600DiscoExterior" ||
				GameVariables.GetInstance().GetString( eGameVariable.CurrentSceneName ) == "Room500QuikMartExterior" )
			{
				float spawnChance = 0;
				if( GameVariables.GetInstance().GetBool( eGameVariable.GaveBoxWineToBum ) == false )
				{
					spawnChance = m_SpawnChancePreWine;
				}
				else
				{
					spawnChance = m_SpawnChancePostWine;
				}
				
				if( Random.value <= spawnChance )
				{
					StartWalking( eBumState.EnterNormal );
					return true;
				}
			}
		}
		return false;
	}
	
	private void Exit()
	{
		StartWalking( eBumState.Exit );
	}
	
	private void StartWalking( eBumState bState )
	{
		if( bState == eBumState.EnterNormal )
		{
			// With no stop point the walk is skipped and the state stays as it was.
			if( m_StopPoint == null )
			{
				return;
			}
			
			m_StartPosition = m_SpawnPoint.transform.position;
			m_EndPosition = m_StopPoint.transform.position;
		}
		else if( bState == eBumState.EnterForMoney )
		{
			//position the bum next to Larry and have him give the money
			m_StartPosition = m_SpawnPoint.transform.position;
			
			m_EndPosition = PlayerController.GetInstance().GetLarryObject().transform.position;	
			// A nonzero z limit that Larry exceeds clamps the end point's z and y. Otherwise the
			// end point is 0.4 below Larry's y.
			if( m_ZLimit != 0 && m_EndPosition.z > m_ZLimit )
			{
				m_EndPosition.z = m_ZLimit;
				m_EndPosition.y = m_YLimit;
			}
			else
			{
				m_EndPosition.y -= 0.4f;
			}
			
			// Moves the end point 3 units toward the spawn side. Example: spawn at x 10 and Larry
			// at x 2 give an end x of 5, beside Larry rather than on top of him.
			if( m_EndPosition.x < m_StartPosition.x )
			{
		  		m_EndPosition.x += 3.0f;
			}
			else
			{
				m_EndPosition.x -= 3.0f;
			}
			
			// The start takes the end point's y and z, so the walk changes only x.
			m_StartPosition.y = m_EndPosition.y;
			m_StartPosition.z = m_EndPosition.z;
			
			GameManager.GetInstance().BlockInput( true );
		}
		else if( bState == eBumState.Exit )
		{
			m_StartPosition = gameObject.transform.position;
			m_EndPosition = m_SpawnPoint.transform.position;
			m_EndPosition.y = m_StartPosition.y;
			m_EndPosition.z = m_StartPosition.z;
		}
		else
		{
			return;
		}
		
		m_BumState = bState;
		// At 1.5 units per second, a 6-unit walk takes 4 seconds.
		m_WalkTime = Vector3.Distance( m_StartPosition, m_EndPosition ) / m_WalkSpeed;
		m_WalkCounter = 0.0f;
		
		Vector3 curScale = gameObject.transform.localScale;
		// Keeps the size of localScale.x and sets its sign: negative when walking toward smaller
		// x, positive otherwise.
		if( m_EndPosition.x < m_StartPosition.x )
		{
		  	if( curScale.x > 0.0f )
		  	{
		  		curScale.x *= -1.0f;
			}
		}
		else
		{
		  	if( curScale.x < 0.0f )
		  	{
		  		curScale.x *= -1.0f;
			}
		}
		gameObject.transform.position = m_StartPosition;
		gameObject.transform.localScale = curScale;
		
		m_BumAnimations.PlayAnimationAtIndex( 1, false );
		// The collider stays off while walking; only the EnterNormal arrival turns it back on.
		m_BumCollider.enabled = false;
	}
	
	private void SetIdleWithWine()
	{
		m_BumAnimations.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Special, 0.0f );
		m_BumAnimations.SetAnimationParameters( 5, NPCAnimation.eAnimationType.Special, 0.0f );
		m_BumAnimations.SetAnimationParameters( 6, NPCAnimation.eAnimationType.Idle, 1.0f );
		m_BumAnimations.PlayIdle();
	}
}
