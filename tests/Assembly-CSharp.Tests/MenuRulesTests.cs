using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The rules the menu and system tests rest on
public class MenuRulesTests
{
	[Fact]
	public void OptionsAreReadBackAtTheNextStart()
	{
		TestGame.Start();
		TestGame.Click("Options");
		OptionsMenu.GetInstance().m_VolumeSlider.Value = 0.25f;
		TestGame.Click("SetVolume");
		TestGame.Click("ToggleMusic");
		// Auto-advance can only be set with voiced subtitles
		TestGame.Click("ToggleDialogue");
		TestGame.Click("ToggleDialogueAutoAdv");
		TestGame.Click("ToggleDialogue");
		TestGame.Click("Resume");

		TestGame.Start(keepSaveFolder: true);

		GameManager gameManager = GameManager.GetInstance();
		Assert.Equal(0.25f, gameManager.GetVolume());
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.False(gameManager.IsMusicOn());
		Assert.Equal(eDialogueToggle.SubtitlesOnly, gameManager.GetDialogueToggle());
		Assert.False(gameManager.IsDialogueAutoAdvOn());

		OptionsMenu options = OptionsMenu.GetInstance();
		Assert.Equal(0.25f, options.m_VolumeSlider.Value);
		Assert.Equal("Off", options.m_MusicToggle.StateName);
		Assert.Equal("SubtitlesOnly", options.m_DialogueToggle.StateName);
		Assert.Equal("Off", options.m_DialogueAutoAdvToggle.StateName);
	}

