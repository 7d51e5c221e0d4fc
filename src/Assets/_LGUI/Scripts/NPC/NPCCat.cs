/*
 * Runs a cat NPC that walks from a spawn point to a stop point and flees when Larry gets close.
 * TriggerCat decides whether the cat appears, based on inventory state and a random roll.
 * StartMoving sets the start, end, duration and facing for each move. Update first checks Larry's
 * distance, then interpolates any move in progress. Exit runs back to the spawn point and Escape
 * runs from Larry to the exit point; both end with the cat out of the scene.
 */
using UnityEngine;

public class NPCCat : MonoBehaviour
{
	private const float m_SpawnChancePreSquid = 0.2f;
	private const float m_SpawnChancePostSquid = 0.333333333f;
	
	private const float m_WalkSpeed = 1.5f;
	private const float m_RunSpeed = 12.0f;
	
	/// <summary>
	/// SetFacingLarry clears this flag and nothing in this class sets it back, so after that the
	/// cat no longer flees.
	/// </summary>
	private bool m_CheckDistance = true;
	
	public BoxCollider m_CatCollider;
	
	public NPCAnimation m_CatAnimations;
	
	private GameObject m_SpawnPoint;
	private GameObject m_StopPoint;
	private GameObject m_ExitPoint;
	
	private Vector3 m_StartPosition;
	private Vector3 m_EndPosition;
	private float m_MoveTime;
	private float m_MoveCounter;
	
	public enum eCatState
	{
		NotInScene,
		Idle,
		Enter,
		Exit,
		Escape
	};
	
	private eCatState m_CatState;
	
	void Start()
	{
		m_CatCollider.enabled = false;
		m_CatAnimations.StopAll();
	}
	
	// Update is called once per frame
	void Update()
	{
		// The distance check runs before the movement code, so a flee that it starts is moved in
		// the same frame.
		if( m_CatState != eCatState.NotInScene )
		{
			CheckDistanceToLarry();
		}
		
		// This depends on the enum order: Enter, Exit and Escape come after Idle, so only these
		// three moving states interpolate.
		if( m_CatState >= eCatState.Enter )
		{
			if( m_MoveCounter < m_MoveTime )
			{
				float blendTime = m_MoveCounter / m_MoveTime;
				if( blendTime > 1.0f )
				{
					blendTime = 1.0f;
				}
				gameObject.transform.position = Vector3.Lerp( m_StartPosition, m_EndPosition, blendTime );
				m_MoveCounter += Time.deltaTime;	
			}
			else
			{
				// Both Exit and Escape finish with the cat out of the scene and its animations
				// stopped.
				if( m_CatState == eCatState.Enter )
				{
					m_CatState = eCatState.Idle;
					m_CatAnimations.PlayIdle();
					m_CatCollider.enabled = true;
				}
				else
				{
					m_CatState = eCatState.NotInScene;
					m_CatAnimations.StopAll();
				}
			}
		}
	}
	
	public void SetPoints( GameObject spawn, GameObject stop, GameObject exit )
	{
		m_SpawnPoint = spawn;
		m_StopPoint = stop;
		m_ExitPoint = exit;
	}
	
	public bool TriggerCat( bool cheat = false )
	{
		if( cheat )
		{
			StartMoving( eCatState.Enter );
			return true;
		}
		
		if( !InventoryManager.GetInstance().IsItemState( eInventoryItem.Civet, eInventoryItemState.InScene ) )
		{
			return false;
		}
		
		// The chance is 0.2 while DeadSquid is not in the inventory and about one in three once it
		// is.
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.DeadSquid, eInventoryItemState.InInventory ) == false )
		{
			if( Random.value <= m_SpawnChancePreSquid )
			{
				StartMoving( eCatState.Enter );
				return true;
			}
		}
		else if( Random.value <= m_SpawnChancePostSquid )
		{
			StartMoving( eCatState.Enter );
			return true;
		}
		
		return false;
	}
	
	private void Escape()
	{
		StartMoving( eCatState.Escape );
	}
	
	private void StartMoving( eCatState cState )
	{
		if( cState == eCatState.Enter )
		{
			m_StartPosition = m_SpawnPoint.transform.position;
			m_EndPosition = m_StopPoint.transform.position;
			
			// The cat walks in at 1.5 units per second and runs away at 12. A 6-unit distance
			// takes 4 seconds walking and 0.5 seconds running.
			m_MoveTime = Vector3.Distance( m_StartPosition, m_EndPosition ) / m_WalkSpeed;
		
			m_CatAnimations.PlayAnimationAtIndex( 5, false );
		}
		else if( cState == eCatState.Exit )
		{
			m_StartPosition = gameObject.transform.position;
			m_EndPosition = m_SpawnPoint.transform.position;
			m_MoveTime = Vector3.Distance( m_StartPosition, m_EndPosition ) / m_RunSpeed;
			
			m_CatAnimations.PlayAnimationAtIndex( 4, false );
			m_CatCollider.enabled = false;
		}
		else if( cState == eCatState.Escape )
		{
			// Escape starts at Larry's position, moved 0.1 along z, and runs to the exit point.
			m_StartPosition = PlayerController.GetInstance().GetLarryObject().transform.position;
			m_StartPosition.z += 0.1f;
			m_EndPosition = m_ExitPoint.transform.position;
			m_MoveTime = Vector3.Distance( m_StartPosition, m_EndPosition ) / m_RunSpeed;
			
			m_CatAnimations.PlayAnimationAtIndex( 4, false );
			m_CatCollider.enabled = false;
		}
		else
		{
			return;
		}
		
		m_CatState = cState;
		m_MoveCounter = 0.0f;
		
		Vector3 curScale = gameObject.transform.localScale;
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
	}
	
	private void SetFacingLarry()
	{
		m_CheckDistance = false;
		m_CatAnimations.SetAnimationParameters( 1, NPCAnimation.eAnimationType.Special, 0.0f );
		m_CatAnimations.SetAnimationParameters( 2, NPCAnimation.eAnimationType.Special, 0.0f );
		m_CatAnimations.SetAnimationParameters( 3, NPCAnimation.eAnimationType.Special, 0.0f );
		m_CatAnimations.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Idle, 1.0f );
		m_CatAnimations.PlayIdle();
	}
	
	private void CheckDistanceToLarry()
	{
		if( PlayerController.GetInstance() == null || PlayerController.GetInstance().GetLarryObject() == null )
		{
			return;
		}
		
		if( m_CheckDistance == false )
		{
			return;
		}
		
		if( m_CatState == eCatState.Exit || m_CatState == eCatState.Escape )
		{
			return;
		}
		
		// Having DeadSquid selected as the inventory verb does not scare the cat away.
		if( PlayerController.GetInstance().GetVerbState() == eVerbState.InventoryItem &&
			InventoryManager.GetInstance().GetSelectedItem().itemID == eInventoryItem.DeadSquid )
		{
			return;
		}
		
		Vector3 targetPosition = PlayerController.GetInstance().GetLarryObject().transform.position;
		Vector3 myPosition = gameObject.transform.position;
		float dist = Vector3.Distance(targetPosition, myPosition);
		// When Larry is within 5 units, the cat runs back to its spawn point.
		if( dist < 5.0f )
		{
			StartMoving( eCatState.Exit );
		}
	}
}
