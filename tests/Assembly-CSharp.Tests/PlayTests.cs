using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Play in the rooms, each part played in a room built as its scene would hold it
public class PlayTests
{
	[Fact]
	public void LarryWalksToTheClickedPointAndScalesWithDepth()
	{
		TestGame.NewGame();
		TestGame.EnterRoom("Room110BarInterior", () =>
		{
			PlayRoom.Basics(new Vector3(-6.0f, -6.0f, 0.0f));

			// The front of the room is nearer the camera
			GameObject front = new GameObject("FrontFloor");
			BoxCollider frontCollider = front.AddComponent<BoxCollider>();
			frontCollider.center = new Vector3(0.0f, -9.0f, -1.25f);
			frontCollider.size = new Vector3(26.0f, 2.0f, 2.5f);

			// A spawn point for another way in is not used
			LarrySpawnPoint other = new GameObject("FromAlley").AddComponent<LarrySpawnPoint>();
			other.transform.position = new Vector3(6.0f, -6.0f, 0.0f);
			other.m_LastSceneName = "Room170MuggersAlley";
		});
		GameObject larry = PlayerController.GetInstance().GetLarryObject();
		PlayRoom.AssertNear(new Vector3(-6.0f, -6.0f, 0.0f), larry.transform.position);

		// Walk to a point nearer the camera: he walks there facing right, grows with the depth and idles
		PlayerController.GetInstance().SetVerbState(eVerbState.Walk, true);
		PlayRoom.ClickAt(new Vector3(4.0f, -9.0f, 0.0f));
		EngineHost.Frames(5);
		Assert.False(PlayerController.GetInstance().IsIdling());
		Assert.True(PlayRoom.LarryShows("LarryWalkSide"));
		EngineHost.RunSeconds(3.0f);

		Assert.True(PlayerController.GetInstance().IsIdling());
		PlayRoom.AssertNear(new Vector3(4.0f, -9.0f, -2.5f), larry.transform.position);
		Transform anims = PlayerController.GetInstance().GetLarryBasicAnims().transform;
		Assert.Equal(0.95f, anims.localScale.x, 3);
		Assert.Equal(0.95f, anims.localScale.y, 3);
		Assert.True(PlayRoom.LarryShows("LarryIdle"));

		// Walking back left turns him round
		PlayRoom.ClickAt(new Vector3(0.0f, -9.0f, 0.0f));
		EngineHost.RunSeconds(2.0f);
		Assert.True(anims.localScale.x < 0.0f);
	}

	[Fact]
	public void VerbsArePickedFromTheVerbMenuAndTheRadialMenu()
	{
		TestGame.NewGame();
		Vector3 sign = new Vector3(6.0f, 2.0f, 0.0f);
		TestGame.EnterRoom("Room110BarInterior", () =>
		{
			PlayRoom.Basics(new Vector3(-6.0f, -6.0f, 0.0f));
			GameObject go = PlayRoom.Hotspot("Sign", sign).gameObject;
			Scenes.Override<VerbOverrideSay>(go, PlayRoom.Text("Hello, sign."));
			Scenes.Override<VerbOverrideDo>(go, PlayRoom.Text("You push the sign."));
		});

		// The pointer onto the top of the screen drops the verb menu, which pauses the game
		Assert.True(Program.Click("TogglePanel"));
		Assert.Equal(0.0f, Time.timeScale);
		Assert.True(Program.Click("SelectSay"));
		Assert.True(Program.Click("TogglePanel"));
		Assert.Equal(1.0f, Time.timeScale);
		Assert.Equal(eVerbState.Say, PlayerController.GetInstance().GetVerbState());

		PlayRoom.ClickAt(sign);
		Assert.Equal("Hello, sign.", PlayRoom.ShownText());
		PlayRoom.ClickAt(sign);
		EngineHost.Frames(5);

		// A press held on the sign opens the radial menu there; the verb clicked on it (which closes it, as EZ GUI's
		// panel does on a click inside) is used on the sign once
		PlayRoom.HoldAt(sign);
		Assert.True(RadialMenu.GetInstance().IsActive());
		Assert.True(Program.Click("SelectDo"));
		EngineHost.Frames(2);

		Assert.False(RadialMenu.GetInstance().IsActive());
		Assert.Equal("You push the sign.", PlayRoom.ShownText());
		Assert.Equal(eVerbState.Say, PlayerController.GetInstance().GetVerbState());
		PlayRoom.ClickAt(sign);

		// Its item slot with no item held opens the inventory; after its OK a Walk click moves Larry
		Vector3 floor = new Vector3(4.0f, -6.0f, 0.0f);
		PlayRoom.HoldAt(floor);
		Assert.True(Program.Click("SelectInventoryQuickSlot"));
		Assert.True(Program.Click("SelectOK"));
		PlayRoom.ClickVerb("SelectWalk", floor);
		EngineHost.RunSeconds(4.0f);
		PlayRoom.AssertNear(floor, PlayerController.GetInstance().GetLarryObject().transform.position);
	}

