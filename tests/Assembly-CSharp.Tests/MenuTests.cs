using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The menus and the system as the player meets them, one test each
public class MenuTests
{
	[Fact]
	public void StartShowsTheMainMenu()
	{
		TestGame.Start();

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(eSceneState.Normal, GameManager.GetInstance().GetSceneState());
		Assert.NotNull(CustomPointer.GetInstance());
		Assert.NotNull(GameManager.GetInstance().GetConfirmationBox());
		Assert.NotNull(OptionsMenu.GetInstance());
		Assert.NotNull(SaveLoadMenu.GetInstance());
		Assert.NotNull(AchievementPanel.m_This);
		Assert.NotNull(GameVariables.GetInstance());
		Assert.NotNull(Program.FindShownControl("New"));

		// A second pointer, as a scene holding one brings, goes and leaves the system cursor hidden
		Object.Instantiate(Scenes.CustomPointerPrefab());
		EngineHost.Frame();
		Assert.False(Screen.showCursor);
	}

	[Fact]
	public void NewGameStartsFreshInTheFirstRoom()
	{
		TestGame.NewGame();

		GameVariables variables = GameVariables.GetInstance();
		Assert.Equal("Room100BarExterior", Application.loadedLevelName);
		Assert.Equal("Room100BarExterior", variables.GetString(eGameVariable.CurrentSceneName));
		Assert.Equal(string.Empty, variables.GetString(eGameVariable.LastSceneName));
		Assert.Equal(94, variables.GetInt(eGameVariable.TotalMoney));
		Assert.True(GameManager.GetInstance().IsCurrentSceneInGame());
		Assert.False(GameManager.GetInstance().HighlightNewGame());
	}