	[Theory]
	[InlineData("AgeGroup1")]
	[InlineData("AgeGroup6")]
	public void AgeGroupsOneAndSixGoBackToTheMainMenu(string ageGroup)
	{
		TestGame.Start();
		TestGame.Click("New");
		Program.MouseClick(TestGame.ScreenMiddle);
		Program.Settle();

		TestGame.Click(ageGroup);
		Program.MouseClick(TestGame.ScreenMiddle);
		Program.Settle();

		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AgeQuizPassesOnTheFourthRightAnswer()
	{
		TestGame.Start();
		TestGame.Click("New");
		Program.MouseClick(TestGame.ScreenMiddle);
		Program.Settle();
		TestGame.Click("AgeGroup2");

		// A wrong answer neither fails the quiz nor counts
		foreach (bool right in new bool[] { true, true, false, true, true })
		{
			Assert.Equal("AgeVerification", Application.loadedLevelName);
			MenuSteps.AnswerAgeQuestion(right);
		}
		for (int i = 0; i < 3 && Application.loadedLevelName == "AgeVerification"; i++)
		{
			Program.MouseClick(TestGame.ScreenMiddle);
			Program.Settle();
		}

		Assert.Equal("Room100BarExterior", Application.loadedLevelName);
	}

	[Fact]
	public void AgeQuizGoesOnAfterFiftyWrongAnswers()
	{
		TestGame.Start();
		TestGame.Click("New");
		Program.MouseClick(TestGame.ScreenMiddle);
		Program.Settle();
		TestGame.Click("AgeGroup4");
		AgeVerification age = (AgeVerification)Object.FindObjectOfType(typeof(AgeVerification));
		for (int i = 0; i < 3 && age.m_TextDisplay.activeSelf; i++)
		{
			Program.MouseClick(TestGame.ScreenMiddle);
		}

		// Each wrong answer: the stamp, "Wrong!", a click, the next question
		string question = null;
		for (int i = 0; i < 50; i++)
		{
			question = age.m_Question.Text;
			Program.Click(TestGame.Answer() == "a" ? "PickOptionB" : "PickOptionA");
			EngineHost.RunSeconds(2.2f);
			Program.MouseClick(TestGame.ScreenMiddle);
		}

		Assert.NotEqual(question, age.m_Question.Text);
		Assert.False(age.m_TextDisplay.activeSelf);
	}

	[Fact]
	public void SaveRestoresTheGameItWasMadeIn()
	{
		TestGame.NewGame();
		GameVariables variables = GameVariables.GetInstance();
		variables.UpdateInt(eGameVariable.TotalMoney, 12);
		variables.UpdateBool(eGameVariable.TalkedToJasmine, true);
		variables.UpdateString(eGameVariable.DrinkChoiceName, "Whiskey");
		// Picking up the apple gives its points
		InventoryManager.GetInstance().SetItemState(eInventoryItem.Apple, eInventoryItemState.InInventory);
		LeftyHints.GetInstance().SetHintStatus(2, true, true);
		MadLibs.GetInstance().SetString(eMadLibs.LoverName, "Bambi");
		ComedianPunchlines.GetInstance().SetPunchlineStatus(3, true);
		AchievementsManager.GetInstance().EarnAchievement(eAchievement.GotDrunk);
		MenuSteps.SaveAs("Round trip");

		// Play on, then go back to the save
		variables.UpdateInt(eGameVariable.TotalMoney, 50);
		variables.UpdateBool(eGameVariable.TalkedToJasmine, false);
		variables.UpdateString(eGameVariable.DrinkChoiceName, "Beer");
		InventoryManager.GetInstance().SetItemState(eInventoryItem.Apple, eInventoryItemState.Nowhere);
		LeftyHints.GetInstance().SetHintStatus(2, false, false);
		MadLibs.GetInstance().SetString(eMadLibs.LoverName, "Fawn");
		ComedianPunchlines.GetInstance().SetPunchlineStatus(3, false);
		InventoryManager.GetInstance().SetItemState(eInventoryItem.Rose, eInventoryItemState.InInventory);
		AchievementsManager.GetInstance().EarnAchievement(eAchievement.PhoneSexQuiz);
		MenuSteps.OpenGameMenu();
		TestGame.Click("Load");
		TestGame.Click("Round trip");
		TestGame.Click("ConfirmLoad");
		// The question is about loading, not deleting
		Assert.DoesNotContain("Delete", GameManager.GetInstance().GetConfirmationBox().m_Question.Text);
		TestGame.Click("Button1");

		Assert.Equal("Room100BarExterior", Application.loadedLevelName);
		Assert.Equal(12, variables.GetInt(eGameVariable.TotalMoney));
		Assert.True(variables.GetBool(eGameVariable.TalkedToJasmine));
		Assert.Equal("Whiskey", variables.GetString(eGameVariable.DrinkChoiceName));
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.Apple, eInventoryItemState.InInventory));
		Assert.True(LeftyHints.GetInstance().GetHintsArray()[2].purchased);
		Assert.Equal("Bambi", MadLibs.GetInstance().GetString(eMadLibs.LoverName));
		Assert.True(ComedianPunchlines.GetInstance().GetPunchlinesArray()[3].heardIt);
		Assert.False(InventoryManager.GetInstance().IsItemState(eInventoryItem.Rose, eInventoryItemState.InInventory));
		Assert.Equal(200, InGamePointsManager.instance.checkEarnedPoints());
		Assert.True(InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Get_the_Apple));
		Assert.False(InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Get_the_Rose));
		float[] completion = AchievementsManager.GetInstance().m_CompletionArray;
		Assert.Equal(100.0f, completion[(int)eAchievement.GotDrunk]);
		Assert.Equal(0.0f, completion[(int)eAchievement.PhoneSexQuiz]);

		// Once loaded, points and achievements count again
		InventoryManager.GetInstance().SetItemState(eInventoryItem.Rose, eInventoryItemState.InInventory);
		AchievementsManager.GetInstance().EarnAchievement(eAchievement.PhoneSexQuiz);
		Assert.Equal(300, InGamePointsManager.instance.checkEarnedPoints());
		Assert.Equal(100.0f, completion[(int)eAchievement.PhoneSexQuiz]);
	}

	[Theory]
	[InlineData("Button1", false)]
	[InlineData("Button2", true)]
	public void DeletingASaveRemovesItsFilesOnlyWhenConfirmed(string answer, bool kept)
	{
		TestGame.NewGame();
		MenuSteps.SaveAs("Old game");

		MenuSteps.OpenGameMenu();
		TestGame.Click("Load");
		TestGame.Click("Old game");
		TestGame.Click("ConfirmDelete");
		TestGame.Click(answer);

		Assert.Equal(kept, File.Exists(Path.Combine(Application.persistentDataPath, "Old game.xml")));
		Assert.Equal(kept, File.Exists(Path.Combine(Application.persistentDataPath, "Old game.png")));
		Assert.Equal(kept, Program.FindShownControl("Old game") != null);
	}

	[Fact]
	public void LoadSceneKeepsTheLastRoomAndTheCurrentScene()
	{
		TestGame.NewGame();
		TestGame.EnterRoom("Room300CasinoExterior", () => MenuScenes.Room("Room100BarExterior"));

		// A new game has no last scene, even when restarted from a room
		MenuSteps.OpenGameMenu();
		TestGame.Click("ConfirmRestart");
		TestGame.Click("Button1");
		AssertSceneNames(string.Empty, "Room100BarExterior");

		// Leaving a room remembers it
		MenuSteps.OpenGameMenu();
		TestGame.Click("ConfirmQuit");
		TestGame.Click("Button1");
		AssertSceneNames("Room100BarExterior", "MainMenu");

		// Leaving a menu does not
		TestGame.Click("New");
		AssertSceneNames(string.Empty, "AgeVerification");
	}

	[Theory]
	[InlineData("<stringid:1,24>", "Yes")]
	[InlineData("Kiss <Larry>, <stringid:1,25>!", "Kiss <Larry>, No!")]
	public void StringIdsResolveAndOtherTextStays(string text, string shown)
	{
		Assert.Equal(shown, LocalizationManager.LocalizeString(text));
	}

	[Fact]
	public void KoreanSwapsTheMenuFonts()
	{
		LocalizationManager.changeLanguage(LocalizationManager.Language.KOREAN);
		try
		{
			TestGame.Start();
			TestGame.Click("Options");

			SpriteText label = Program.FindShownControl("Resume").spriteText;
			Assert.Equal("ReferenceSans", label.renderer.material.name);
			Assert.Equal("ReferenceSans", label.font.name);
		}
		finally
		{
			LocalizationManager.changeLanguage(LocalizationManager.Language.English);
		}
	}

	[Fact]
	public void PointsCountOncePerEvent()
	{
		TestGame.NewGame();

		InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Wine, 40);
		InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Wine, 40);

		Assert.Equal(40, InGamePointsManager.instance.checkEarnedPoints());
		Assert.Equal("40", InGamePointsPanel.instance.m_pointsText.Text);
		Assert.Equal(40, PlayerPrefs.GetInt("InGamePoints"));
	}

	[Fact]
	public void AchievementIsEarnedOnceAndWaitsForTheSceneToSettle()
	{
		TestGame.NewGame();
		UIBistateInteractivePanel panel = AchievementPanel.m_This.GetComponent<UIBistateInteractivePanel>();
		AchievementsManager.GetInstance().EarnAchievement(eAchievement.GotMugged);
		Assert.True(panel.IsShowing);
		EngineHost.RunSeconds(4.5f);
		Assert.False(panel.IsShowing);

		AchievementsManager.GetInstance().EarnAchievement(eAchievement.GotMugged);
		Assert.False(panel.IsShowing);

		// Earned during a scene change, it shows once the next scene is in
		EngineHost.RegisterScene("Room300CasinoExterior", () => MenuScenes.Room("Room100BarExterior"));
		GameManager.GetInstance().LoadScene("Room300CasinoExterior");
		AchievementsManager.GetInstance().EarnAchievement(eAchievement.WalkedIntoTraffic);
		Assert.False(panel.IsShowing);
		Program.Settle();
		Assert.Equal(AchievementsManager.GetInstance().m_achievementShareText[(int)eAchievement.WalkedIntoTraffic], AchievementPanel.m_This.m_AchievementText.Text);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PurchasePopupStaysUnpaidUntilTheStoreReportsThePurchase(bool storeCompletes)
	{
		TestGame.NewGame();
		SamsungIAPListener listener = SamsungIAPListener.m_This;
		listener.BringInIAPPopup();

		TestGame.Click("YesButtonPressed");
		if (storeCompletes)
		{
			SamsungIAP.Instance().CompletePurchase("YOUR_ITEM_ID");
		}

		// Unpaid, the popup offers to install the store's purchase service and the game stays blocked
		Assert.Equal(!storeCompletes, listener.m_PopupBox.activeSelf);
		Assert.Equal(!storeCompletes, GameManager.GetInstance().IsBlockInputActive());
		if (!storeCompletes)
		{
			Assert.Equal("<stringid:48,12>", listener.m_PopUpText.Text);
		}
	}

	[Theory]
	[InlineData(200.0f, true)]   // 1024 pixels at 200 dpi: 5.1 inches
	[InlineData(96.0f, false)]   // at 96 dpi: 10.7 inches
	public void ScreenUnderSixInchesIsASmallDevice(float dpi, bool small)
	{
		EngineHost.Reset();
		EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "LarryTests", Guid.NewGuid().ToString("N"));
		EngineHost.SetScreenDpi(dpi);
		Scenes.RegisterAll();
		Application.LoadLevel("Startup");
		EngineHost.Frame();

		Assert.Equal(small, GameManager.GetInstance().IsSmallDevice());
	}

	static void AssertSceneNames(string last, string current)
	{
		Assert.Equal(current, Application.loadedLevelName);
		Assert.Equal(last, GameVariables.GetInstance().GetString(eGameVariable.LastSceneName));
		Assert.Equal(current, GameVariables.GetInstance().GetString(eGameVariable.CurrentSceneName));
	}
}