	[Fact]
	public void AVerbOnAHotspotRunsItsValidOverride()
	{
		TestGame.NewGame();

		// Larry's own lines are on his prefab's "LarryScript"
		GameObject larryPrefab = GameManager.GetInstance().m_PlayerControllerPrefab.GetComponent<PlayerController>().m_LarryPrefab;
		Scenes.Override<VerbOverrideLook>(larryPrefab.transform.Find("LarryScript").gameObject, PlayRoom.Text("Looking good, Larry.", eTextSpeaker.Larry));

		Vector3 door = new Vector3(8.0f, 2.0f, 0.0f);
		Vector3 exit = new Vector3(-11.0f, -4.0f, 0.0f);
		SuperSprite sniff = null;
		TestGame.EnterRoom("Room110BarInterior", () =>
		{
			PlayRoom.Basics(new Vector3(-6.0f, -6.0f, 0.0f));

			// The back door: Larry goes up to it; it opens once he has been in the toilet, else it is locked
			InteractiveObjects backDoor = PlayRoom.Hotspot("BackDoor", door);
			backDoor.m_GoToDo = true;
			backDoor.m_DestinationObject = new GameObject("BackDoorSpot");
			backDoor.m_DestinationObject.transform.position = new Vector3(8.0f, -6.0f, -1.0f);
			VerbOverrideDo open = Scenes.Override<VerbOverrideDo>(backDoor.gameObject, PlayRoom.Text("The door opens."), PlayRoom.Load("Room170MuggersAlley"));
			open.m_CheckVarStatusList.Add(PlayRoom.Check(eGameVariable.BeenInToilet, eCheckVariableStatus.BoolIsTrue));
			VerbOverrideDo locked = Scenes.Override<VerbOverrideDo>(backDoor.gameObject, PlayRoom.Text("It's locked."),
				PlayRoom.Item(eInventoryItem.Coaster, eInventoryItemState.InInventory));
			locked.m_UpdateAtEndList.Add(PlayRoom.Set(eGameVariable.BackstageDoorDoCount, eSetVariableStatus.AddToInteger, 1));

			// Smelling it: an NPC animation step with no NPC given, then Larry's sniff
			VerbOverrideBase.VerbAction noNpc = new VerbOverrideBase.VerbAction();
			noNpc.interactionType = VerbOverrideBase.eVerbAction.AnimationForNPC;
			VerbOverrideBase.VerbAction sniffing = new VerbOverrideBase.VerbAction();
			sniffing.interactionType = VerbOverrideBase.eVerbAction.AnimationFromPrefab;
			sniffing.animation = sniff = PlayRoom.Animation(backDoor.gameObject, "LarrySniff", 1.0f);
			Scenes.Override<VerbOverrideTasteSmell>(backDoor.gameObject, noNpc, sniffing);

			PlayRoom.Hotspot("FrontDoor", exit).m_LoadSceneName = "Room100BarExterior";
		});

		// The valid override runs once Larry stands at the door: its text, then its item, then its update
		PlayRoom.ClickVerb("SelectDo", door);
		Assert.Null(PlayRoom.ShownText());
		EngineHost.RunSeconds(4.0f);
		PlayRoom.AssertNear(new Vector3(8.0f, -6.0f, -1.0f), PlayerController.GetInstance().GetLarryObject().transform.position);
		Assert.Equal("It's locked.", PlayRoom.ShownText());
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.Coaster, eInventoryItemState.InScene));
		PlayRoom.ClickAt(door);
		EngineHost.Frames(5);
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.Coaster, eInventoryItemState.InInventory));
		Assert.Equal(1, GameVariables.GetInstance().GetInt(eGameVariable.BackstageDoorDoCount));

		// The sniff plays and is put away at the end, past the step with no NPC
		PlayRoom.ClickVerb("SelectTasteSmell", door);
		EngineHost.RunSeconds(2.0f);
		Assert.True(sniff.IsHidden());

		// Clicking Larry runs his script
		PlayRoom.ClickVerb("SelectLook", PlayerController.GetInstance().GetLarryObject().transform.position + new Vector3(0.0f, 2.0f, 0.0f));
		Assert.Equal("\"Looking good, Larry.\"", PlayRoom.ShownText());
		PlayRoom.ClickAt(door);
		EngineHost.Frames(5);

		// Walking onto the front door leaves by it
		PlayRoom.ClickVerb("SelectWalk", exit);
		EngineHost.RunSeconds(8.0f);
		Assert.Equal("Room100BarExterior", Application.loadedLevelName);
	}

	[Fact]
	public void LinesShowOverTheirSpeakersWhileTheyTalk()
	{
		TestGame.NewGame();
		Vector3 babe = new Vector3(6.0f, 2.0f, 0.0f);
		SuperSprite mouth = null;
		TestGame.EnterRoom("Room110BarInterior", () =>
		{
			PlayRoom.Basics(new Vector3(-6.0f, -6.0f, 0.0f));
			InteractiveObjects barBabe = PlayRoom.Hotspot("BarBabe", babe);
			barBabe.m_SpeakerObject = Scenes.Child(barBabe.gameObject, "BabeSpeaker");
			barBabe.m_SpeakerObject.transform.localPosition = new Vector3(0.0f, 2.0f, 0.0f);
			mouth = PlayRoom.Animation(barBabe.m_SpeakerObject, "BabeMouth", float.PositiveInfinity);
			barBabe.m_SpeakerObject.AddComponent<SpeakerObject>().m_SuperSprite = mouth;
			Scenes.Override<VerbOverrideSay>(barBabe.gameObject, PlayRoom.Text("<stringid:36,69>", eTextSpeaker.ThisNPC),
				PlayRoom.Text("<stringid:27,53>", eTextSpeaker.Larry));
		});

		// Her line, localized, over her head while her mouth moves
		PlayRoom.ClickVerb("SelectSay", babe);
		TextDisplay textDisplay = TextDisplay.GetInstance();
		Assert.Equal("\"Good luck, lover boy!\"", PlayRoom.ShownText());
		Assert.Equal(6.0f, textDisplay.m_Text.transform.localPosition.x, 1);
		Assert.True(textDisplay.m_Text.transform.localPosition.y > 4.0f);
		Assert.True(mouth.IsAnimating());

		// A click goes on to Larry's answer, at the bottom of the screen while he talks
		PlayRoom.ClickAt(babe);
		EngineHost.Frame();
		Assert.Equal("\"Never mind. Goodbye.\"", PlayRoom.ShownText());
		Assert.Equal(Color.yellow, textDisplay.m_Text.Color);
		Assert.True(textDisplay.m_Text.transform.localPosition.y < -8.0f);
		Assert.True(mouth.IsHidden());
		Assert.True(PlayRoom.LarryShows("LarryIdlePhonemes"));

		PlayRoom.ClickAt(babe);
		EngineHost.Frame();
		Assert.Null(PlayRoom.ShownText());
		Assert.True(PlayRoom.LarryShows("LarryIdleA"));
	}

	[Fact]
	public void InventoryItemIsPickedUpLookedAtAndUsed()
	{
		TestGame.NewGame();
		Scenes.Override<VerbOverrideLook>(PlayRoom.InventoryInteraction(eInventoryItem.Rose), PlayRoom.Text("A long-stemmed red rose."));
		Vector3 rose = new Vector3(6.0f, 2.0f, 0.0f);
		Vector3 vase = new Vector3(-6.0f, 2.0f, 0.0f);
		InteractiveObjects roseBush = null;
		TestGame.EnterRoom("Room110BarInterior", () =>
		{
			PlayRoom.Basics(new Vector3(0.0f, -6.0f, 0.0f));
			roseBush = PlayRoom.Hotspot("RoseBush", rose);
			roseBush.gameObject.AddComponent<SceneInventoryItem>().m_ItemID = eInventoryItem.Rose;
			Scenes.Override<VerbOverrideDo>(roseBush.gameObject, PlayRoom.Text("You pick a rose."), PlayRoom.Item(eInventoryItem.Rose, eInventoryItemState.InInventory));

			VerbOverrideInventoryItem roseInVase = Scenes.Override<VerbOverrideInventoryItem>(PlayRoom.Hotspot("Vase", vase).gameObject,
				PlayRoom.Text("The rose looks lovely in the vase."), PlayRoom.Item(eInventoryItem.Rose, eInventoryItemState.Nowhere));
			roseInVase.m_Generic = false;
			roseInVase.m_InventoryItem = eInventoryItem.Rose;
		});

		// Picked up: the rose leaves the room for the inventory, with its points
		PlayRoom.ClickVerb("SelectDo", rose);
		Assert.Equal("You pick a rose.", PlayRoom.ShownText());
		PlayRoom.ClickAt(rose);
		EngineHost.Frames(5);
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.Rose, eInventoryItemState.InInventory));
		Assert.False(roseBush.gameObject.activeSelf);
		Assert.Equal(100, InGamePointsManager.instance.checkEarnedPoints());

		// Looked at in the inventory, then picked up to use
		Program.Click("TogglePanel");
		Assert.True(Program.Click("SelectInventory"));
		Program.Click("TogglePanel");
		Assert.True(Program.Click("SelectLook"));
		Assert.True(Program.Click("Rose"));
		Assert.Equal("A long-stemmed red rose.", PlayRoom.ShownText());
		Assert.True(Program.Click("SelectPickup"));
		Assert.True(Program.Click("Rose"));
		Assert.True(Program.Click("SelectOK"));
		Assert.Equal(eVerbState.InventoryItem, PlayerController.GetInstance().GetVerbState());
		Assert.True(VerbMenu.GetInstance().m_InventoryItemImage.gameObject.activeSelf);

		// Back in the room a click takes the look's text away; the next uses the rose on the vase: it is gone from
		// the inventory, and the verb goes back to Look
		PlayRoom.ClickAt(vase);
		EngineHost.Frames(5);
		Assert.Null(PlayRoom.ShownText());
		PlayRoom.ClickAt(vase);
		Assert.Equal("The rose looks lovely in the vase.", PlayRoom.ShownText());
		PlayRoom.ClickAt(vase);
		EngineHost.Frames(2);
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.Rose, eInventoryItemState.Nowhere));
		Assert.Equal(eVerbState.Look, PlayerController.GetInstance().GetVerbState());
	}

	[Fact]
	public void CloseUpDialogueOffersItsOptionsByAttempt()
	{
		TestGame.NewGame();
		Vector3 faith = new Vector3(0.0f, 2.0f, 0.0f);
		TestGame.EnterRoom("Room335FaithCloseUp", () =>
		{
			Scenes.MainCamera();
			GameObject closeUp = new GameObject("FaithCloseUp");
			closeUp.AddComponent<CloseUpScene>().m_ExitToScene = "Room100BarExterior";
			FaithCloseUpDialogue dialogue = closeUp.AddComponent<FaithCloseUpDialogue>();
			dialogue.m_DialoguePanelPrefab = PlayRoom.DialoguePanelPrefab();

			// Her answers to the first option, by attempt; each brings the options back
			dialogue.m_MainDialogue = new GameObject("MainDialogue");
			VerbOverrideBase rejected = Scenes.Override<VerbOverrideBase>(dialogue.m_MainDialogue,
				PlayRoom.Text("Faith: Nice to meet you. Next!"), Scenes.Script(dialogue, "MainDialogue"));
			rejected.m_CheckVarStatusList.Add(PlayRoom.Check(eGameVariable.RandomNumber, eCheckVariableStatus.IntEquals, 0));
			rejected.m_CheckVarStatusList.Add(PlayRoom.Check(eGameVariable.FaithMainAttemptNum, eCheckVariableStatus.IntEquals, 2));
			VerbOverrideBase goodbye = Scenes.Override<VerbOverrideBase>(dialogue.m_MainDialogue, PlayRoom.Text("Faith: Bye."));
			goodbye.m_CheckVarStatusList.Add(PlayRoom.Check(eGameVariable.RandomNumber, eCheckVariableStatus.IntEquals, 5));

			Scenes.Override<VerbOverrideSay>(PlayRoom.Hotspot("Faith", faith).gameObject, Scenes.Script(dialogue, "MainDialogue"));
		});

		// Talking to her brings up the options of her main dialogue, two on the first attempt
		PlayRoom.ClickVerb("SelectSay", faith);
		EngineHost.Frames(2);
		Assert.Equal("Hi there! I'm Larry. Larry Laffer.", LocalizationManager.LocalizeString(Program.FindShownControl("SelectTopLeft").Text));
		Assert.Null(Program.FindShownControl("SelectTopRight"));
		Assert.NotNull(Program.FindShownControl("SelectBottomRight"));

		// The first option gets Larry rejected: her answer, then the options of the second attempt
		Assert.True(Program.Click("SelectTopLeft"));
		EngineHost.Frame();
		Assert.Equal(2, GameVariables.GetInstance().GetInt(eGameVariable.FaithMainAttemptNum));
		Assert.Equal("Faith: Nice to meet you. Next!", PlayRoom.ShownText());
		PlayRoom.ClickAt(faith);
		EngineHost.Frames(2);
		Assert.NotNull(Program.FindShownControl("SelectTopRight"));
		Assert.True(Program.Click("SelectBottomRight"));
		EngineHost.Frame();
		Assert.Equal("Faith: Bye.", PlayRoom.ShownText());
		PlayRoom.ClickAt(faith);
		EngineHost.Frames(5);

		// Walk leaves the close-up
		PlayRoom.ClickVerb("SelectExit", faith);
		Program.Settle();
		Assert.Equal("Room100BarExterior", Application.loadedLevelName);
		Assert.Equal(-1, GameVariables.GetInstance().GetInt(eGameVariable.RandomNumber));
	}

	[Fact]
	public void LeftyServesADrinkAndSellsAHint()
	{
		TestGame.NewGame();

		// Larry has taken a cab already, so Lefty's first hint (the cab) is of no use any more
		GameVariables.GetInstance().UpdateInt(eGameVariable.TaxiUseCount, 1);
		Vector3 lefty = new Vector3(4.0f, 2.0f, 0.0f);
		TestGame.EnterRoom("Room110BarInterior", () =>
		{
			PlayRoom.Basics(new Vector3(-6.0f, -6.0f, 0.0f));
			InteractiveObjects bartender = PlayRoom.Hotspot("Lefty", lefty);
			NPCLefty npcLefty = bartender.gameObject.AddComponent<NPCLefty>();
			npcLefty.m_LeftyPanelPrefab = PlayRoom.LeftyPanelPrefab();
			npcLefty.m_SelectDrinkDialogue = new GameObject("SelectDrinkDialogue");
			Scenes.Override<VerbOverrideBase>(npcLefty.m_SelectDrinkDialogue, PlayRoom.Text("Lefty: One champagne, coming up."))
				.m_CheckVarStatusList.Add(PlayRoom.Check(eGameVariable.DrinkChoiceName, eCheckVariableStatus.StringEquals, 0, "Champagne"));
			npcLefty.m_NewHintIntroDialogue = new GameObject("NewHintIntroDialogue");
			Scenes.Override<VerbOverrideBase>(npcLefty.m_NewHintIntroDialogue, PlayRoom.Text("Lefty: A ring like that would make any girl smile."))
				.m_CheckVarStatusList.Add(PlayRoom.Check(eGameVariable.RandomNumber, eCheckVariableStatus.IntEquals, (int)eMapMenu.BLING));

			// Talking orders a drink; a tip buys a hint
			Scenes.Override<VerbOverrideSay>(bartender.gameObject, Scenes.Script(npcLefty, "ShowDrinks"));
			Scenes.Override<VerbOverrideDo>(bartender.gameObject, Scenes.Script(npcLefty, "AskForHint"));
		});

		PlayRoom.ClickVerb("SelectSay", lefty);
		EngineHost.Frame();
		Assert.Equal(0.0f, Time.timeScale);
		Assert.True(Program.Click("Champagne"));
		EngineHost.Frame();
		Assert.Equal("Champagne", GameVariables.GetInstance().GetString(eGameVariable.DrinkChoiceName));
		Assert.Null(Program.FindShownControl("Champagne"));
		Assert.Equal("Lefty: One champagne, coming up.", PlayRoom.ShownText());
		PlayRoom.ClickAt(lefty);
		EngineHost.Frames(5);

		PlayRoom.ClickVerb("SelectDo", lefty);
		EngineHost.Frame();
		Assert.Equal("Lefty: A ring like that would make any girl smile.", PlayRoom.ShownText());
		Assert.True(LeftyHints.GetInstance().GetHintsArray()[(int)eMapMenu.BLING].purchased);
		Assert.False(LeftyHints.GetInstance().GetHintsArray()[(int)eMapMenu.TAXI].purchased);
	}

	[Fact]
	public void PayphoneTakesTheMadLibsWordsAndCallsBack()
	{
		TestGame.NewGame();
		PayphoneMenu payphone = null;
		System.Action buildPayphone = () => payphone = PlayRoom.PayphoneScene();
		TestGame.EnterRoom("Room505Payphone", buildPayphone);

		// The lovers' line: 555-123-4567, then a word for each of the nine blanks
		foreach (char digit in "5551234567")
		{
			Assert.True(Program.Click("Button" + digit));
		}
		Assert.Equal("555-123-4567", payphone.m_DialedNumber.Text);
		string[] words = { "belly", "Disco Inferno", "leisure suit", "Bambi", "toes", "feather boa", "rubber chicken", "the buffet", "polka" };
		foreach (string word in words)
		{
			EngineHost.Frames(2);
			Assert.True(payphone.m_MadLibsInputBox.activeSelf);
			payphone.m_MadLibsInputText.Text = word;
			Assert.True(Program.Click("MadLibsOKButton"));
		}
		EngineHost.Frame();
		Assert.Equal("We'll call you.", PlayRoom.ShownText());
		Assert.Equal("Bambi", MadLibs.GetInstance().GetString(eMadLibs.LoverName));
		PlayRoom.ClickAt(Vector3.zero);

		// Back at the QuikMart another time, the phone rings; the call tells what the words made
		GameManager.GetInstance().LoadScene("Room100BarExterior");
		Program.Settle();
		TestGame.EnterRoom("Room500QuikMartExterior", () => Scenes.MainCamera());
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.PayphoneRinging));
		TestGame.EnterRoom("Room505Payphone", buildPayphone);
		Assert.False(GameVariables.GetInstance().GetBool(eGameVariable.PayphoneRinging));
		Assert.Equal("\"Hello?\"", PlayRoom.ShownText());
		PlayRoom.ClickAt(Vector3.zero);
		EngineHost.Frame();
		Assert.Equal("\"Congratulations! Bambi wants to meet you at the buffet. Wear your best leisure suit.\"", PlayRoom.ShownText());
	}

	[Fact]
	public void JukeboxSongTakesOverFromTheBarMusic()
	{
		TestGame.NewGame();
		BarInteriorJukebox jukebox = null;
		TestGame.EnterRoom("Room110BarInterior", () => jukebox = PlayRoom.JukeboxScene());
		AudioSource barMusic = GameObject.Find("BarMusic").GetComponent<AudioSource>();
		Assert.True(barMusic.isPlaying);

		PlayRoom.ClickVerb("SelectDo", PlayRoom.Jukebox);
		EngineHost.Frame();
		Assert.True(Program.Click("Song3"));
		EngineHost.RunSeconds(1.0f);

		// The bar's music gives way to the song at once (the jukebox's songs stay up, the game paused, for another pick)
		Assert.False(barMusic.isPlaying);
		Assert.True(jukebox.m_Songs[2].GetAudioSource().isPlaying);
		Assert.False(jukebox.m_Songs[0].GetAudioSource().isPlaying);
		Assert.False(GameManager.GetInstance().IsBlockInputActive());
	}

	[Fact]
	public void ElevatorTakesLarryToTheChosenFloor()
	{
		TestGame.NewGame();
		EngineHost.RegisterScene("Room3503rdFloor", () =>
		{
			PlayRoom.Basics(new Vector3(6.0f, -6.0f, 0.0f), "Room330ElevatorLobby");
			PlayRoom.Elevator();
		});
		TestGame.EnterRoom("Room330ElevatorLobby", () =>
		{
			PlayRoom.Basics(new Vector3(6.0f, -6.0f, 0.0f));
			PlayRoom.Elevator();
		});

		// The lobby is the first floor
		PlayRoom.ClickVerb("SelectDo", PlayRoom.ElevatorButtons);
		EngineHost.Frame();
		Assert.True(Program.Click("Floor1"));
		Assert.Equal("You are on that floor already.", PlayRoom.ShownText());
		PlayRoom.ClickAt(Vector3.zero);
		EngineHost.Frames(5);

		// The fifth floor: the panel goes, Larry rides up out of sight, and the floor is loaded with its own rooms
		Assert.True(Program.Click("Floor5"));
		Assert.Null(Program.FindShownControl("Floor5"));
		Assert.Equal(5, GameVariables.GetInstance().GetInt(eGameVariable.TargetHotelFloor));
		EngineHost.RunSeconds(1.5f);
		Assert.True(PlayerController.GetInstance().GetLarryBasicAnims().IsLarryHidden());
		Program.Settle();
		Assert.Equal("Room3503rdFloor", Application.loadedLevelName);
		Assert.Equal(5, GameVariables.GetInstance().GetInt(eGameVariable.CurrentHotelFloor));
		Assert.NotNull(GameObject.Find("Floor5Rooms(Clone)"));
		Assert.Null(GameObject.Find("Floor3Rooms(Clone)"));
	}

	[Fact]
	public void TaxiPicksLarryUpAndTakesHimToTheCabMap()
	{
		TestGame.NewGame();
		EngineHost.RegisterScene("Room200Taxi", () => PlayRoom.TaxiScene());
		EngineHost.RegisterScene("Room205CabMap", () => PlayRoom.CabMapScene());
		TestGame.EnterRoom("Room300CasinoExterior", () =>
		{
			PlayRoom.Basics(new Vector3(-6.0f, -6.0f, 0.0f));
			PlayRoom.TaxiStand();
		});

		// Larry whistles: the cab comes to the curb, he walks up and gets in
		PlayRoom.ClickVerb("SelectDo", PlayRoom.TaxiSign);
		EngineHost.RunSeconds(1.0f);
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.CalledTaxi));
		EngineHost.RunSeconds(3.0f);
		Assert.Equal(1, GameVariables.GetInstance().GetInt(eGameVariable.TaxiUseCount));
		Program.Settle();

		// In the cab: the cabbie asks where to, then the map
		Assert.Equal("Room200Taxi", Application.loadedLevelName);
		Assert.Equal("Room300CasinoExterior", GameVariables.GetInstance().GetString(eGameVariable.TaxiFromSceneName));
		Assert.Equal("Cabbie: Where to, Mac?", PlayRoom.ShownText());
		PlayRoom.ClickAt(Vector3.zero);
		Program.Settle();
		Assert.Equal("Room205CabMap", Application.loadedLevelName);
		Assert.NotNull(Program.FindShownControl("GoToBar"));
	}
}