	[Fact]
	public void OptionsTurnTheMusicOffAndChangeTheResolution()
	{
		TestGame.Start();
		AudioSource music = GameObject.Find("MainMenuMusic").GetComponent<AudioSource>();

		TestGame.Click("Options");
		TestGame.Click("ToggleMusic");
		TestGame.Click("ToggleResolution");
		TestGame.Click("Resume");

		// The music plays on silently; the first resolution in the list, full screen, once the windowed step is over
		Assert.False(GameManager.GetInstance().IsMusicOn());
		Assert.Equal(0.0f, music.volume);
		Assert.False(OptionsMenu.GetInstance().m_Panel.IsShowing);
		Assert.Equal(800, Screen.width);
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void LanguageRestartsTheGameInTheChosenLanguage()
	{
		TestGame.Start();
		try
		{
			TestGame.Click("Languages");
			TestGame.Click("toggleLanguageFrench");
			TestGame.Click("RestartGame");

			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal(LocalizationManager.Language.French, LocalizationManager.m_CurrentLanguage);
			Assert.Equal("French", PlayerPrefs.GetString("Language"));
			Assert.Equal(eDialogueToggle.VoicedSubtitles, GameManager.GetInstance().GetDialogueToggle());
			Assert.Equal("On", LanguageMenu.GetInstance().m_French.StateName);
			Assert.Equal("Off", LanguageMenu.GetInstance().m_English.StateName);

			// The restarted game has all a start makes, the store's popup too
			Assert.True(SamsungIAPListener.m_This != null);
		}
		finally
		{
			// The language is the process's, kept for the next tests
			LocalizationManager.changeLanguage(LocalizationManager.Language.English);
		}
	}

	[Fact]
	public void SaveAndContinueAtTheNextStart()
	{
		TestGame.NewGame();
		Vector3 place = new Vector3(3.0f, -6.0f, -1.0f);
		PlayerController.GetInstance().SetLarryObjectPosition(place);
		PlayerController.GetInstance().SetVerbState(eVerbState.Do, true);
		GameVariables.GetInstance().UpdateInt(eGameVariable.TotalMoney, 12);

		MenuSteps.SaveAs("Before the bar");
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Before the bar.xml")));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Before the bar.png")));

		TestGame.Start(keepSaveFolder: true);
		TestGame.Click("Load");
		TestGame.Click("Before the bar");
		TestGame.Click("ConfirmLoad");

		Assert.Equal("Room100BarExterior", Application.loadedLevelName);
		Assert.Equal(12, GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney));
		Assert.Equal(place, PlayerController.GetInstance().GetLarryObject().transform.position);
		Assert.Equal(eVerbState.Do, PlayerController.GetInstance().GetVerbState());
	}

	[Fact]
	public void PauseMenuRestartsAndQuitsWhenConfirmed()
	{
		TestGame.NewGame();
		GameVariables.GetInstance().UpdateInt(eGameVariable.TotalMoney, 10);

		MenuSteps.OpenGameMenu();
		TestGame.Click("Options");
		Assert.True(OptionsMenu.GetInstance().m_Panel.IsShowing);
		Assert.Equal(0.0f, Time.timeScale);
		TestGame.Click("Resume");
		Assert.Equal(1.0f, Time.timeScale);

		// No keeps the game
		MenuSteps.OpenGameMenu();
		TestGame.Click("ConfirmQuit");
		TestGame.Click("Button2");
		Assert.Equal("Room100BarExterior", Application.loadedLevelName);

		MenuSteps.OpenGameMenu();
		TestGame.Click("ConfirmRestart");
		TestGame.Click("Button1");
		Assert.Equal("Room100BarExterior", Application.loadedLevelName);
		Assert.Equal(94, GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney));

		MenuSteps.OpenGameMenu();
		TestGame.Click("ConfirmQuit");
		TestGame.Click("Button1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SceneChangeIrisesIntoTheNextRoom()
	{
		TestGame.NewGame();
		PlayerController.GetInstance().SetVerbState(eVerbState.Walk, true);
		PlayerController oldController = PlayerController.GetInstance();
		EngineHost.RegisterScene("Room300CasinoExterior", () => MenuScenes.Room("Room100BarExterior"));

		GameManager.GetInstance().LoadScene("Room300CasinoExterior");
		Assert.Equal(eSceneState.TransitionOut, GameManager.GetInstance().GetSceneState());
		Assert.True(GameManager.GetInstance().IsBlockInputActive());
		Program.Settle();

		GameVariables variables = GameVariables.GetInstance();
		Assert.Equal("Room300CasinoExterior", Application.loadedLevelName);
		Assert.Equal("Room100BarExterior", variables.GetString(eGameVariable.LastSceneName));
		Assert.Equal("Room300CasinoExterior", variables.GetString(eGameVariable.CurrentSceneName));
		Assert.Equal(eSceneState.Normal, GameManager.GetInstance().GetSceneState());
		Assert.False(GameManager.GetInstance().IsBlockInputActive());
		Assert.True(oldController == null);
		Assert.NotNull(PlayerController.GetInstance().GetLarryObject());
		Assert.Equal(eVerbState.Walk, PlayerController.GetInstance().GetVerbState());
	}

	[Fact]
	public void TutorialStepsThroughItsLinesAndBackToTheMainMenu()
	{
		TestGame.Start();
		Program.Click("Tutorial");
		EngineHost.RunSeconds(1.5f);
		TutorialScene tutorial = (TutorialScene)Object.FindObjectOfType(typeof(TutorialScene));
		Assert.Equal("<stringid:47,3>", tutorial.m_SpriteText.Text);

		Program.Click("TutorialNext");
		Assert.Equal("<stringid:47,4>", tutorial.m_SpriteText.Text);
		Program.Click("TutorialBack");
		Assert.Equal("<stringid:47,3>", tutorial.m_SpriteText.Text);

		// Without a voice clip, a line goes on by itself after 4 s
		EngineHost.RunSeconds(4.1f);
		Assert.Equal("<stringid:47,4>", tutorial.m_SpriteText.Text);

		for (int i = 0; i < 28; i++)
		{
			Program.Click("TutorialNext");
		}
		Assert.Equal("<stringid:47,43>", tutorial.m_SpriteText.Text);
		TestGame.Click("TutorialNext");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(GameManager.GetInstance().HighlightTutorial());
	}

	[Fact]
	public void CreditsRollAndGoBack()
	{
		TestGame.Start();
		Program.Click("Credits");
		EngineHost.RunSeconds(6.0f);

		Assert.Equal("Credits", Application.loadedLevelName);
		Assert.True(MenuSteps.ShowsText("Leisure Suit Larry"));
		Assert.True(GameObject.Find("Firework1").activeSelf);

		// Every entry of the credits file comes up in turn
		for (int i = 0; i < 60 && !MenuSteps.ShowsText("Thank you for playing!"); i++)
		{
			EngineHost.RunSeconds(1.0f);
		}
		Assert.True(MenuSteps.ShowsText("Thank you for playing!"));

		TestGame.Click("BackPressed");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SceneListLoadsTheChosenScene()
	{
		TestGame.Start();
		EngineHost.RegisterScene("GameSceneList", () => MenuScenes.GameSceneList());

		// The developer's button (hidden in a release) calls this
		MainMenu.GetInstance().Invoke("GameSceneList", 0.0f);
		Program.Settle();
		Assert.Equal("GameSceneList", Application.loadedLevelName);

		SelectResolution resolutions = (SelectResolution)Object.FindObjectOfType(typeof(SelectResolution));
		Assert.Equal(2 * Screen.resolutions.Length, ResolutionList.GetInstance().m_ResolutionsList.Count);
		MenuSteps.ClickItem("800 x 600 windowed");
		Assert.Equal("800 x 600 windowed", resolutions.resButton.Text);
		Assert.False(resolutions.gameObject.activeSelf);

		MenuSteps.ClickItem("Room100BarExterior");
		Assert.Equal("Room100BarExterior", Application.loadedLevelName);
		Assert.NotNull(PlayerController.GetInstance().GetLarryObject());
	}

	[Fact]
	public void SocialNeverSignsInAndThePinPopupCloses()
	{
		TestGame.Start();

		TestGame.Click("Facebook");
		TestGame.Click("Twitter");
		Program.MouseClick(TestGame.ScreenMiddle);
		EngineHost.RunSeconds(3.0f);
		Assert.Equal("On", MainMenu.GetInstance().m_facebook.StateName);
		Assert.Equal("On", MainMenu.GetInstance().m_twitter.StateName);
		Assert.False(SocialManager.instance.Facebook_isBinded());
		Assert.False(SocialManager.instance.Share("Playing Larry"));
		Assert.False(GameManager.GetInstance().IsBlockInputActive());

		TwitterPopUp popup = MenuScenes.TwitterPopUp();
		popup.BringInIAPPopup();
		Assert.True(GameManager.GetInstance().IsBlockInputActive());
		TestGame.Click("PIN");
		popup.m_PINInput.Type("12ab34");
		Assert.Equal("1234", popup.m_PINInput.Text);
		TestGame.Click("ConnectButtonPressed");
		Assert.False(popup.m_PopupBox.activeSelf);
		Assert.False(GameManager.GetInstance().IsBlockInputActive());
	}

	[Fact]
	public void PurchaseGateSendsTheTaxiAndThePopupCloses()
	{
		TestGame.NewGame();
		TestGame.EnterRoom("Room300CasinoExterior", () => MenuScenes.TaxiRoom());

		// What CallTaxi brings up when the game is not bought
		SamsungIAPListener listener = SamsungIAPListener.m_This;
		listener.BringInIAPPopup();
		Assert.Equal("<stringid:48,11>", listener.m_PopUpText.Text);
		Assert.Equal(0.0f, Time.timeScale);
		TestGame.Click("NoButtonPressed");
		Assert.False(listener.m_PopupBox.activeSelf);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.False(GameManager.GetInstance().IsBlockInputActive());

		// CallTaxi asks whether the game is bought; it is, so the cab comes
		TaxiInExterior taxi = (TaxiInExterior)Object.FindObjectOfType(typeof(TaxiInExterior));
		taxi.Invoke("CallTaxi", 0.0f);
		EngineHost.Frame();
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.CalledTaxi));
		Assert.False(listener.m_PopupBox.activeSelf);
	}

	[Fact]
	public void AchievementShowsItsPanel()
	{
		TestGame.NewGame();

		AchievementsManager.GetInstance().EarnAchievement(eAchievement.GotDrunk);
		UIBistateInteractivePanel panel = AchievementPanel.m_This.GetComponent<UIBistateInteractivePanel>();
		Assert.True(panel.IsShowing);
		Assert.Equal(AchievementsManager.GetInstance().m_achievementShareText[(int)eAchievement.GotDrunk], AchievementPanel.m_This.m_AchievementText.Text);
		Assert.Equal(100.0f, AchievementsManager.GetInstance().m_CompletionArray[(int)eAchievement.GotDrunk]);

		EngineHost.RunSeconds(4.5f);
		Assert.False(panel.IsShowing);
	}

	[Fact]
	public void PointsShowTheirTotal()
	{
		TestGame.NewGame();

		InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Apple, 25);
		InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Rose, 10);

		Assert.Equal("35", InGamePointsPanel.instance.m_pointsText.Text);
		Assert.Equal(35, PlayerPrefs.GetInt("InGamePoints"));
		Assert.Equal("Get_the_Apple/Get_the_Rose", PlayerPrefs.GetString("EarnedPoints"));
	}

	[Fact]
	public void MusicFadesOutWithTheSceneAndEffectsWaitTheirTurn()
	{
		TestGame.Start();
		AudioSource music = GameObject.Find("MainMenuMusic").GetComponent<AudioSource>();
		Assert.True(AudioManager.GetInstance().IsBackgroundMusicPlaying());

		// A sound effect played on demand waits its delay, music or not
		AudioPlayer effect = MenuScenes.SoundEffect();
		effect.PlayOnDemand(0.5f);
		EngineHost.RunSeconds(0.2f);
		Assert.False(effect.GetAudioSource().isPlaying);
		EngineHost.RunSeconds(0.5f);
		Assert.True(effect.GetAudioSource().isPlaying);
		Assert.True(music.isPlaying);

		Program.Click("New");
		EngineHost.RunSeconds(0.25f);
		Assert.InRange(music.volume, 0.1f, 0.9f);
		Program.Settle();
		Assert.Equal("AgeVerification", Application.loadedLevelName);
		Assert.False(AudioManager.GetInstance().IsBackgroundMusicPlaying());
	}
}

