/*
 * Places a taxi vehicle in an exterior scene and decides once whether Larry arrives by taxi, then
 * steps through the drop-off: wait for the scene to be normal, show Larry at the taxi and walk him
 * off, and drive the taxi away once he is idle. The intro arrival only places a hidden Larry here,
 * and other entry points drive the taxi in or play its intro arrival.
 */
using System;
using UnityEngine;

public class TaxiInExterior : MonoBehaviour
{
	private enum eLarryTaxiState
	{
		None,
		CheckToSpawn,
		IntroArrival,
		TaxiArrival,
		ExitTaxi
	}

	public GameObject m_TaxiVehiclePrefab;

	private TaxiVehicle m_TaxiVehicle;

	public GameObject m_SpawnFromTaxi;

	public GameObject m_DestinationFromTaxi;

	/// <summary>
	/// Position given to the spawned taxi in Start.
	/// </summary>
	public Vector3 m_TaxiPosition = new Vector3(0f, -7f, -10f);

	private TaxiInExterior.eLarryTaxiState m_LarryTaxiState = TaxiInExterior.eLarryTaxiState.CheckToSpawn;

	/// <summary>
	/// The taxi is parented beside this object, and loading a saved game skips the arrival check
	/// entirely.
	/// </summary>
	private void Start()
	{
		GameObject taxiObject = (GameObject)UnityEngine.Object.Instantiate(this.m_TaxiVehiclePrefab);
		taxiObject.transform.parent = base.gameObject.transform.parent;
		taxiObject.transform.position = this.m_TaxiPosition;
		this.m_TaxiVehicle = taxiObject.GetComponent<TaxiVehicle>();
		this.m_TaxiVehicle.SetDestinationObject(this.m_SpawnFromTaxi);
		if (GameManager.GetInstance().GetLoadState() == GameManager.eLoadState.SavedGame)
		{
			this.m_LarryTaxiState = TaxiInExterior.eLarryTaxiState.None;
		}
	}

	private void Update()
	{
		if (GameVariables.GetInstance() == null || PlayerController.GetInstance() == null)
		{
			return;
		}
		switch (this.m_LarryTaxiState)
		{
		case TaxiInExterior.eLarryTaxiState.CheckToSpawn:
			// The intro arrival needs the bar exterior, no previous scene and the intro flag; a
			// taxi arrival needs the taxi scene as the last one and SpawnFromTaxi, which is
			// cleared so it happens once.
			if (GameVariables.GetInstance().GetString(eGameVariable.CurrentSceneName) == "Room100BarExterior" && GameVariables.GetInstance().GetString(eGameVariable.LastSceneName) == string.Empty && GameVariables.GetInstance().GetBool(eGameVariable.ShowBarExteriorIntro))
			{
				this.m_LarryTaxiState = TaxiInExterior.eLarryTaxiState.IntroArrival;
				// Larry is added at his walk destination but hidden until the taxi scene plays
				// out.
				PlayerController.GetInstance().AddLarryObject(this.m_DestinationFromTaxi.transform.position);
				PlayerController.GetInstance().HideNormalLarry(true);
			}
			else if (GameVariables.GetInstance().GetString(eGameVariable.LastSceneName) == "Room200Taxi" && GameVariables.GetInstance().GetBool(eGameVariable.SpawnFromTaxi))
			{
				this.m_LarryTaxiState = TaxiInExterior.eLarryTaxiState.TaxiArrival;
				PlayerController.GetInstance().AddLarryObject(this.m_DestinationFromTaxi.transform.position);
				PlayerController.GetInstance().HideNormalLarry(true);
				GameVariables.GetInstance().UpdateBool(eGameVariable.SpawnFromTaxi, false);
				this.m_TaxiVehicle.DroppingOff();
			}
			else
			{
				this.m_LarryTaxiState = TaxiInExterior.eLarryTaxiState.None;
			}
			break;
		// IntroArrival has no case here, so once it is set Update does nothing more.
		case TaxiInExterior.eLarryTaxiState.TaxiArrival:
			if (GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
			{
				this.ExitTaxi();
			}
			break;
		case TaxiInExterior.eLarryTaxiState.ExitTaxi:
			if (PlayerController.GetInstance().IsIdling())
			{
				this.m_LarryTaxiState = TaxiInExterior.eLarryTaxiState.None;
				this.m_TaxiVehicle.DriveOut();
			}
			break;
		}
	}

	/// <summary>
	/// Moves hidden Larry to the taxi door, shows him, and walks him to the destination; the
	/// ExitTaxi state then waits for him to idle before the taxi drives out.
	/// </summary>
	private void ExitTaxi()
	{
		this.m_LarryTaxiState = TaxiInExterior.eLarryTaxiState.ExitTaxi;
		this.m_TaxiVehicle.m_SFXCabDoor.Play();
		PlayerController.GetInstance().SetLarryObjectPosition(this.m_SpawnFromTaxi.transform.position);
		PlayerController.GetInstance().HideNormalLarry(false);
		PlayerController.GetInstance().WalkToDestinationObject(this.m_DestinationFromTaxi);
	}

	private void CallTaxi()
	{
		// An unpurchased game brings up the purchase listener's popup instead of the taxi.
		if (GameManager.GetInstance().IsGamePurchased())
		{
			this.m_TaxiVehicle.DriveIn();
		}
		else
		{
			SamsungIAPListener.m_This.BringInIAPPopup();
		}
	}

	private void DriveInIntro()
	{
		this.m_TaxiVehicle.DriveInIntro();
	}
}