// The pieces the play tests' rooms are made of, as the rooms' scenes hold them, and the player's clicks in them
static class PlayRoom
{
	// A new game starts in this room, so the rooms' spawn points are for Larry coming from it
	public const string FirstRoom = "Room100BarExterior";

	// The camera, a floor whose front is at z 0, Larry's spawn point for the way in and his scaling by depth
	// (0.9 at z 0 to 1.0 at z -5)
	public static void Basics(Vector3 spawn, string fromScene = FirstRoom)
	{
		Scenes.MainCamera();

		GameObject floor = new GameObject("Floor");
		BoxCollider floorCollider = floor.AddComponent<BoxCollider>();
		floorCollider.center = new Vector3(0.0f, -6.0f, 0.5f);
		floorCollider.size = new Vector3(26.0f, 8.0f, 1.0f);

		LarrySpawnPoint spawnPoint = new GameObject("LarrySpawnPoint").AddComponent<LarrySpawnPoint>();
		spawnPoint.transform.position = spawn;
		spawnPoint.m_LastSceneName = fromScene;

		LarryScalingManager scaling = new GameObject("LarryScalingManager").AddComponent<LarryScalingManager>();
		scaling.m_MinScaleZCap = 0.0f;
		scaling.m_MaxScaleZCap = -5.0f;
		scaling.m_MinScale = 0.9f;
		scaling.m_MaxScale = 1.0f;
	}