// The player's steps through the menus, for the menu tests
static class MenuSteps
{
	// The pause menu, through the verb bar that drops down from the top
	public static void OpenGameMenu()
	{
		if (Program.FindShownControl("SelectGameMenu") == null)
		{
			TestGame.Click("TogglePanel");
		}
		TestGame.Click("SelectGameMenu");
	}

	// The pause menu's Save, with the name typed in
	public static void SaveAs(string saveName)
	{
		OpenGameMenu();
		TestGame.Click("Save");
		TestGame.Click("SaveName");
		SaveLoadMenu.GetInstance().m_SaveNameInput.Type(saveName);
		TestGame.Click("Save");
	}

	// Clicks the shown item of a scroll list that shows this text
	public static void ClickItem(string text)
	{
		foreach (UIListButton button in Object.FindObjectsOfType(typeof(UIListButton)))
		{
			if (button.Text == text && button.gameObject.activeInHierarchy)
			{
				POINTER_INFO ptr = new POINTER_INFO();
				ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
				button.OnInput(ref ptr);
				Program.Settle();
				return;
			}
		}
		throw new System.InvalidOperationException("No list item " + text + " on the screen:\n" + Program.Describe());
	}

	// Is the text (in the current language) on the screen?
	public static bool ShowsText(string text)
	{
		return Program.Describe().Contains(text);
	}

