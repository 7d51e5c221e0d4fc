// The host's part: what Unity's engine and the game's scene and prefab files did. Each scene the start needs is
// built here with the game's own components, their public fields set as the scene's inspector set them; the
// prefabs GameManager instantiates are prefab assets (EngineHost.CreatePrefab). Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	// The scenes the start needs; Application.LoadLevel runs their builders
	public static void RegisterAll()
	{
		EngineHost.RegisterScene("Startup", () => StartupScene());
		EngineHost.RegisterScene("MainMenu", () => MainMenuScene());
		EngineHost.RegisterScene("AgeVerification", () => AgeVerificationScene());
		EngineHost.RegisterScene("Tutorial", () => TutorialScene());
		EngineHost.RegisterScene("Credits", () => CreditsScene());
		EngineHost.RegisterScene("Room100BarExterior", () => Room100BarExteriorScene());
	}

	// ---- scenes ----

	// The first scene: GameManager with its prefabs, what the game keeps beside it from the start on, and the splash
	public static GameManager StartupScene()
	{
		MainCamera();

		GameObject go = new GameObject("GameManager");
		GameManager gameManager = go.AddComponent<GameManager>();
		gameManager.m_VersionString = "1.0";
		gameManager.m_GameDataPrefab = GameDataPrefab();
		gameManager.m_CustomPointerPrefab = CustomPointerPrefab();
		gameManager.m_OptionsPanelPrefab = OptionsPanelPrefab();
		gameManager.m_SaveLoadPanelPrefab = SaveLoadPanelPrefab();
		gameManager.m_UIManagerPrefab = UIManagerPrefab();
		gameManager.m_PlayerControllerPrefab = PlayerControllerPrefab();
		gameManager.m_ConfirmationBoxPrefab = ConfirmationBoxPrefab();
		gameManager.m_AchievementPanelPrefab = AchievementPanelPrefab();
		gameManager.m_IAPManager = IAPManagerPrefab();
		gameManager.m_IrisingShape = Art("IrisingShape");
		gameManager.m_IrisBorder = Art("IrisBorder");
		gameManager.m_Hourglass = Art("Hourglass");
		gameManager.m_BlockInput = Child(go, "BlockInput");
		gameManager.m_BlockInput.SetActive(false);
		gameManager.m_ButtonOverSFX = Sound(go, "ButtonOverSFX");
		gameManager.m_ButtonClickSFX = Sound(go, "ButtonClickSFX");

		// Under GameManager, so they stay as long as it does
		FontManager fontManager = Child(go, "FontManager").AddComponent<FontManager>();
		string[] fonts = { "SheepSans", "Rumpelstilts", "dejaVu", "ReferenceSans", "Upheaval", "UKIJKuYB" };
		fontManager.fontLib = new FontManager.FontToChange[fonts.Length];
		for (int i = 0; i < fonts.Length; i++)
		{
			fontManager.fontLib[i] = new FontManager.FontToChange();
			fontManager.fontLib[i].mat = new Material(Shader.Find("Diffuse"));
			fontManager.fontLib[i].mat.name = fonts[i];
			fontManager.fontLib[i].txt = new TextAsset();
			fontManager.fontLib[i].txt.name = fonts[i];
		}
		Child(go, "SocialManager").AddComponent<SocialManager>();

		// Keeps itself across scenes
		new GameObject("AudioManager").AddComponent<AudioManager>();

		GameObject splash = new GameObject("SplashScreen");
		splash.AddComponent<MeshRenderer>();
		SplashScreen splashScreen = splash.AddComponent<SplashScreen>();
		splashScreen.m_ReplaySplash = Art("ReplaySplash");
		splashScreen.m_StudioSplash = Art("StudioSplash");
		splashScreen.m_TitleSplash = Art("TitleSplash");
		splashScreen.m_FadeImage = Sprite(splash, "FadeImage");

		return gameManager;
	}

	// The main menu with its buttons, the language panel and the menu music
	public static MainMenu MainMenuScene()
	{
		MainCamera();

		GameObject go = new GameObject("MainMenu");
		MainMenu mainMenu = go.AddComponent<MainMenu>();
		mainMenu.m_NewButton = Button(go, "New", mainMenu, "New Game");
		Button(go, "Load", mainMenu, "Load Game");
		Button(go, "Options", mainMenu, "Options");
		mainMenu.m_TutorialButton = Button(go, "Tutorial", mainMenu, "Tutorial");
		Button(go, "Credits", mainMenu, "Credits");
		mainMenu.m_QuitButton = Button(go, "Quit", mainMenu, "Quit").gameObject;
		Button(go, "Languages", mainMenu, "Languages");
		mainMenu.m_facebook = Toggle(go, "Facebook", mainMenu, "Facebook", "On", "Connect", "Off");
		mainMenu.m_twitter = Toggle(go, "Twitter", mainMenu, "Twitter", "On", "Connect", "Off");
		Button(go, "GameSceneList", mainMenu, "Scenes").gameObject.AddComponent<MainMenuDevSceneButton>();

		GameObject panel = new GameObject("LanguagePanel");
		Panel(panel);
		LanguageMenu languageMenu = panel.AddComponent<LanguageMenu>();
		languageMenu.m_English = Toggle(panel, "toggleLanguageEnglish", languageMenu, "English", "On", "Off");
		languageMenu.m_Polish = Toggle(panel, "toggleLanguagePolish", languageMenu, "Polski", "On", "Off");
		languageMenu.m_French = Toggle(panel, "toggleLanguageFrench", languageMenu, "Français", "On", "Off");
		languageMenu.m_Spanish = Toggle(panel, "toggleLanguageSpanish", languageMenu, "Español", "On", "Off");
		languageMenu.m_Italian = Toggle(panel, "toggleLanguageItalian", languageMenu, "Italiano", "On", "Off");
		languageMenu.m_Russian = Toggle(panel, "toggleLanguageRussian", languageMenu, "Русский", "On", "Off");
		languageMenu.m_German = Toggle(panel, "toggleLanguageGerman", languageMenu, "Deutsch", "On", "Off");
		Button(panel, "Resume", languageMenu, "Back");

		// The restart question, hidden until a language is picked
		languageMenu.m_popUp = Button(panel, "PopUp", null, "");
		languageMenu.m_question = Label(panel, "Question", "Restart the game in the new language?");
		languageMenu.m_ok = Button(panel, "RestartGame", languageMenu, "Restart");
		languageMenu.m_not = Button(panel, "hidePopUp", languageMenu, "Cancel");
		languageMenu.m_popUp.Hide(true);
		languageMenu.m_question.Hide(true);
		languageMenu.m_ok.Hide(true);
		languageMenu.m_not.Hide(true);

		Music("MainMenuMusic", eAudioType.BackgroundMusic);

		return mainMenu;
	}

	// The age check before a new game: the warning, six age groups, then the quiz with its stamps and texts
	public static AgeVerification AgeVerificationScene()
	{
		MainCamera();

		GameObject go = new GameObject("AgeVerification");
		AgeVerification ageVerification = go.AddComponent<AgeVerification>();

		ageVerification.m_SGWarning = Child(go, "SGWarning");
		Label(ageVerification.m_SGWarning, "Warning", "WARNING: This game is for adults. It holds adult humour, innuendo and cartoon nudity.");

		GameObject ageQuery = Child(go, "AgeQueryPanel");
		ageVerification.m_AgeQueryPanel = ageQuery;
		Label(ageQuery, "Title", "How old are you?");
		ageVerification.m_AgeGroup1 = Toggle(ageQuery, "AgeGroup1", ageVerification, "Under 18", "Normal", "Selected");
		ageVerification.m_AgeGroup2 = Toggle(ageQuery, "AgeGroup2", ageVerification, "18 - 24", "Normal", "Selected");
		ageVerification.m_AgeGroup3 = Toggle(ageQuery, "AgeGroup3", ageVerification, "25 - 39", "Normal", "Selected");
		ageVerification.m_AgeGroup4 = Toggle(ageQuery, "AgeGroup4", ageVerification, "40 - 59", "Normal", "Selected");
		ageVerification.m_AgeGroup5 = Toggle(ageQuery, "AgeGroup5", ageVerification, "60 - 99", "Normal", "Selected");
		ageVerification.m_AgeGroup6 = Toggle(ageQuery, "AgeGroup6", ageVerification, "100 or older", "Normal", "Selected");

		ageVerification.m_TextDisplay = Child(go, "TextDisplay");
		ageVerification.m_TextDisplayTitle = Label(ageVerification.m_TextDisplay, "Title", "");
		ageVerification.m_TextDisplayText = Label(ageVerification.m_TextDisplay, "Text", "");
		ageVerification.m_SFXPaper = Sound(go, "SFXPaper");

		GameObject stamps = Child(go, "Stamps");
		ageVerification.m_StampsPanel = Panel(stamps);
		ageVerification.m_StampRight = Child(stamps, "StampRight");
		Label(ageVerification.m_StampRight, "Stamp", "RIGHT");
		ageVerification.m_StampWrong = Child(stamps, "StampWrong");
		Label(ageVerification.m_StampWrong, "Stamp", "WRONG");
		ageVerification.m_SFXStampRight = Sound(go, "SFXStampRight");
		ageVerification.m_SFXStampWrong = Sound(go, "SFXStampWrong");

		GameObject questions = Child(go, "QuestionPanel");
		ageVerification.m_QuestionPanel = questions;
		ageVerification.m_Question = Label(questions, "Question", "");
		ageVerification.m_OptionA = Toggle(questions, "PickOptionA", ageVerification, "", "Normal", "Selected");
		ageVerification.m_OptionB = Toggle(questions, "PickOptionB", ageVerification, "", "Normal", "Selected");
		ageVerification.m_OptionC = Toggle(questions, "PickOptionC", ageVerification, "", "Normal", "Selected");
		ageVerification.m_OptionD = Toggle(questions, "PickOptionD", ageVerification, "", "Normal", "Selected");

		return ageVerification;
	}

	// The first room, bare: a floor to walk on, where Larry starts a new game, and his scaling
	public static LarrySpawnPoint Room100BarExteriorScene()
	{
		MainCamera();

		GameObject floor = new GameObject("Floor");
		BoxCollider floorCollider = floor.AddComponent<BoxCollider>();
		floorCollider.center = new Vector3(0.0f, -6.0f, 0.5f);
		floorCollider.size = new Vector3(26.0f, 8.0f, 1.0f);

		GameObject spawn = new GameObject("LarrySpawnPoint");
		spawn.transform.position = new Vector3(-4.0f, -6.0f, 0.0f);
		LarrySpawnPoint spawnPoint = spawn.AddComponent<LarrySpawnPoint>();
		spawnPoint.m_LastSceneName = "";

		LarryScalingManager scaling = new GameObject("LarryScalingManager").AddComponent<LarryScalingManager>();
		scaling.m_MinScaleZCap = 0.0f;
		scaling.m_MaxScaleZCap = -5.0f;
		scaling.m_MinScale = 0.9f;
		scaling.m_MaxScale = 1.0f;

		Music("StreetAmbiance", eAudioType.Ambiance);

		return spawnPoint;
	}

	// The tour: its pictures, the text, and the next and back buttons
	public static TutorialScene TutorialScene()
	{
		MainCamera();

		GameObject go = new GameObject("Tutorial");
		TutorialScene tutorial = go.AddComponent<TutorialScene>();

		// Each picture the tour shows and hides is a sprite of its own
		foreach (FieldInfo field in typeof(TutorialScene).GetFields())
		{
			if (field.FieldType == typeof(PackedSprite))
			{
				field.SetValue(tutorial, Packed(go, field.Name));
			}
		}
		tutorial.m_Arrow = new PackedSprite[6];
		for (int i = 0; i < tutorial.m_Arrow.Length; i++)
		{
			tutorial.m_Arrow[i] = Packed(go, "Arrow" + i);
		}
		tutorial.m_TutorialObjPos = new Transform[15];
		for (int i = 0; i < tutorial.m_TutorialObjPos.Length; i++)
		{
			tutorial.m_TutorialObjPos[i] = Child(go, "ObjPos" + i).transform;
		}
		tutorial.m_ObjPositions = new GameObject[0];
		tutorial.m_InventoryImage = Child(go, "InventoryImage");
		tutorial.m_InvEye = Child(tutorial.m_InventoryImage, "InvEye");
		tutorial.m_InvHand = Child(tutorial.m_InventoryImage, "InvHand");
		tutorial.m_InvArrow = Child(tutorial.m_InventoryImage, "InvArrow");
		tutorial.m_BottomRightIcon = Sprite(go, "BottomRightIcon");
		tutorial.m_LipsterineBottomRight = Art("LipsterineBottomRight");
		tutorial.m_EyeBottomRight = Art("EyeBottomRight");

		tutorial.m_SpriteText = Label(go, "Text", "");
		tutorial.m_BackButton = Control<UIButton3D>(go, "TutorialBack", tutorial, "Back");
		tutorial.m_NextButton = Control<UIButton3D>(go, "TutorialNext", tutorial, "Next");
		return tutorial;
	}

	// The credits: the rolling panel, its logo and back button, the music, the fireworks and Olga's flight
	public static void CreditsScene()
	{
		MainCamera();

		GameObject go = new GameObject("CreditsPanel");
		UIPanel panel = go.AddComponent<UIPanel>();
		panel.enabled = false;
		CreditsPanel credits = go.AddComponent<CreditsPanel>();
		credits.enabled = false;
		credits.m_Panel = panel;
		credits.m_CreditsFile = (TextAsset)Resources.Load("Credits");
		credits.m_TextPrefab = EngineHost.CreatePrefab("CreditText");
		credits.m_TextPrefab.AddComponent<MeshRenderer>();
		credits.m_TextPrefab.AddComponent<SpriteText>();
		credits.m_MinY = -11.0f;
		credits.m_MaxY = 11.0f;
		credits.m_Logo = Sprite(go, "Logo").gameObject;
		Button(go, "BackPressed", credits, "Back");

		GameObject audio = new GameObject("CreditsAudio");
		CreditsAudio creditsAudio = audio.AddComponent<CreditsAudio>();
		creditsAudio.m_GameEndingMusic = MusicPlayer(audio, "GameEndingMusic");
		creditsAudio.m_LoungeSingerMusic = MusicPlayer(audio, "LoungeSingerMusic");

		GameObject sky = new GameObject("Fireworks");
		CreditsFireworksUpdate fireworks = sky.AddComponent<CreditsFireworksUpdate>();
		fireworks.enabled = false;
		fireworks.m_Fireworks = new GameObject[] { Child(sky, "Firework1"), Child(sky, "Firework2") };

		GameObject olga = new GameObject("Olga");
		CreditsOlgaUpdate olgaUpdate = olga.AddComponent<CreditsOlgaUpdate>();
		olgaUpdate.m_PivotPOS = Child(olga, "Pivot").transform;
		for (int i = 0; i < 5; i++)
		{
			olgaUpdate.m_LeftPositions[i] = Child(olga, "Left" + i).transform;
			olgaUpdate.m_LeftPositions[i].position = new Vector3(-12.0f, i * 2.0f - 4.0f, 0.0f);
			olgaUpdate.m_RightPositions[i] = Child(olga, "Right" + i).transform;
			olgaUpdate.m_RightPositions[i].position = new Vector3(12.0f, i * 2.0f - 4.0f, 0.0f);
		}

		LaunchCredits launch = new GameObject("LaunchCredits").AddComponent<LaunchCredits>();
		launch.s = credits;
		launch.s1 = panel;
		launch.s2 = fireworks;
	}

	// ---- prefabs GameManager instantiates ----

	// What a game's state is kept in; StartNewGame makes a fresh copy
	public static GameObject GameDataPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("GameData");
		prefab.AddComponent<GameVariables>();
		InventoryManager inventoryManager = prefab.AddComponent<InventoryManager>();
		inventoryManager.m_SFXPickUp = Sound(prefab, "SFXPickUp");
		prefab.AddComponent<LeftyHints>();
		prefab.AddComponent<MadLibs>();
		prefab.AddComponent<ComedianPunchlines>();
		prefab.AddComponent<AchievementsManager>().isLoaded = true;
		prefab.AddComponent<InGamePointsManager>();
		return prefab;
	}

	public static GameObject CustomPointerPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("CustomPointer");
		CustomPointer pointer = prefab.AddComponent<CustomPointer>();
		pointer.m_DefaultPointer = Art("DefaultPointer");
		pointer.m_PointerTriangle = Art("PointerTriangle");
		pointer.m_AdvancePointer = Art("AdvancePointer");
		return prefab;
	}

	public static GameObject ConfirmationBoxPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("ConfirmationBox");
		Panel(prefab);
		ConfirmationBox box = prefab.AddComponent<ConfirmationBox>();
		box.m_Question = Label(prefab, "Question", "");
		box.m_Buttons = Child(prefab, "Buttons");
		box.m_Button1 = Button(box.m_Buttons, "Button1", box, "");
		box.m_Button2 = Button(box.m_Buttons, "Button2", box, "");
		return prefab;
	}

	public static GameObject OptionsPanelPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("OptionsPanel");
		Panel(prefab);
		OptionsMenu options = prefab.AddComponent<OptionsMenu>();
		Label(prefab, "Title", "Options");
		options.m_VolumeSlider = Control<UISlider>(prefab, "SetVolume", options, "Volume");
		options.m_MusicToggle = Toggle(prefab, "ToggleMusic", options, "Music", "On", "Off");
		options.m_DialogueToggle = Toggle(prefab, "ToggleDialogue", options, "Dialogue", "VoicedSubtitles", "SubtitlesOnly", "VoiceOnly");
		options.m_DialogueAutoAdvToggle = Toggle(prefab, "ToggleDialogueAutoAdv", options, "Auto-advance", "On", "Off");
		options.m_ResolutionToggle = Button(prefab, "ToggleResolution", options, "");
		options.resList = Child(prefab, "ResolutionList");
		options.m_VersionText = Label(prefab, "Version", "");
		Button(prefab, "Resume", options, "Back");
		return prefab;
	}

	public static GameObject SaveLoadPanelPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("SaveLoadPanel");
		Panel(prefab);
		SaveLoadMenu saveLoad = prefab.AddComponent<SaveLoadMenu>();
		saveLoad.m_TitleSave = Label(prefab, "TitleSave", "Save Game").gameObject;
		saveLoad.m_TitleLoad = Label(prefab, "TitleLoad", "Load Game").gameObject;
		saveLoad.m_SaveNameInput = Control<UITextField>(prefab, "SaveName", null, "");
		saveLoad.m_SavedGameList = Child(prefab, "SavedGameList").AddComponent<UIScrollList>();
		saveLoad.m_SavedGameItemPrefab = SavedGameItemPrefab();
		saveLoad.m_SaveButton = Button(prefab, "Save", saveLoad, "Save").gameObject;
		saveLoad.m_LoadButton = Button(prefab, "ConfirmLoad", saveLoad, "Load").gameObject;
		Button(prefab, "ConfirmDelete", saveLoad, "Delete");
		Button(prefab, "Cancel", saveLoad, "Cancel");
		saveLoad.m_SaveCameraPrefab = SaveCameraPrefab();
		return prefab;
	}

	// One saved game in the load list: its name, the radio button that selects it, and its picture
	public static GameObject SavedGameItemPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("SavedGameItem");
		UIListItemContainer item = prefab.AddComponent<UIListItemContainer>();
		item.spriteText = Label(prefab, "Name", "");
		Control<UIRadioBtn>(prefab, "SelectSavedGame", null, "");
		Control<UIButton>(prefab, "Picture", null, "");
		return prefab;
	}

	// Takes the saved game's picture
	public static GameObject SaveCameraPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("SaveCamera");
		Camera camera = prefab.AddComponent<Camera>();
		camera.orthographicSize = 10.0f;
		camera.enabled = false;
		return prefab;
	}

	public static GameObject AchievementPanelPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("AchievementPanel");
		Panel(prefab);
		AchievementPanel achievementPanel = prefab.AddComponent<AchievementPanel>();
		achievementPanel.m_AchievementText = Label(prefab, "AchievementText", "");
		return prefab;
	}

	// The store's popups (SamsungIAPListener), with their own camera
	public static GameObject IAPManagerPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("IAPManager");
		SamsungIAPListener listener = prefab.AddComponent<SamsungIAPListener>();
		listener.m_InputBlocker = Child(prefab, "InputBlocker");
		listener.m_StatusBox = Child(prefab, "StatusBox");
		listener.m_StatusText = Label(listener.m_StatusBox, "StatusText", "");
		listener.m_PopupBox = Child(prefab, "PopupBox");
		listener.m_PopUpText = Label(listener.m_PopupBox, "PopUpText", "");
		listener.m_YesButtonText = Button(listener.m_PopupBox, "YesButtonPressed", listener, "").spriteText;
		listener.m_NoButtonText = Button(listener.m_PopupBox, "NoButtonPressed", listener, "").spriteText;
		GameObject cameraObject = Child(prefab, "IAPCamera");
		listener.m_Camera = cameraObject.AddComponent<Camera>();
		listener.m_Camera.orthographicSize = 10.0f;
		listener.m_Camera.depth = 1.0f;
		listener.m_Camera.enabled = false;
		return prefab;
	}

	// EZ GUI's UIManager, found by its tag
	public static GameObject UIManagerPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("UIManager");
		prefab.tag = "UIManager";
		prefab.AddComponent<UIManager>();
		return prefab;
	}

	// What every game scene gets: the player controller with Larry and the in-game menus
	public static GameObject PlayerControllerPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("PlayerController");
		PlayerController playerController = prefab.AddComponent<PlayerController>();
		playerController.m_LarryPrefab = LarryPrefab();

		// The verb menu drops down from the top of the screen when the pointer moves onto its trigger
		GameObject verbs = Child(prefab, "VerbMenu");
		Panel(verbs);
		VerbMenu verbMenu = verbs.AddComponent<VerbMenu>();
		verbMenu.m_DoIcon = Art("DoIcon");
		verbMenu.m_LookIcon = Art("LookIcon");
		verbMenu.m_SayIcon = Art("SayIcon");
		verbMenu.m_TasteSmellIcon = Art("TasteSmellIcon");
		verbMenu.m_WalkIcon = Art("WalkIcon");
		verbMenu.m_ZipperIcon = Art("ZipperIcon");
		verbMenu.m_HelpIcon = Art("HelpIcon");
		verbMenu.m_PickUpIcon = Art("PickUpIcon");
		verbMenu.m_ExitIcon = Art("ExitIcon");
		verbMenu.m_WalkButton = MenuButton(verbs, "SelectWalk", verbMenu, "Walk").gameObject;
		verbMenu.m_ExitButton = MenuButton(verbs, "SelectExit", verbMenu, "Exit").gameObject;
		MenuButton(verbs, "SelectLook", verbMenu, "Look");
		MenuButton(verbs, "SelectDo", verbMenu, "Do");
		MenuButton(verbs, "SelectSay", verbMenu, "Talk");
		MenuButton(verbs, "SelectTasteSmell", verbMenu, "Taste/Smell");
		MenuButton(verbs, "SelectZipper", verbMenu, "Zipper");
		UIButton quickSlot = MenuButton(verbs, "SelectInventoryQuickSlot", verbMenu, "Item");
		verbMenu.m_InventoryItemImage = MenuButton(quickSlot.gameObject, "InventoryItemImage", null, "");
		MenuButton(verbs, "SelectInventory", verbMenu, "Inventory");
		MenuButton(verbs, "SelectGameMenu", verbMenu, "Menu");
		verbMenu.m_SFXDrop = Sound(verbs, "SFXDrop");
		verbMenu.m_SFXRaise = Sound(verbs, "SFXRaise");
		verbMenu.m_TopTrigger = MenuButton(prefab, "TogglePanel", verbMenu, "");
		verbMenu.m_TopTrigger.transform.localPosition = new Vector3(0.0f, 9.5f, -45.0f);
		verbMenu.m_TopTrigger.GetComponent<BoxCollider>().size = new Vector3(26.0f, 1.0f, 0.1f);

		// The verbs that open where a press is held
		GameObject radial = Child(prefab, "RadialMenu");
		RadialMenu radialMenu = radial.AddComponent<RadialMenu>();
		radialMenu.m_Panel = Panel(radial);
		radialMenu.m_Panel.dismissOnChildClick = true;
		radialMenu.m_Buttons = Child(radial, "Buttons");
		radialMenu.m_WalkButton = MenuButton(radialMenu.m_Buttons, "SelectWalk", radialMenu, "Walk").gameObject;
		radialMenu.m_ExitButton = MenuButton(radialMenu.m_Buttons, "SelectExit", radialMenu, "Exit").gameObject;
		MenuButton(radialMenu.m_Buttons, "SelectLook", radialMenu, "Look");
		MenuButton(radialMenu.m_Buttons, "SelectDo", radialMenu, "Do");
		MenuButton(radialMenu.m_Buttons, "SelectSay", radialMenu, "Talk");
		MenuButton(radialMenu.m_Buttons, "SelectTasteSmell", radialMenu, "Taste/Smell");
		MenuButton(radialMenu.m_Buttons, "SelectZipper", radialMenu, "Zipper");
		UIButton radialSlot = MenuButton(radialMenu.m_Buttons, "SelectInventoryQuickSlot", radialMenu, "Item");
		radialMenu.m_InventoryItemImage = MenuButton(radialSlot.gameObject, "InventoryItemImage", null, "");
		radialMenu.m_BlockInput = Child(radial, "BlockInput");
		radialMenu.m_BlockInput.tag = "MenuObject";
		radialMenu.m_BlockInput.AddComponent<BoxCollider>().size = new Vector3(30.0f, 22.0f, 0.1f);
		radialMenu.m_AudioOpenRadial = Sound(radial, "AudioOpenRadial");

		GameObject textObject = Child(prefab, "TextDisplay");
		textObject.transform.localPosition = new Vector3(0.0f, 0.0f, -44.0f);
		TextDisplay textDisplay = textObject.AddComponent<TextDisplay>();
		textDisplay.m_Background = Sprite(textObject, "Background");
		textDisplay.m_Text = Label(textObject, "Text", "");

		GameObject inventory = Child(prefab, "InventoryMenu");
		Panel(inventory);
		InventoryMenu inventoryMenu = inventory.AddComponent<InventoryMenu>();
		inventoryMenu.m_List = Child(inventory, "InventoryList").AddComponent<UIScrollList>();
		inventoryMenu.m_ListRowPrefab = InventoryRowPrefab();
		inventoryMenu.m_ListButtonPrefab = InventoryButtonPrefab();
		inventoryMenu.m_Interactions = Child(inventory, "Interactions");
		for (eInventoryItem item = eInventoryItem.Wallet; item <= eInventoryItem.Password; item++)
		{
			InventoryInteraction(inventoryMenu.m_Interactions, item);
		}

		// The lines the game computes itself: the wallet's money, the bottle's ingredients, the spray's uses, the
		// bungee cords held against each other and an ingredient put in the bottle
		Special<VerbOverrideLook>(inventoryMenu.m_Interactions, eInventoryItem.Wallet);
		Special<VerbOverrideLook>(inventoryMenu.m_Interactions, eInventoryItem.EmptyBottle);
		VariableUpdate sprayUse = new VariableUpdate();
		sprayUse.varID = eGameVariable.BreathSprayUses;
		sprayUse.setVarStatus = eSetVariableStatus.AddToInteger;
		sprayUse.varInt = 1;
		Special<VerbOverrideDo>(inventoryMenu.m_Interactions, eInventoryItem.BreathSpray).m_UpdateAtStartList.Add(sprayUse);
		eInventoryItem[] cords = { eInventoryItem.BungeeA, eInventoryItem.BungeeB, eInventoryItem.BungeeLong,
			eInventoryItem.BungeeComboAB, eInventoryItem.BungeeComboALong, eInventoryItem.BungeeComboBLong };
		foreach (eInventoryItem cord in cords)
		{
			for (int held = 0; held < 3; held++)
			{
				Special<VerbOverrideInventoryItem>(inventoryMenu.m_Interactions, cord).m_InventoryItem = cords[held];
			}
		}
		foreach (eInventoryItem ingredient in new eInventoryItem[] { eInventoryItem.Civet, eInventoryItem.JasmineFlowers, eInventoryItem.Ambergris, eInventoryItem.Vodka })
		{
			Special<VerbOverrideInventoryItem>(inventoryMenu.m_Interactions, eInventoryItem.EmptyBottle).m_InventoryItem = ingredient;
		}
		inventoryMenu.m_MakePerfume = Child(inventory, "MakePerfume");
		inventoryMenu.m_AnyNPC = Child(inventory, "AnyNPC");
		inventoryMenu.m_AnyNPC.AddComponent<InteractiveObjects>();
		MenuButton(inventory, "SelectLook", inventoryMenu, "Look");
		MenuButton(inventory, "SelectDo", inventoryMenu, "Do");
		MenuButton(inventory, "SelectPickup", inventoryMenu, "Pick up");
		MenuButton(inventory, "SelectOK", inventoryMenu, "OK");

		GameObject game = Child(prefab, "GameMenu");
		Panel(game);
		GameMenu gameMenu = game.AddComponent<GameMenu>();
		MenuButton(game, "Save", gameMenu, "Save");
		MenuButton(game, "Load", gameMenu, "Load");
		MenuButton(game, "ConfirmRestart", gameMenu, "Restart");
		MenuButton(game, "Options", gameMenu, "Options");
		MenuButton(game, "ConfirmQuit", gameMenu, "Quit");
		MenuButton(game, "Resume", gameMenu, "Resume");

		GameObject points = Child(prefab, "InGamePointsPanel");
		InGamePointsPanel pointsPanel = points.AddComponent<InGamePointsPanel>();
		pointsPanel.m_pointsText = Label(points, "Points", "");
		pointsPanel.back = Sprite(points, "Back");
		pointsPanel.sound = Sound(points, "PointsSound");

		return prefab;
	}

	// Larry: walked by a NavMeshAgent, drawn by his animations, clicked through his "LarryScript" hotspot
	public static GameObject LarryPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("Larry");
		prefab.AddComponent<NavMeshAgent>().speed = 4.0f;
		LarryInteraction interaction = prefab.AddComponent<LarryInteraction>();

		GameObject script = Child(prefab, "LarryScript");
		script.tag = "Larry";
		BoxCollider scriptCollider = script.AddComponent<BoxCollider>();
		scriptCollider.center = new Vector3(0.0f, 2.5f, -0.5f);
		scriptCollider.size = new Vector3(1.5f, 5.0f, 0.2f);
		script.AddComponent<InteractiveObjects>();
		interaction.m_LarryScript = script;

		GameObject anims = Child(prefab, "LarryAnims");
		LarryBasicAnims basicAnims = anims.AddComponent<LarryBasicAnims>();
		basicAnims.m_IdleAPrefab = AnimationPrefab("LarryIdleA", 3.0f);
		basicAnims.m_IdleBPrefab = AnimationPrefab("LarryIdleB", 2.0f);
		basicAnims.m_IdleCPrefab = AnimationPrefab("LarryIdleC", 2.0f);
		basicAnims.m_IdleDPrefab = AnimationPrefab("LarryIdleD", 2.0f);
		basicAnims.m_WalkBackPrefab = AnimationPrefab("LarryWalkBack", 1.0f);
		basicAnims.m_WalkFrontPrefab = AnimationPrefab("LarryWalkFront", 1.0f);
		basicAnims.m_WalkSidePrefab = AnimationPrefab("LarryWalkSide", 1.0f);
		basicAnims.m_IdlePhonemesPrefab = AnimationPrefab("LarryIdlePhonemes", float.PositiveInfinity);
		basicAnims.m_IdleB_SFX = SoundData(anims, "IdleB_SFX");
		basicAnims.m_IdleC_SFX = SoundData(anims, "IdleC_SFX");
		basicAnims.m_IdleD_SFX = SoundData(anims, "IdleD_SFX");

		return prefab;
	}

	// One of Larry's animations: a SuperSprite over its frames
	public static GameObject AnimationPrefab(string name, float length)
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		SuperSprite superSprite = prefab.AddComponent<SuperSprite>();
		superSprite.animations = new SuperSpriteAnim[] { new SuperSpriteAnim() };
		superSprite.animations[0].name = name;
		superSprite.animations[0].length = length;
		GameObject frames = Child(prefab, "Frames");
		frames.AddComponent<MeshRenderer>();
		frames.AddComponent<PackedSprite>();
		return prefab;
	}

	// An item's object in the inventory menu's interactions; its name is the item's
	public static GameObject InventoryInteraction(GameObject interactions, eInventoryItem item)
	{
		GameObject go = Child(interactions, item.ToString());
		InventoryInteraction interaction = go.AddComponent<InventoryInteraction>();
		interaction.m_ItemID = item;
		interaction.m_ItemName = "";
		return go;
	}

	// An override of the item's interaction that runs its DoSpecial; one for an item held over it is for that item
	static T Special<T>(GameObject interactions, eInventoryItem item) where T : VerbOverrideBase
	{
		GameObject go = interactions.transform.Find(item.ToString()).gameObject;
		T verbOverride = Override<T>(go, Script(go.GetComponent<InventoryInteraction>(), "DoSpecial"));
		VerbOverrideInventoryItem withItem = verbOverride as VerbOverrideInventoryItem;
		if (withItem != null)
		{
			withItem.m_Generic = false;
		}
		return verbOverride;
	}

	// A verb override on the object, with its actions; a script's function run as one of them
	public static T Override<T>(GameObject go, params VerbOverrideBase.VerbAction[] actions) where T : VerbOverrideBase
	{
		T verbOverride = go.AddComponent<T>();
		verbOverride.m_VerbActionsList = new List<VerbOverrideBase.VerbAction>(actions);
		return verbOverride;
	}

	public static VerbOverrideBase.VerbAction Script(MonoBehaviour script, string functionName)
	{
		VerbOverrideBase.VerbAction action = new VerbOverrideBase.VerbAction();
		action.interactionType = VerbOverrideBase.eVerbAction.RunScript;
		action.mbScript = script;
		action.functionName = functionName;
		return action;
	}

	// A row of the inventory list, and an item's button in it
	public static GameObject InventoryRowPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("InventoryRow");
		prefab.AddComponent<UIListItemContainer>();
		return prefab;
	}

	public static GameObject InventoryButtonPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("InventoryItem");
		prefab.tag = "MenuObject";
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<BoxCollider>().size = new Vector3(2.0f, 2.0f, 0.1f);
		prefab.AddComponent<UIListButton>().width = 2.0f;
		return prefab;
	}

	// ---- the pieces scenes and prefabs are made of ----

	// The scene's camera: looks along +z at the menus (z -45) and the room (z 0); 20 units high. Beside it, as in
	// every scene, EZ GUI's UIManager (found by its tag)
	public static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0.0f, 0.0f, -50.0f);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 10.0f;
		GameObject ui = new GameObject("UIManager");
		ui.tag = "UIManager";
		ui.AddComponent<UIManager>();
		return camera;
	}

	// A child object, parented before its components are added (so a prefab's children stay part of it)
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	// A blank placeholder for a picture
	public static Texture2D Art(string name)
	{
		Texture2D texture = new Texture2D(64, 64);
		texture.name = name;
		return texture;
	}

	// A sound on its own object, with a blank clip
	public static AudioSource Sound(GameObject parent, string name)
	{
		AudioSource source = Child(parent, name).AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = AudioClip.Create(name, 0, 1, 44100, false, false);
		return source;
	}

	static NPCAnimation.SoundData SoundData(GameObject parent, string name)
	{
		NPCAnimation.SoundData soundData = new NPCAnimation.SoundData();
		soundData.m_SoundEffect = Sound(parent, name);
		return soundData;
	}

	// The scene's own music or ambiance, started by the AudioManager when the scene starts
	static AudioPlayer Music(string name, eAudioType type)
	{
		GameObject go = new GameObject(name);
		AudioSource source = go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.loop = true;
		AudioPlayer player = go.AddComponent<AudioPlayer>();
		player.m_AudioClip = AudioClip.Create(name, 0, 1, 44100, false, false);
		player.m_AudioType = type;
		player.m_PlayOnStart = true;
		return player;
	}

	// A music or sound player on its own object under the parent, with a blank clip
	public static AudioPlayer MusicPlayer(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<AudioSource>().playOnAwake = false;
		AudioPlayer player = go.AddComponent<AudioPlayer>();
		player.m_AudioClip = AudioClip.Create(name, 0, 1, 44100, false, false);
		return player;
	}

	static PackedSprite Packed(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<PackedSprite>();
	}

	public static SimpleSprite Sprite(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<MeshRenderer>();
		SimpleSprite sprite = go.AddComponent<SimpleSprite>();
		sprite.SetTexture(Art(name));
		return sprite;
	}

	// An EZ GUI text
	public static SpriteText Label(GameObject parent, string name, string text)
	{
		GameObject go = Child(parent, name);
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.material = new Material(Shader.Find("Diffuse"));
		renderer.material.name = "GillSansMT";	// the menus' font
		SpriteText spriteText = go.AddComponent<SpriteText>();
		spriteText.Text = text;
		return spriteText;
	}

	// An EZ GUI control named after the method it calls on the script, with its collider and its label
	public static T Control<T>(GameObject parent, string name, MonoBehaviour script, string text) where T : AutoSpriteControlBase
	{
		GameObject go = Child(parent, name);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(4.0f, 1.0f, 0.1f);
		T control = go.AddComponent<T>();
		control.spriteText = Label(go, "Label", text);
		control.Text = text;
		if (script != null)
		{
			control.scriptWithMethodToInvoke = script;
			control.methodToInvoke = name;
		}
		return control;
	}

	public static UIButton Button(GameObject parent, string name, MonoBehaviour script, string text)
	{
		return Control<UIButton>(parent, name, script, text);
	}

	// A button of the in-game menus: clicks on it are not clicks in the room
	static UIButton MenuButton(GameObject parent, string name, MonoBehaviour script, string text)
	{
		UIButton button = Button(parent, name, script, text);
		button.gameObject.tag = "MenuObject";
		return button;
	}

	public static UIStateToggleBtn Toggle(GameObject parent, string name, MonoBehaviour script, string text, params string[] states)
	{
		UIStateToggleBtn toggle = Control<UIStateToggleBtn>(parent, name, script, text);
		toggle.stateNames = states;
		return toggle;
	}

	// A panel that starts dismissed, as the game's panels do until brought in
	public static UIBistateInteractivePanel Panel(GameObject go)
	{
		UIBistateInteractivePanel panel = go.AddComponent<UIBistateInteractivePanel>();
		panel.initiallyShowing = false;
		return panel;
	}
}