	// A hotspot: a collider in front of the floor and its InteractiveObjects
	public static InteractiveObjects Hotspot(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = new Vector3(2.0f, 2.0f, 0.2f);
		InteractiveObjects interactive = go.AddComponent<InteractiveObjects>();
		interactive.m_LoadSceneName = "";
		interactive.m_HotspotName = name;
		return interactive;
	}

	// An animation of the scene that plays for so long
	public static SuperSprite Animation(GameObject parent, string name, float length)
	{
		SuperSprite animation = Scenes.Child(parent, name).AddComponent<SuperSprite>();
		animation.animations = new SuperSpriteAnim[] { new SuperSpriteAnim() };
		animation.animations[0].length = length;
		return animation;
	}

	// A verb override's actions (Scenes.Override and Scenes.Script build the override and a script run), variable checks and updates
	public static VerbOverrideBase.VerbAction Text(string text, eTextSpeaker speaker = eTextSpeaker.Narrator)
	{
		VerbOverrideBase.VerbAction action = new VerbOverrideBase.VerbAction();
		action.interactionType = VerbOverrideBase.eVerbAction.ShowText;
		action.showText = text;
		action.textSpeaker = speaker;
		return action;
	}

	public static VerbOverrideBase.VerbAction Item(eInventoryItem item, eInventoryItemState state)
	{
		VerbOverrideBase.VerbAction action = new VerbOverrideBase.VerbAction();
		action.interactionType = VerbOverrideBase.eVerbAction.SetInventoryItem;
		action.itemID = item;
		action.itemState = state;
		return action;
	}

