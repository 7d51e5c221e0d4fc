/*
 * Runs the taxi interior scene: on the first frame it works out which scene to exit to, then after
 * half a second it either asks for the fare, when arriving from the cab map, or starts the
 * driver's dialogue. Update then watches flags set by ShowIntroDialogue and PayFare to load the
 * cab map or the exit scene once the text display is idle. Trip state passes between scenes
 * through the TaxiToSceneName, TaxiFromSceneName, CabFare and SpawnFromTaxi game variables.
 */
using System;
using UnityEngine;

public class Taxi : MonoBehaviour
{
	private static Taxi m_Instance;

	public GameObject m_PreIntroDialogue;

	public GameObject m_IntroDialogue;

	public GameObject m_FareDialogue;

	public CloseUpScene m_CloseUpScene;

	private VerbOverrideBase m_CurrentVerbOverride;

	private bool m_LoadCabMap;

	private bool m_FromCabMap;

	private bool m_ExitScene;

	/// <summary>
	/// Cleared after the first frame that has GameVariables, so the exit scene is chosen once.
	/// </summary>
	private bool m_SetupScene = true;

	/// <summary>
	/// Half-second wait, with input blocked, before the driver speaks.
	/// </summary>
	private float m_DelayCountdown = 0.5f;

	private bool m_DriverTrigger = true;

	private void Awake()
	{
		if (Taxi.m_Instance == null)
		{
			Taxi.m_Instance = this;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
			Debug.LogWarning("Tried to create another Taxi.");
		}
	}

	public static Taxi GetInstance()
	{
		return Taxi.m_Instance;
	}

	private void Update()
	{
		if (GameVariables.GetInstance())
		{
			// The cab map loads only once the text is closed and the intro dialogue has finished
			// running; returning here skips the setup and driver steps for that frame.
			if (this.m_LoadCabMap && !TextDisplay.GetInstance().IsActive())
			{
				if (!this.m_CurrentVerbOverride.IsRunning())
				{
					this.m_LoadCabMap = false;
					this.m_CurrentVerbOverride = null;
					GameManager.GetInstance().LoadScene("Room205CabMap");
					return;
				}
			}
			else if (this.m_ExitScene && !TextDisplay.GetInstance().IsActive())
			{
				this.m_ExitScene = false;
				this.m_CurrentVerbOverride = null;
				// Clearing both trip names ends the trip, and SpawnFromTaxi tells the next scene
				// to place Larry at the taxi.
				GameVariables.GetInstance().UpdateString(eGameVariable.TaxiToSceneName, string.Empty);
				GameVariables.GetInstance().UpdateString(eGameVariable.TaxiFromSceneName, string.Empty);
				GameVariables.GetInstance().UpdateBool(eGameVariable.SpawnFromTaxi, true);
				GameManager.GetInstance().LoadScene(this.m_CloseUpScene.m_ExitToScene);
				return;
			}
			if (this.m_SetupScene)
			{
				this.m_SetupScene = false;
				string lastSceneName = GameVariables.GetInstance().GetString(eGameVariable.LastSceneName);
				// Coming back from the cab map, the exit is the chosen destination; from any other
				// named scene, that scene becomes both the exit and the trip origin. An empty last
				// scene name leaves the exit unchanged.
				if (lastSceneName == "Room205CabMap")
				{
					this.m_FromCabMap = true;
					this.m_CloseUpScene.m_ExitToScene = GameVariables.GetInstance().GetString(eGameVariable.TaxiToSceneName);
				}
				else if (lastSceneName != string.Empty)
				{
					this.m_CloseUpScene.m_ExitToScene = lastSceneName;
					GameVariables.GetInstance().UpdateString(eGameVariable.TaxiFromSceneName, lastSceneName);
				}
			}
			if (this.m_FromCabMap)
			{
				if (this.m_DriverTrigger && GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
				{
					if (this.m_DelayCountdown > 0f)
					{
						GameManager.GetInstance().BlockInput(true);
						this.m_DelayCountdown -= Time.deltaTime;
					}
					else
					{
						this.m_DriverTrigger = false;
						GameManager.GetInstance().BlockInput(false);
						GameManager.GetInstance().BlockInput(false);
						GameManager.GetInstance().DoVerbOverrideBase(this.m_FareDialogue);
					}
				}
			}
			else if (this.m_DriverTrigger && GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
			{
				if (this.m_DelayCountdown > 0f)
				{
					GameManager.GetInstance().BlockInput(true);
					this.m_DelayCountdown -= Time.deltaTime;
				}
				else
				{
					this.m_DriverTrigger = false;
					GameManager.GetInstance().BlockInput(false);
					// A null result from the pre-intro dialogue falls straight through to the
					// intro dialogue.
					if (GameManager.GetInstance().DoVerbOverrideBase(this.m_PreIntroDialogue) == null)
					{
						this.ShowIntroDialogue();
					}
				}
			}
		}
	}

	private void ShowIntroDialogue()
	{
		this.m_CurrentVerbOverride = GameManager.GetInstance().DoVerbOverrideBase(this.m_IntroDialogue);
		// Setting this after storing the override lets Update wait on that override before loading
		// the cab map.
		this.m_LoadCabMap = true;
	}

	private void PayFare()
	{
		// Deducts the fare from the total, for example 100 minus 20 leaves 80, then clears the
		// fare and flags the scene to exit.
		int totalMoney = GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney);
		totalMoney -= GameVariables.GetInstance().GetInt(eGameVariable.CabFare);
		GameVariables.GetInstance().UpdateInt(eGameVariable.TotalMoney, totalMoney);
		GameVariables.GetInstance().UpdateInt(eGameVariable.CabFare, 0);
		this.m_ExitScene = true;
	}

	/// <summary>
	/// Clears the fare and trip names, then loads the trip origin, or Room100BarExterior when no
	/// origin was stored.
	/// </summary>
	private void ResurrectLarry()
	{
		string fromSceneName = GameVariables.GetInstance().GetString(eGameVariable.TaxiFromSceneName);
		GameVariables.GetInstance().UpdateInt(eGameVariable.CabFare, 0);
		GameVariables.GetInstance().UpdateString(eGameVariable.TaxiToSceneName, string.Empty);
		GameVariables.GetInstance().UpdateString(eGameVariable.TaxiFromSceneName, string.Empty);
		if (fromSceneName != string.Empty)
		{
			GameManager.GetInstance().LoadScene(fromSceneName);
		}
		else
		{
			GameManager.GetInstance().LoadScene("Room100BarExterior");
		}
	}
}
