using UnityEngine;
using System;
using System.Collections.Generic;

// Keeps the player's score: each game event gives its points once.
// Sits on the GameData prefab, so a new game starts with a new manager at 0 points.

public class InGamePointsManager : MonoBehaviour
{
	public static InGamePointsManager instance;

	// The events that give points
	public enum eGamePoints
	{
		Buy_another_Condom,
		Buy_another_condom,
		Buy_the_Condom,
		Combine_the_two_short_Bungee_Cords,
		Complete_eau_dLarry,
		Enter_Hot_Tub_with_Eve,
		Fall_through_fire_escape,
		Get_Helium_Tank_from_the_Cabaret,
		Get_Hot_Sauce_Bottle,
		Get_Jasmine_Blossoms_from_fence,
		Get_Latex_Repair_Kit,
		Get_Olga_from_Penthouse_Bedroom_closet,
		Get_Squid_from_Jasmines_creel,
		Get_the_Apple,
		Get_the_Candy_from_the_Hookers_table,
		Get_the_Coveralls,
		Get_the_Dead_Remote_Control,
		Get_the_Disco_Pass,
		Get_the_Key_from_the_Coveralls,
		Get_the_Magazine_from_Come_n_Go,
		Get_the_Password,
		Get_the_Ring_from_Leftys_bathroom,
		Get_the_Rose,
		Get_the_Wine,
		Give_the_Wine_to_the_Bum,
		Listen_to_every_joke,
		Listen_to_the_Singer_in_the_Cabaret,
		Look_at_the_Kickstarter_plaque_in_Leftys,
		Open_the_Vibrator_in_Inventory,
		Play_every_song_on_Leftys_jukebox,
		Take_the_Bungee_Cords_from_Fawns_bed,
		Use_Hot_Sauce_on_whale,
		Use_Squid_on_Cat,
		Use_the_Batteries_on_the_Remote,
		Use_the_Bungee_Combo_on_fire_escape,
		Use_the_Combination_on_the_toy_storage,
		Use_the_Latex_Repair_Kit_on_Olga,
		Use_the_Password
	}

	// False while a saved game is being loaded (set by the load menu), true again once its points are restored.
	// Points are not counted meanwhile, since the load puts back the saved score.
	public bool isLoaded = true;

	// The events earned so far and their points in total
	private List<eGamePoints> m_EarnedPoints = new List<eGamePoints>();
	private int m_TotalPoints = 0;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;

			// A new game has no points yet
			SavePoints();
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another InGamePointsManager.");
		}
	}

	// Gives the event's points, once per game
	public void AddPoints(eGamePoints pointsID, int points)
	{
		if (!isLoaded || m_EarnedPoints.Contains(pointsID))
		{
			return;
		}

		m_EarnedPoints.Add(pointsID);
		m_TotalPoints += points;
		SavePoints();

		// The points panel is only there in game scenes
		if (InGamePointsPanel.instance != null)
		{
			InGamePointsPanel.instance.showPoints(m_TotalPoints);
		}
	}

	// Has the event given its points yet?
	public bool checkStatus(eGamePoints pointsID)
	{
		return m_EarnedPoints.Contains(pointsID);
	}

	// The points earned so far
	public int checkEarnedPoints()
	{
		return m_TotalPoints;
	}

	// After a saved game is loaded, take its points from its game variables
	public void LoadEarnedPoints()
	{
		m_EarnedPoints.Clear();

		string earned = GameVariables.GetInstance().GetString(eGameVariable.InGamePointsEarned);
		if (!string.IsNullOrEmpty(earned))
		{
			foreach (string name in earned.Split('/'))
			{
				if (Enum.IsDefined(typeof(eGamePoints), name))
				{
					m_EarnedPoints.Add((eGamePoints)Enum.Parse(typeof(eGamePoints), name));
				}
			}
		}

		m_TotalPoints = GameVariables.GetInstance().GetInt(eGameVariable.InGamePoints);
		SavePoints();

		isLoaded = true;
	}

	// Keep the prefs current: GameManager.SaveGame copies them into the save.
	// "EarnedPoints" holds the earned events' names joined by '/'.
	private void SavePoints()
	{
		string[] names = new string[m_EarnedPoints.Count];
		for (int i = 0; i < m_EarnedPoints.Count; i++)
		{
			names[i] = m_EarnedPoints[i].ToString();
		}

		PlayerPrefs.SetString("EarnedPoints", string.Join("/", names));
		PlayerPrefs.SetInt("InGamePoints", m_TotalPoints);
	}
}