	public static VerbOverrideBase.VerbAction Load(string scene)
	{
		VerbOverrideBase.VerbAction action = new VerbOverrideBase.VerbAction();
		action.interactionType = VerbOverrideBase.eVerbAction.LoadScene;
		action.loadScene = scene;
		return action;
	}

	public static VariableCheck Check(eGameVariable variable, eCheckVariableStatus status, int intValue = 0, string stringValue = "")
	{
		VariableCheck check = new VariableCheck();
		check.varID = variable;
		check.checkVarStatus = status;
		check.varInt = intValue;
		check.varString = stringValue;
		return check;
	}

	public static VariableUpdate Set(eGameVariable variable, eSetVariableStatus status, int intValue = 0, string stringValue = "", float floatValue = 0.0f)
	{
		VariableUpdate update = new VariableUpdate();
		update.varID = variable;
		update.setVarStatus = status;
		update.varInt = intValue;
		update.varString = stringValue;
		update.varFloat = floatValue;
		return update;
	}

	public static InventoryItemCheck ItemCheck(eInventoryItem item, eInventoryItemState state, bool checkIfFalse)
	{
		InventoryItemCheck check = new InventoryItemCheck();
		check.itemID = item;
		check.itemState = state;
		check.checkIfFalse = checkIfFalse;
		return check;
	}