	// Answers the age quiz's question on the screen, after clicking away the text before it
	public static void AnswerAgeQuestion(bool right)
	{
		AgeVerification age = (AgeVerification)Object.FindObjectOfType(typeof(AgeVerification));
		for (int i = 0; i < 5 && (age.m_TextDisplay.activeSelf || !age.m_QuestionPanel.activeSelf); i++)
		{
			Program.MouseClick(TestGame.ScreenMiddle);
			Program.Settle();
		}

		string answer = TestGame.Answer();
		string letter = answer;
		if (!right)
		{
			letter = (answer == "a") ? "b" : "a";
		}
		TestGame.Click("PickOption" + letter.ToUpperInvariant());
	}
}

// Scenes the start program does not build, as the game's scene files hold them
static class MenuScenes
{
	// A bare room Larry walks into from the last scene
	public static void Room(string lastSceneName)
	{
		Scenes.MainCamera();

		GameObject floor = new GameObject("Floor");
		BoxCollider floorCollider = floor.AddComponent<BoxCollider>();
		floorCollider.center = new Vector3(0.0f, -6.0f, 0.5f);
		floorCollider.size = new Vector3(26.0f, 8.0f, 1.0f);

		GameObject spawn = new GameObject("LarrySpawnPoint");
		spawn.transform.position = new Vector3(6.0f, -6.0f, 0.0f);
		spawn.AddComponent<LarrySpawnPoint>().m_LastSceneName = lastSceneName;
	}

