using UnityEngine;

// The cab in an exterior scene: drives in to pick Larry up or let him out, and drives away.
// TaxiInExterior places it on its road at the start position and gives it the curb spot (where Larry
// gets in and out) as its destination. The cab drives along the road to the curb spot and,
// leaving, drives on as far again.

public class TaxiVehicle : MonoBehaviour
{
	private enum eTaxiState
	{
		None,
		DriveIn,
		PickUp,
		DriveInIntro,
		DroppingOff,
		DriveOut
	}

	// Door sound, played when Larry gets in or out
	public AudioSource m_SFXCabDoor;

	// Driving speed, in units a second
	public float m_Speed = 10.0f;

	private GameObject m_DestinationObject;
	private Vector3 m_StartPosition;
	private eTaxiState m_TaxiState = eTaxiState.None;

	public void SetDestinationObject(GameObject destination)
	{
		m_DestinationObject = destination;

		// The cab has just been put at its start position on the road
		m_StartPosition = transform.position;
	}

	// Called for Larry: the cab comes to the curb, Larry gets in, and the ride begins
	public void DriveIn()
	{
		transform.position = m_StartPosition;
		m_TaxiState = eTaxiState.DriveIn;
		GameVariables.GetInstance().UpdateBool(eGameVariable.CalledTaxi, true);
		GameManager.GetInstance().BlockInput(true);
	}

	// The game's opening: the cab brings Larry (already placed, hidden) and lets him out
	public void DriveInIntro()
	{
		transform.position = m_StartPosition;
		m_TaxiState = eTaxiState.DriveInIntro;
		GameManager.GetInstance().BlockInput(true);
	}

	// Back from a ride: the cab stands at the curb with Larry inside until TaxiInExterior lets him out
	public void DroppingOff()
	{
		transform.position = GetCurbPosition();
		m_TaxiState = eTaxiState.DroppingOff;
	}

	public void DriveOut()
	{
		m_TaxiState = eTaxiState.DriveOut;
	}

	void Update()
	{
		switch (m_TaxiState)
		{
		case eTaxiState.DriveIn:
			if (DriveTo(GetCurbPosition()))
			{
				// Larry walks up to the cab's door
				m_TaxiState = eTaxiState.PickUp;
				PlayerController.GetInstance().WalkToDestinationObject(m_DestinationObject);
			}
			break;
		case eTaxiState.PickUp:
			if (PlayerController.GetInstance().IsIdling())
			{
				// In he gets, and off to the ride
				m_TaxiState = eTaxiState.None;
				m_SFXCabDoor.Play();
				PlayerController.GetInstance().HideNormalLarry(true);
				GameVariables.GetInstance().UpdateBool(eGameVariable.CalledTaxi, false);
				GameVariables.GetInstance().UpdateInt(eGameVariable.TaxiUseCount,
				                                      GameVariables.GetInstance().GetInt(eGameVariable.TaxiUseCount) + 1);
				GameManager.GetInstance().LoadScene("Room200Taxi");
			}
			break;
		case eTaxiState.DriveInIntro:
			if (DriveTo(GetCurbPosition()))
			{
				// Larry gets out where he was placed, and the cab leaves
				m_SFXCabDoor.Play();
				PlayerController.GetInstance().HideNormalLarry(false);
				GameManager.GetInstance().BlockInput(false);
				m_TaxiState = eTaxiState.DriveOut;
			}
			break;
		case eTaxiState.DriveOut:
			if (DriveTo(GetCurbPosition() * 2.0f - m_StartPosition))
			{
				m_TaxiState = eTaxiState.None;
			}
			break;
		}
	}

	// Where the cab stops: the curb spot's place along the road
	private Vector3 GetCurbPosition()
	{
		return new Vector3(m_DestinationObject.transform.position.x, m_StartPosition.y, m_StartPosition.z);
	}

	// Moves the cab a frame's drive toward the position; true once it is there
	private bool DriveTo(Vector3 position)
	{
		transform.position = Vector3.MoveTowards(transform.position, position, m_Speed * Time.deltaTime);
		return transform.position == position;
	}
}
