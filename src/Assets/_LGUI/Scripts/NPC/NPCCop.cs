/*
 * Runs a cop that crosses the screen and makes Larry run. On the first Update that finds
 * GameVariables, it creates the running cop sprite as a child only if WearingCondom is true;
 * otherwise it disables itself. StartCopRunning places the cop off-screen on the side away from
 * Larry and blocks input. Update then moves the cop and, once the cop comes within range in x,
 * sends Larry running to a destination. When the cop passes the far edge, Update hides it and
 * restores Larry's speed and input.
 */
using UnityEngine;

public class NPCCop : MonoBehaviour
{
	private enum eCopState
	{
		NotInScene,
		RunRight,
		RunLeft
	}
	
	private const float m_CopSpeed = 10.0f;
	
	private const float m_OffScreenX = 23.0f;
	private const float m_LarryTriggerX = 7.0f;
	
	public GameObject m_CopRunningPrefab;
	private SuperSprite m_CopRunning;
	
	public GameObject m_LarryLeftDestination;
	public GameObject m_LarryRightDestination;
	
	private bool m_LarryRunning;
	
	private eCopState m_CopState;
	
	private bool m_SetAnimation = true;
	
	void Update()
	{
		// The one-time setup waits until a GameVariables instance exists.
		if( GameVariables.GetInstance() == null )
		{
			return;
		}
		
		if( m_SetAnimation == true )
		{
			m_SetAnimation = false;
			if( GameVariables.GetInstance().GetBool( eGameVariable.WearingCondom ) == true )
			{
				GameObject copRunning = Object.Instantiate( m_CopRunningPrefab ) as GameObject;
				copRunning.transform.parent = gameObject.transform;
				copRunning.transform.position = new Vector3( 0.0f, -8.5f, -5.0f );
				copRunning.transform.localScale = new Vector3( 0.5f, 0.5f, 0.0f );
				m_CopRunning = copRunning.GetComponent<SuperSprite>();
			}
			else
			{
				// Disabling the component stops Update, so the cop never runs unless WearingCondom
				// was true at setup.
				enabled = false;
			}
		}
		else if( m_CopState != eCopState.NotInScene )
		{
			Vector3 currentCopPosition = m_CopRunning.transform.position;
			float newPositionX = currentCopPosition.x;
			if( m_LarryRunning == false )
			{
				float currentLarryX = PlayerController.GetInstance().GetLarryObject().transform.position.x;
				// Example: with Larry at x 3, the trigger fires once the cop's x is between -4 and
				// 10. Starting from -23 at 10 units per second, that takes about 1.9 seconds.
				if( Mathf.Abs( currentLarryX - newPositionX ) < m_LarryTriggerX )
				{
					StartLarryRunning();
				}
			}
			if( m_CopState == eCopState.RunRight )
			{
				// The cop keeps moving until it passes x = 23 going right or x = -23 going left.
				if( currentCopPosition.x < m_OffScreenX )
				{
					newPositionX = currentCopPosition.x + ( Time.deltaTime * m_CopSpeed );
				}
				else
				{
					m_CopState = eCopState.NotInScene;
					m_CopRunning.StopAnim();
					m_CopRunning.Hide( true );
					m_LarryRunning = false;
					// Puts back the speed change made in StartLarryRunning and the input block set
					// in StartCopRunning.
					PlayerController.GetInstance().SetLarryBaseSpeedMod( 1.0f );
					GameManager.GetInstance().BlockInput( false );
				}
			}
			else if( m_CopState == eCopState.RunLeft )
			{
				if( currentCopPosition.x > -m_OffScreenX )
				{
					newPositionX = currentCopPosition.x - ( Time.deltaTime * m_CopSpeed );	
				}
				else
				{
					m_CopState = eCopState.NotInScene;
					m_CopRunning.StopAnim();
					m_CopRunning.Hide( true );
					m_LarryRunning = false;
					PlayerController.GetInstance().SetLarryBaseSpeedMod( 1.0f );
					GameManager.GetInstance().BlockInput( false );
				}
			}
			m_CopRunning.transform.position = new Vector3( newPositionX, currentCopPosition.y, currentCopPosition.z );
		}
	}
	
	private void StartCopRunning()
	{
		float newXPosition;
		Vector3 copScale = m_CopRunning.transform.localScale;
		
		// If Larry is right of x 0, the cop starts at -23 and runs right with a positive x scale.
		// Otherwise it starts at 23 and runs left with a negative x scale.
		if( PlayerController.GetInstance().GetLarryObject().transform.position.x > 0.0f )
		{
			m_CopState = eCopState.RunRight;
			newXPosition = -m_OffScreenX;
			if( copScale.x < 0.0f )
			{
				copScale.x = -copScale.x;	
			}
		}
		else
		{
			m_CopState = eCopState.RunLeft;
			newXPosition = m_OffScreenX;
			if( copScale.x > 0.0f )
			{
				copScale.x = -copScale.x;	
			}
		}
		
		Vector3 currentCopPostion = m_CopRunning.transform.position;
		Vector3 newCopPosition = new Vector3( newXPosition, currentCopPostion.y, currentCopPostion.z );
		m_CopRunning.transform.position = newCopPosition;
		m_CopRunning.transform.localScale = copScale;
		m_CopRunning.PlayAnim( 0 );
		GameManager.GetInstance().BlockInput( true );
	}
	
	private void StartLarryRunning()
	{
		m_LarryRunning = true;
		if( m_CopState == eCopState.RunRight )
		{
			PlayerController.GetInstance().WalkToDestinationObject( m_LarryRightDestination );
		}
		else
		{
			PlayerController.GetInstance().WalkToDestinationObject( m_LarryLeftDestination );
		}
		// Larry runs at 1.5 times his base speed until the cop leaves the screen.
		PlayerController.GetInstance().SetLarryBaseSpeedMod( 1.5f );
	}
}
