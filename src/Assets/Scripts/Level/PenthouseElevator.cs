/*
 * Handles the penthouse elevator door on scene entry. If the last scene was "Room3658thFloor" or
 * none is recorded, it waits for the normal scene state, plays the door sound and slides the door
 * upward. Arriving from any other scene snaps the door straight to the open height. After that one
 * decision, Update moves the door each frame toward the open or closed height set by m_DoorState,
 * then returns to Neutral.
 */
using UnityEngine;

public class PenthouseElevator : MonoBehaviour {
	private const float m_DoorMoveSpeed = 10f;
	private const float m_DoorScaleSpeed = 3f;
	
	public GameObject m_ElevatorDoor;
	public AudioSource m_SFXDoor;
	private float m_OpenY = 5f;
	
	private bool m_CheckDoor = true;
	private float m_ClosedY;
	
	private eDoorState m_DoorState;
	
	void Start()
	{
		// The door's starting height becomes the closed position, so the door must start closed in
		// the scene.
		m_ClosedY = m_ElevatorDoor.transform.localPosition.y;
	}
	
	void Update()
	{
		if( m_CheckDoor && GameVariables.GetInstance() != null )
		{
			if( GameVariables.GetInstance().GetString( eGameVariable.LastSceneName ) == "Room3658thFloor" || 
				GameVariables.GetInstance().GetString( eGameVariable.LastSceneName ) == string.Empty )
			{
				if( GameManager.GetInstance().GetSceneState() == eSceneState.Normal )
				{
					// m_CheckDoor is cleared on either branch, so the entry check runs only once.
					m_CheckDoor = false;
					OpenDoor();
				}
			}
			else
			{
				m_CheckDoor = false;
				
				Vector3 localPosition = m_ElevatorDoor.transform.localPosition;
				localPosition.y = m_OpenY;
				m_ElevatorDoor.transform.localPosition = localPosition;
			}
		}
		
		if( m_DoorState == eDoorState.Opening )
		{
			Vector3 localPosition = m_ElevatorDoor.transform.localPosition;
			// At 10 units per second and a 60 fps frame of about 0.0167 s, the door rises about
			// 0.17 per frame. The clamp stops it exactly at m_OpenY, and the next frame sets
			// Neutral.
			if( localPosition.y < m_OpenY )
			{
				localPosition.y += Time.deltaTime * m_DoorMoveSpeed;
				
				if( localPosition.y > m_OpenY )
				{
					localPosition.y = m_OpenY;
				}
				
				m_ElevatorDoor.transform.localPosition = localPosition;
			}
			else
			{
				m_DoorState = eDoorState.Neutral;
			}
		}
		else if( m_DoorState == eDoorState.Closing )
		{
			Vector3 localPosition = m_ElevatorDoor.transform.localPosition;
			if( localPosition.y > m_ClosedY )
			{
				localPosition.y -= Time.deltaTime * m_DoorMoveSpeed;
				
				if( localPosition.y < m_ClosedY )
				{
					localPosition.y = m_ClosedY;
				}
				
				m_ElevatorDoor.transform.localPosition = localPosition;
			}
			else
			{
				m_DoorState = eDoorState.Neutral;
			}
		}

	}
	
	private void OpenDoor()
	{
		m_SFXDoor.Play();
		m_DoorState = eDoorState.Opening;
	}
	
	private void CloseDoor()
	{
		m_SFXDoor.Play();
		m_DoorState = eDoorState.Closing;
	}
	
	private enum eDoorState
	{
		Neutral,
		Opening,
		Closing
	};
}