	// A street with the cab stand: the cab stops at the curb, Larry gets in at the door
	public static void TaxiRoom()
	{
		Room("Room100BarExterior");

		GameObject taxiPrefab = EngineHost.CreatePrefab("TaxiVehicle");
		TaxiVehicle vehicle = taxiPrefab.AddComponent<TaxiVehicle>();
		vehicle.m_SFXCabDoor = Scenes.Sound(taxiPrefab, "SFXCabDoor");

		GameObject go = new GameObject("TaxiInExterior");
		TaxiInExterior taxi = go.AddComponent<TaxiInExterior>();
		taxi.m_TaxiVehiclePrefab = taxiPrefab;
		taxi.m_TaxiPosition = new Vector3(-20.0f, -7.0f, -10.0f);
		taxi.m_SpawnFromTaxi = Scenes.Child(go, "SpawnFromTaxi");
		taxi.m_SpawnFromTaxi.transform.position = new Vector3(2.0f, -7.0f, -2.0f);
		taxi.m_DestinationFromTaxi = Scenes.Child(go, "DestinationFromTaxi");
		taxi.m_DestinationFromTaxi.transform.position = new Vector3(2.0f, -6.0f, -1.0f);
	}

	// The developer's scene list, with the resolution list beside it
	public static void GameSceneList()
	{
		Scenes.MainCamera();

		GameObject go = new GameObject("GameSceneList");
		go.AddComponent<SceneList>().m_SceneNamesList = new List<string> { "MainMenu", "Room100BarExterior" };
		SceneSelect sceneSelect = go.AddComponent<SceneSelect>();
		sceneSelect.m_SceneScrollList = Scenes.Child(go, "SceneScrollList").AddComponent<UIScrollList>();
		sceneSelect.m_SceneButtonPrefab = ListButtonPrefab("SceneButton");

		GameObject resolutions = Scenes.Child(go, "Resolutions");
		resolutions.AddComponent<ResolutionList>().m_ResolutionsList = new List<string>();
		SelectResolution selectResolution = resolutions.AddComponent<SelectResolution>();
		selectResolution.resButton = Scenes.Button(go, "Resolution", null, "");
		selectResolution.m_SceneScrollList = Scenes.Child(resolutions, "ResolutionScrollList").AddComponent<UIScrollList>();
		selectResolution.m_SceneButtonPrefab = ListButtonPrefab("ResolutionButton");
	}

	// The Twitter PIN popup, added to the scene on the screen
	public static TwitterPopUp TwitterPopUp()
	{
		TwitterPopUp popup = null;
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("TwitterPopUp");
			popup = go.AddComponent<TwitterPopUp>();
			popup.m_InputBlocker = Scenes.Child(go, "InputBlocker");
			popup.m_StatusText = Scenes.Label(go, "StatusText", "");
			popup.m_PopupBox = Scenes.Child(go, "PopupBox");
			popup.m_PopUpText = Scenes.Label(popup.m_PopupBox, "PopUpText", "");
			popup.m_PINInput = Scenes.Control<UITextField>(popup.m_PopupBox, "PIN", null, "");
			popup.m_ConnectButtonText = Scenes.Button(popup.m_PopupBox, "ConnectButtonPressed", popup, "").spriteText;
			popup.m_Camera = Scenes.Child(go, "PopUpCamera").AddComponent<Camera>();
			popup.m_Camera.enabled = false;
		});
		EngineHost.Frame();
		return popup;
	}

	// A sound effect on its own object in the scene on the screen, one second long
	public static AudioPlayer SoundEffect()
	{
		AudioPlayer player = null;
		EngineHost.Build(() =>
		{
			player = Scenes.MusicPlayer(new GameObject("Effect"), "Whistle");
			player.m_SoundEffect = true;
			EngineHost.SetClipLength(player.m_AudioClip, 1.0f);
		});
		return player;
	}

	static GameObject ListButtonPrefab(string name)
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<BoxCollider>().size = new Vector3(4.0f, 1.0f, 0.1f);
		SpriteText label = Scenes.Label(prefab, "Label", "");
		prefab.AddComponent<UIListButton>().spriteText = label;
		return prefab;
	}
}
