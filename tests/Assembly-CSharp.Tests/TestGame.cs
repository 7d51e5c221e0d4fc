using System;
using System.IO;
using UnityEngine;

// Starts the game in a fresh engine and save folder as the start program does, and plays the player's part
static class TestGame
{
	public static readonly Vector3 ScreenMiddle = new Vector3(512.0f, 384.0f, 0.0f);

	// The Startup scene, settled on the main menu; the folder is kept when asked, as at the next start
	public static void Start(bool keepSaveFolder = false)
	{
		EngineHost.Reset();
		if (!keepSaveFolder)
		{
			EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "LarryTests", Guid.NewGuid().ToString("N"));
		}
		UnityEngine.Random.seed = 1;
		Scenes.RegisterAll();
		Application.LoadLevel("Startup");
		Program.Settle();
	}

	// MainMenu New, an adult age group and the quiz answered from the string table as a player would
	public static void NewGame()
	{
		Start();
		Click("New");
		Program.MouseClick(ScreenMiddle);
		Program.Settle();
		Click("AgeGroup3");
		for (int i = 0; i < 40 && Application.loadedLevelName == "AgeVerification"; i++)
		{
			if (Program.FindShownControl("PickOptionA") != null)
			{
				Click("PickOption" + Answer().ToUpperInvariant());
			}
			else
			{
				Program.MouseClick(ScreenMiddle);
				Program.Settle();
			}
		}
	}

	// The right answer's letter to the question on screen (table 45: the fifth id after the question)
	public static string Answer()
	{
		AgeVerification age = (AgeVerification)UnityEngine.Object.FindObjectOfType(typeof(AgeVerification));
		string token = age.m_Question.Text;
		int id = int.Parse(token.Substring(token.IndexOf(',') + 1).TrimEnd('>'));
		return LocalizationManager.GetString(45, id + 5).Trim().Substring(0, 1);
	}

	public static void Click(string name)
	{
		if (!Program.Click(name))
		{
			throw new InvalidOperationException("No button " + name + " on the screen:\n" + Program.Describe());
		}
		Program.Settle();
	}

	// Loads a room built by the test through the game's own scene change
	public static void EnterRoom(string name, Action build)
	{
		EngineHost.RegisterScene(name, build);
		GameManager.GetInstance().LoadScene(name);
		Program.Settle();
	}
}