	// In the open inventory: one item picked up and used on another
	public static void UseItemOn(string held, string target)
	{
		Assert.True(Program.Click("SelectPickup"));
		Assert.True(Program.Click(held));
		Assert.True(Program.Click(target));
		EngineHost.Frame();
	}

	// A click of the mouse on a point of the room
	public static void ClickAt(Vector3 world)
	{
		Program.MouseClick(Camera.main.WorldToScreenPoint(world));
	}

	// A press held on a point of the room, as opens the radial menu there
	public static void HoldAt(Vector3 world)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		EngineHost.SetMouse(screen, true);
		EngineHost.RunSeconds(0.5f);
		EngineHost.SetMouse(screen, false);
		EngineHost.Frame();
	}

	// An item's object in the inventory menu's interactions (in the player controller prefab, before a room loads),
	// in place of the start's
	public static GameObject InventoryInteraction(eInventoryItem item)
	{
		return Scenes.InventoryInteraction(GameManager.GetInstance().m_PlayerControllerPrefab.GetComponentInChildren<InventoryMenu>().m_Interactions, item);
	}

	// A close-up's dialogue panel: six option buttons
	public static GameObject DialoguePanelPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("DialoguePanel");
		DialogueMenu menu = prefab.AddComponent<DialogueMenu>();
		menu.m_Panel = Scenes.Panel(prefab);
		menu.m_TopLeftButton = Scenes.Button(prefab, "SelectTopLeft", menu, "");
		menu.m_TopRightButton = Scenes.Button(prefab, "SelectTopRight", menu, "");
		menu.m_MidLeftButton = Scenes.Button(prefab, "SelectMidLeft", menu, "");
		menu.m_MidRightButton = Scenes.Button(prefab, "SelectMidRight", menu, "");
		menu.m_BottomLeftButton = Scenes.Button(prefab, "SelectBottomLeft", menu, "");
		menu.m_BottomRightButton = Scenes.Button(prefab, "SelectBottomRight", menu, "");
		return prefab;
	}

	// Lefty's drinks menu
	public static GameObject LeftyPanelPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("LeftyPanel");
		Scenes.Panel(prefab);
		LeftyMenu menu = prefab.AddComponent<LeftyMenu>();
		menu.m_SFXTrigger = Scenes.Sound(prefab, "SFXTrigger");
		foreach (string drink in new string[] { "ARound", "Champagne", "Wine", "LightBeer", "Vodka", "Beer", "Whiskey", "Nothing" })
		{
			Scenes.Button(prefab, drink, menu, drink);
		}
		return prefab;
	}

	// The payphone close-up: its keys, the dialled number, the lovers' line that asks for the mad libs' words one
	// at a time, and the call back
	public static PayphoneMenu PayphoneScene()
	{
		Scenes.MainCamera();

		GameObject caller = new GameObject("PayphoneMadLibs");
		caller.AddComponent<PayphoneMadLibs>().m_NPC1SpeakerObject = Scenes.Child(caller, "LoversLineSpeaker");

		GameObject go = new GameObject("Payphone");
		PayphoneMenu payphone = go.AddComponent<PayphoneMenu>();
		foreach (string key in new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "Star", "Pound" })
		{
			Scenes.Button(go, "Button" + key, payphone, key);
		}
		Scenes.Button(go, "Hook", payphone, "");
		payphone.m_DialedNumber = Scenes.Label(go, "DialedNumber", "");
		payphone.m_SFXDialToneStart = Scenes.Sound(go, "SFXDialToneStart");
		payphone.m_SFXDialToneLoop = Scenes.Sound(go, "SFXDialToneLoop");
		payphone.m_NotInServiceSFX = Scenes.Sound(go, "NotInServiceSFX");
		payphone.m_NotInServiceDialogue = new GameObject("NotInServiceDialogue");
		Scenes.Override<VerbOverrideBase>(payphone.m_NotInServiceDialogue, Text("The number you have dialled is not in service."));

		payphone.m_ConnectedDialogue = new GameObject("ConnectedDialogue");
		Scenes.Override<VerbOverrideBase>(payphone.m_ConnectedDialogue, Scenes.Script(payphone, "StartMadLibs"))
			.m_CheckVarStatusList.Add(Check(eGameVariable.DialedNumber, eCheckVariableStatus.StringEquals, 0, "5551234567"));
		payphone.m_MadLibsDialogue = new GameObject("MadLibsDialogue");
		Scenes.Override<VerbOverrideBase>(payphone.m_MadLibsDialogue, Scenes.Script(payphone, "GetInput"))
			.m_CheckVarStatusList.Add(Check(eGameVariable.MadlibsQuestionNumber, eCheckVariableStatus.IntLessThan, 9));
		Scenes.Override<VerbOverrideBase>(payphone.m_MadLibsDialogue, Text("We'll call you."))
			.m_CheckVarStatusList.Add(Check(eGameVariable.MadlibsQuestionNumber, eCheckVariableStatus.IntEquals, 9));

		payphone.m_MadLibsInputBox = Scenes.Child(go, "MadLibsInputBox");
		payphone.m_MadLibsInputText = Scenes.Control<UITextField>(payphone.m_MadLibsInputBox, "MadLibsInput", null, "");
		Scenes.Button(payphone.m_MadLibsInputBox, "MadLibsOKButton", payphone, "OK");
		payphone.m_MadLibsInputBox.SetActive(false);
		return payphone;
	}

	// Lefty's jukebox with its nine songs, in the bar with its own music playing
	public static readonly Vector3 Jukebox = new Vector3(6.0f, 2.0f, 0.0f);

	public static BarInteriorJukebox JukeboxScene()
	{
		Basics(new Vector3(-6.0f, -6.0f, 0.0f));
		Music("BarMusic").m_PlayOnStart = true;

		GameObject go = Hotspot("Jukebox", Jukebox).gameObject;
		BarInteriorJukebox jukebox = go.AddComponent<BarInteriorJukebox>();
		jukebox.m_SFXJukeboxInsertMoney = Scenes.Sound(go, "SFXJukeboxInsertMoney");
		jukebox.m_SFXJukeboxSongStart = Scenes.Sound(go, "SFXJukeboxSongStart");
		jukebox.m_Songs = new AudioPlayer[9];
		GameObject panel = EngineHost.CreatePrefab("JukeboxPanel");
		Scenes.Panel(panel);
		JukeboxMenu menu = panel.AddComponent<JukeboxMenu>();
		for (int i = 0; i < 9; i++)
		{
			jukebox.m_Songs[i] = Music("Song" + (i + 1));
			Scenes.Button(panel, "Song" + (i + 1), menu, "Song " + (i + 1));
		}
		jukebox.m_JukeboxPanelPrefab = panel;
		Scenes.Override<VerbOverrideDo>(go, Scenes.Script(jukebox, "ShowSongs"));
		return jukebox;
	}

	// A background music that loops
	static AudioPlayer Music(string name)
	{
		GameObject go = new GameObject(name);
		AudioSource source = go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.loop = true;
		AudioPlayer player = go.AddComponent<AudioPlayer>();
		player.m_AudioClip = AudioClip.Create(name, 44100 * 120, 1, 44100, false, false);
		player.m_AudioType = eAudioType.BackgroundMusic;
		return player;
	}

	// The hotel's elevator: its call buttons (a hotspot whose Do shows the floors panel) and the rooms of the floors
	// that share one scene
	public static readonly Vector3 ElevatorButtons = new Vector3(-6.0f, 2.0f, 0.0f);

	public static CasinoElevator Elevator()
	{
		GameObject go = Hotspot("ElevatorButtons", ElevatorButtons).gameObject;
		CasinoElevator elevator = go.AddComponent<CasinoElevator>();
		elevator.m_Floor3Prefab = EngineHost.CreatePrefab("Floor3Rooms");
		elevator.m_Floor5Prefab = EngineHost.CreatePrefab("Floor5Rooms");
		elevator.m_Floor6Prefab = EngineHost.CreatePrefab("Floor6Rooms");
		elevator.m_Floor7Prefab = EngineHost.CreatePrefab("Floor7Rooms");

		GameObject panel = EngineHost.CreatePrefab("ElevatorPanel");
		ElevatorMenu menu = panel.AddComponent<ElevatorMenu>();
		menu.m_Panel = Scenes.Panel(panel);
		menu.m_Buttons = Scenes.Child(panel, "Buttons");
		for (int floor = 1; floor <= 8; floor++)
		{
			Scenes.Button(menu.m_Buttons, "Floor" + floor, menu, floor.ToString());
		}
		Scenes.Button(panel, "Hide", menu, "Close");
		menu.m_SFXPanel = Scenes.Sound(panel, "SFXPanel");
		menu.m_SFXButton = Scenes.Sound(panel, "SFXButton");
		AudioPlayer going = Scenes.Child(panel, "SFXGoing").AddComponent<AudioPlayer>();
		going.m_SoundEffect = true;
		menu.m_SFXGoing = going;
		menu.m_Platform = Scenes.Child(panel, "Platform");
		menu.m_Platform.SetActive(false);
		menu.m_SameFloorDialogue = Scenes.Child(panel, "SameFloorDialogue");
		Scenes.Override<VerbOverrideBase>(menu.m_SameFloorDialogue, Text("You are on that floor already."));
		elevator.m_ElevatorPanelPrefab = panel;

		Scenes.Override<VerbOverrideDo>(go, Scenes.Script(elevator, "ShowPanel"));
		return elevator;
	}

	// An exterior's taxi stand: the sign Larry whistles at, the cab's road and the curb where he gets in and out
	public static readonly Vector3 TaxiSign = new Vector3(-10.0f, 2.0f, 0.0f);

	public static TaxiInExterior TaxiStand()
	{
		GameObject go = new GameObject("TaxiInExterior");
		TaxiInExterior taxiStand = go.AddComponent<TaxiInExterior>();
		taxiStand.m_TaxiPosition = new Vector3(-14.0f, -8.0f, -3.0f);
		taxiStand.m_SpawnFromTaxi = new GameObject("SpawnFromTaxi");
		taxiStand.m_SpawnFromTaxi.transform.position = new Vector3(2.0f, -8.0f, -1.0f);
		taxiStand.m_DestinationFromTaxi = new GameObject("DestinationFromTaxi");
		taxiStand.m_DestinationFromTaxi.transform.position = new Vector3(2.0f, -5.0f, 0.0f);
		GameObject cab = EngineHost.CreatePrefab("TaxiVehicle");
		cab.AddComponent<TaxiVehicle>().m_SFXCabDoor = Scenes.Sound(cab, "SFXCabDoor");
		taxiStand.m_TaxiVehiclePrefab = cab;

		Scenes.Override<VerbOverrideDo>(Hotspot("TaxiSign", TaxiSign).gameObject, Scenes.Script(taxiStand, "CallTaxi"));
		return taxiStand;
	}

	// The ride's close-up: the cabbie asks where to (unless Larry can't pay), and takes the fare on arrival
	public static Taxi TaxiScene()
	{
		Scenes.MainCamera();
		GameObject go = new GameObject("Taxi");
		CloseUpScene closeUp = go.AddComponent<CloseUpScene>();
		closeUp.m_ExitToScene = "";
		Taxi taxi = go.AddComponent<Taxi>();
		taxi.m_CloseUpScene = closeUp;
		taxi.m_PreIntroDialogue = new GameObject("PreIntroDialogue");
		Scenes.Override<VerbOverrideBase>(taxi.m_PreIntroDialogue, Text("Cabbie: No money, no ride."), Scenes.Script(taxi, "ResurrectLarry"))
			.m_CheckVarStatusList.Add(Check(eGameVariable.TotalMoney, eCheckVariableStatus.IntLessThan, 16));
		taxi.m_IntroDialogue = new GameObject("IntroDialogue");
		Scenes.Override<VerbOverrideBase>(taxi.m_IntroDialogue, Text("Cabbie: Where to, Mac?"));
		taxi.m_FareDialogue = new GameObject("FareDialogue");
		Scenes.Override<VerbOverrideBase>(taxi.m_FareDialogue, Text("Cabbie: Here we are. Pay up."), Scenes.Script(taxi, "PayFare"));
		return taxi;
	}

	// The cab map: the cab on a loop of roads past the five places it goes to, the road signs and the map's menu
	public static CabMapTaxi CabMapScene()
	{
		Scenes.MainCamera();
		GameObject go = new GameObject("CabMapTaxi");
		CabMapTaxi cab = go.AddComponent<CabMapTaxi>();
		cab.m_MeterHandle = Scenes.Child(go, "MeterHandle").AddComponent<Animation>();
		cab.m_MoveTaxi = Scenes.Child(go, "MoveTaxi");
		cab.m_TaxiBack = Scenes.Child(cab.m_MoveTaxi, "TaxiBack");
		cab.m_TaxiFront = Scenes.Child(cab.m_MoveTaxi, "TaxiFront");
		cab.m_TaxiSide = Scenes.Child(cab.m_MoveTaxi, "TaxiSide");
		cab.m_PathObjects = Scenes.Child(go, "Path");
		string[] places = { "Room100BarExterior", "", "Room300CasinoExterior", "", "Room400QuikiWedExterior", "", "Room500QuikMartExterior", "Room600DiscoExterior" };
		Vector3[] points = { new Vector3(-8, 6, 0), new Vector3(0, 6, 0), new Vector3(8, 6, 0), new Vector3(8, 0, 0),
			new Vector3(8, -6, 0), new Vector3(0, -6, 0), new Vector3(-8, -6, 0), new Vector3(-8, 0, 0) };
		for (int i = 0; i < places.Length; i++)
		{
			GameObject point = Scenes.Child(cab.m_PathObjects, ((char)('A' + i)).ToString());
			point.transform.position = points[i];
			point.AddComponent<CabMapPathObject>().m_DestinationName = places[i];
		}
		cab.m_RoadSignDisplay = Scenes.Child(go, "RoadSignDisplay");
		cab.m_SFXIdle = Scenes.Sound(go, "SFXIdle");
		cab.m_SFXDrive = Scenes.Sound(go, "SFXDrive");
		cab.m_SFXSignOn = Scenes.Sound(go, "SFXSignOn");
		cab.m_SFXSignOff = Scenes.Sound(go, "SFXSignOff");

		GameObject sign = EngineHost.CreatePrefab("RoadSign");
		CabMapRoadSign roadSign = sign.AddComponent<CabMapRoadSign>();
		roadSign.m_RoadSignPanel = Scenes.Panel(sign);
		roadSign.m_RoadSigns = new UIButton[4];
		for (int i = 0; i < 4; i++)
		{
			roadSign.m_RoadSigns[i] = Scenes.Button(sign, "RoadSign" + i, null, "");
		}
		cab.m_RoadSignPrefab = sign;

		GameObject map = EngineHost.CreatePrefab("CabMapMenu");
		map.AddComponent<UIButton>();
		CabMapMenu menu = map.AddComponent<CabMapMenu>();
		menu.m_BoozeBlack = Scenes.Sprite(map, "BoozeBlack");
		menu.m_DeathMusic = Scenes.Child(map, "DeathMusic").AddComponent<AudioPlayer>();
		string[] destinations = { "GoToBar", "GoToCasino", "GoToChapel", "GoToStore", "GoToDisco" };
		menu.m_ButtonGlows = new CabMapMenu.ButtonGlow[destinations.Length];
		for (int i = 0; i < destinations.Length; i++)
		{
			menu.m_ButtonGlows[i] = new CabMapMenu.ButtonGlow();
			menu.m_ButtonGlows[i].button = Scenes.Button(map, destinations[i], menu, destinations[i].Substring(4));
			menu.m_ButtonGlows[i].glow = Scenes.Child(menu.m_ButtonGlows[i].button.gameObject, "Glow").AddComponent<MeshRenderer>();
		}

		// Too drunk, Larry never gets there; going where he is gets a word from the cabbie
		menu.m_BoozeDeathDialogue = Scenes.Child(map, "BoozeDeathDialogue");
		Scenes.Override<VerbOverrideBase>(menu.m_BoozeDeathDialogue, Text("Larry passes out in the back of the cab."))
			.m_CheckVarStatusList.Add(Check(eGameVariable.TotalDrinksDrunk, eCheckVariableStatus.IntGreaterThan, 3));
		menu.m_SameDestinationDialogue = Scenes.Child(map, "SameDestinationDialogue");
		Scenes.Override<VerbOverrideBase>(menu.m_SameDestinationDialogue, Text("Cabbie: We're there already, Mac."));
		cab.m_CabMapMenuPrefab = map;
		return cab;
	}

	// The verb picked from the verb menu, then a click with it
	public static void ClickVerb(string verbButton, Vector3 world)
	{
		Program.Click("TogglePanel");
		Program.Click(verbButton);
		Program.Click("TogglePanel");
		ClickAt(world);
	}

	public static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.1f, "Expected " + expected + ", was " + actual.x + " " + actual.y + " " + actual.z);
	}

	// The text shown, or null
	public static string ShownText()
	{
		TextDisplay textDisplay = TextDisplay.GetInstance();
		return textDisplay.IsActive() ? textDisplay.m_Text.Text : null;
	}

	// One of Larry's animations (by the start of its name) is shown and playing
	public static bool LarryShows(string animation)
	{
		foreach (SuperSprite sprite in PlayerController.GetInstance().GetLarryBasicAnims().GetComponentsInChildren<SuperSprite>())
		{
			if (sprite.name.StartsWith(animation) && !sprite.IsHidden() && sprite.IsAnimating())
			{
				return true;
			}
		}

		return false;
	}
}
