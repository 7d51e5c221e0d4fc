using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules the play tests rest on: verb overrides and the game variables, the inventory, Larry's walk to a hotspot,
// the taxi's fare and the jukebox's points
public class PlayRulesTests
{
	static readonly Vector3 Spot = new Vector3(6.0f, 2.0f, 0.0f);

	// A room with one hotspot, built by the test
	static void EnterRoomWithHotspot(System.Action<GameObject> build)
	{
		TestGame.EnterRoom("Room110BarInterior", () =>
		{
			PlayRoom.Basics(new Vector3(-6.0f, -6.0f, 0.0f));
			build(PlayRoom.Hotspot("Plaque", Spot).gameObject);
		});
	}

	[Fact]
	public void AnOverridesVariableUpdatesAtItsStartAndEnd()
	{
		TestGame.NewGame();
		EnterRoomWithHotspot(go =>
		{
			VerbOverrideLook look = Scenes.Override<VerbOverrideLook>(go, PlayRoom.Text("A plaque."));
			look.m_UpdateAtStartList.Add(PlayRoom.Set(eGameVariable.ConfirmARound, eSetVariableStatus.SetBoolToTrue));
			look.m_UpdateAtStartList.Add(PlayRoom.Set(eGameVariable.NeverPeedOn, eSetVariableStatus.SetBoolToFalse));
			look.m_UpdateAtStartList.Add(PlayRoom.Set(eGameVariable.TotalMoney, eSetVariableStatus.AddToInteger, -4));
			look.m_UpdateAtStartList.Add(PlayRoom.Set(eGameVariable.DrinkChoiceName, eSetVariableStatus.SetString, 0, "Beer"));
			look.m_UpdateAtStartList.Add(PlayRoom.Set(eGameVariable.TVChannel, eSetVariableStatus.SetInteger, 6));
			look.m_UpdateAtStartList.Add(PlayRoom.Set(eGameVariable.BadBreathTimer, eSetVariableStatus.SetFloat, 0, "", 2.5f));
			look.m_UpdateAtStartList.Add(PlayRoom.Set(eGameVariable.NeverTalkedToPimp, eSetVariableStatus.NotApplicable));
			look.m_UpdateAtEndList.Add(PlayRoom.Set(eGameVariable.TotalMoney, eSetVariableStatus.AddToInteger, 10));
		});

		PlayRoom.ClickAt(Spot);
		GameVariables variables = GameVariables.GetInstance();
		Assert.Equal("A plaque.", PlayRoom.ShownText());
		Assert.True(variables.GetBool(eGameVariable.ConfirmARound));
		Assert.False(variables.GetBool(eGameVariable.NeverPeedOn));
		Assert.Equal(90, variables.GetInt(eGameVariable.TotalMoney));
		Assert.Equal("Beer", variables.GetString(eGameVariable.DrinkChoiceName));
		Assert.Equal(6, variables.GetInt(eGameVariable.TVChannel));
		Assert.Equal(2.5f, variables.GetFloat(eGameVariable.BadBreathTimer));
		Assert.True(variables.GetBool(eGameVariable.NeverTalkedToPimp));

		// The end's updates come once the last action is done
		PlayRoom.ClickAt(Spot);
		EngineHost.Frames(2);
		Assert.Equal(100, variables.GetInt(eGameVariable.TotalMoney));
	}

	[Fact]
	public void AnOverridesValidityFromItsVariableAndInventoryChecks()
	{
		TestGame.NewGame();
		GameVariables.GetInstance().UpdateBool(eGameVariable.LampOn, true);
		List<KeyValuePair<GameObject, bool>> dialogues = new List<KeyValuePair<GameObject, bool>>();
		System.Action<bool, VariableCheck, InventoryItemCheck> dialogue = (valid, variableCheck, itemCheck) =>
		{
			VerbOverrideBase verbOverride = Scenes.Override<VerbOverrideBase>(new GameObject("Dialogue" + dialogues.Count), PlayRoom.Text("Hm."));
			if (variableCheck != null)
			{
				verbOverride.m_CheckVarStatusList.Add(variableCheck);
			}
			if (itemCheck != null)
			{
				verbOverride.m_CheckInvItemList.Add(itemCheck);
			}
			dialogues.Add(new KeyValuePair<GameObject, bool>(verbOverride.gameObject, valid));
		};
		EnterRoomWithHotspot(go =>
		{
			// Larry has $94, the lamp is on, he has come from the bar's exterior; he has his wallet and no apple
			dialogue(true, PlayRoom.Check(eGameVariable.NeverPeedOn, eCheckVariableStatus.NotApplicable), null);
			dialogue(true, PlayRoom.Check(eGameVariable.LampOn, eCheckVariableStatus.BoolIsTrue), null);
			dialogue(false, PlayRoom.Check(eGameVariable.LampOn, eCheckVariableStatus.BoolIsFalse), null);
			dialogue(true, PlayRoom.Check(eGameVariable.TotalMoney, eCheckVariableStatus.IntEquals, 94), null);
			dialogue(false, PlayRoom.Check(eGameVariable.TotalMoney, eCheckVariableStatus.IntNotEquals, 94), null);
			dialogue(true, PlayRoom.Check(eGameVariable.TotalMoney, eCheckVariableStatus.IntGreaterThan, 93), null);
			dialogue(false, PlayRoom.Check(eGameVariable.TotalMoney, eCheckVariableStatus.IntGreaterThan, 94), null);
			dialogue(true, PlayRoom.Check(eGameVariable.TotalMoney, eCheckVariableStatus.IntLessThan, 95), null);
			dialogue(false, PlayRoom.Check(eGameVariable.TotalMoney, eCheckVariableStatus.IntLessThan, 94), null);
			dialogue(true, PlayRoom.Check(eGameVariable.LastSceneName, eCheckVariableStatus.StringEquals, 0, "Room100BarExterior"), null);
			dialogue(false, PlayRoom.Check(eGameVariable.CurrentSceneName, eCheckVariableStatus.StringNotEquals, 0, "Room110BarInterior"), null);
			dialogue(true, null, PlayRoom.ItemCheck(eInventoryItem.Wallet, eInventoryItemState.InInventory, false));
			dialogue(false, null, PlayRoom.ItemCheck(eInventoryItem.Apple, eInventoryItemState.InInventory, false));
			dialogue(true, null, PlayRoom.ItemCheck(eInventoryItem.Apple, eInventoryItemState.InInventory, true));
			dialogue(false, PlayRoom.Check(eGameVariable.LampOn, eCheckVariableStatus.BoolIsTrue), PlayRoom.ItemCheck(eInventoryItem.Wallet, eInventoryItemState.InScene, false));

			// Nothing to do is never valid
			GameObject empty = new GameObject("EmptyDialogue");
			empty.AddComponent<VerbOverrideBase>();
			dialogues.Add(new KeyValuePair<GameObject, bool>(empty, false));
		});

		for (int i = 0; i < dialogues.Count; i++)
		{
			Assert.True(dialogues[i].Value == GameManager.GetInstance().HasValidVerbOverrideBase(dialogues[i].Key), "Dialogue " + i);
		}
	}

	[Fact]
	public void TheFirstValidOverrideRunsItsActionsInOrder()
	{
		TestGame.NewGame();
		SuperSprite trapdoor = null;
		EnterRoomWithHotspot(go =>
		{
			// Points for reading the plaque, given by a script the override runs
			InteractiveObjects hotspot = go.GetComponent<InteractiveObjects>();
			hotspot.pp = new InGamePointsManager.eGamePoints[] { InGamePointsManager.eGamePoints.Look_at_the_Kickstarter_plaque_in_Leftys };
			hotspot.points = new int[] { 100 };
			trapdoor = PlayRoom.Animation(go, "Trapdoor", 0.5f);

			VerbOverrideDo notYet = Scenes.Override<VerbOverrideDo>(go, PlayRoom.Text("Not yet."));
			notYet.m_CheckVarStatusList.Add(PlayRoom.Check(eGameVariable.LampOn, eCheckVariableStatus.BoolIsTrue));

			VerbOverrideBase.VerbAction first = PlayRoom.Text("First.");
			first.concurrentWithNext = true;
			VerbOverrideBase.VerbAction animation = new VerbOverrideBase.VerbAction();
			animation.interactionType = VerbOverrideBase.eVerbAction.AnimationInScene;
			animation.startAnimation = trapdoor;
			VerbOverrideBase.VerbAction facing = new VerbOverrideBase.VerbAction();
			facing.interactionType = VerbOverrideBase.eVerbAction.LarryFacing;
			facing.larryFacing = eLarryFacing.Left;
			VerbOverrideDo read = Scenes.Override<VerbOverrideDo>(go, first, PlayRoom.Item(eInventoryItem.Coaster, eInventoryItemState.InInventory),
				animation, Scenes.Script(hotspot, "showPoints"), PlayRoom.Text("Second."), facing);
			read.m_UpdateAtEndList.Add(PlayRoom.Set(eGameVariable.LookedAtKSPatron1, eSetVariableStatus.SetBoolToTrue));

			Scenes.Override<VerbOverrideDo>(go, PlayRoom.Text("Never."));
		});

		// The first text and, with it, the item
		PlayRoom.ClickVerb("SelectDo", Spot);
		Assert.Equal("First.", PlayRoom.ShownText());
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.Coaster, eInventoryItemState.InInventory));

		// The animation holds the input until it is done; the script's points and the second text follow
		PlayRoom.ClickAt(Spot);
		EngineHost.Frames(3);
		Assert.True(trapdoor.IsAnimating());
		Assert.True(GameManager.GetInstance().IsBlockInputActive());
		Assert.Equal(0, InGamePointsManager.instance.checkEarnedPoints());
		EngineHost.RunSeconds(0.6f);
		Assert.False(GameManager.GetInstance().IsBlockInputActive());
		Assert.Equal("Second.", PlayRoom.ShownText());
		Assert.Equal(100, InGamePointsManager.instance.checkEarnedPoints());
		Assert.False(GameVariables.GetInstance().GetBool(eGameVariable.LookedAtKSPatron1));

		// Larry turns left, and the end's update comes last
		PlayRoom.ClickAt(Spot);
		EngineHost.Frames(5);
		Assert.True(PlayerController.GetInstance().GetLarryBasicAnims().transform.localScale.x < 0.0f);
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.LookedAtKSPatron1));
		Assert.Equal(0, PlayerController.GetInstance().VerbOverridesActiveCount());
		Assert.Null(PlayRoom.ShownText());
	}

	[Fact]
	public void AnOverrideWithAnEndAnimationEndsBeforeTheNextClick()
	{
		TestGame.NewGame();
		Vector3 painting = new Vector3(-6.0f, 2.0f, 0.0f);
		SuperSprite sitDown = null;
		SuperSprite getUp = null;
		EnterRoomWithHotspot(go =>
		{
			// Larry sits on the stool until the next click, which first gets him up
			sitDown = PlayRoom.Animation(go, "LarrySitDown", 0.5f);
			getUp = PlayRoom.Animation(go, "LarryGetUp", 0.5f);
			VerbOverrideBase.VerbAction sit = new VerbOverrideBase.VerbAction();
			sit.interactionType = VerbOverrideBase.eVerbAction.AnimationInScene;
			sit.startAnimation = sitDown;
			sit.endAnimation = getUp;
			VerbOverrideDo stool = Scenes.Override<VerbOverrideDo>(go, sit);
			stool.m_UpdateAtStartList.Add(PlayRoom.Set(eGameVariable.SittingInBar, eSetVariableStatus.SetBoolToTrue));
			stool.m_UpdateAtEndList.Add(PlayRoom.Set(eGameVariable.SittingInBar, eSetVariableStatus.SetBoolToFalse));

			Scenes.Override<VerbOverrideLook>(PlayRoom.Hotspot("Painting", painting).gameObject, PlayRoom.Text("A painting."));
		});

		PlayRoom.ClickVerb("SelectDo", Spot);
		EngineHost.RunSeconds(1.0f);
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.SittingInBar));
		Assert.False(GameManager.GetInstance().IsBlockInputActive());

		// The look at the painting waits for Larry to get up
		PlayRoom.ClickVerb("SelectLook", painting);
		Assert.True(sitDown.IsHidden());
		Assert.True(getUp.IsAnimating());
		Assert.Null(PlayRoom.ShownText());
		EngineHost.RunSeconds(1.0f);
		Assert.False(GameVariables.GetInstance().GetBool(eGameVariable.SittingInBar));
		Assert.Equal("A painting.", PlayRoom.ShownText());
	}

	[Fact]
	public void InventoryStatesGiveTheirPointsOnce()
	{
		TestGame.NewGame();
		EnterRoomWithHotspot(go => { });
		InventoryManager inventory = InventoryManager.GetInstance();
		InGamePointsManager points = InGamePointsManager.instance;

		// The hammer from the fire escape, then the ring from Lefty's bathroom: each its own points
		inventory.SetItemState(eInventoryItem.Hammer, eInventoryItemState.InInventory);
		Assert.True(points.checkStatus(InGamePointsManager.eGamePoints.Fall_through_fire_escape));
		Assert.Equal(100, points.checkEarnedPoints());
		inventory.SetItemState(eInventoryItem.DiamondRing, eInventoryItemState.InInventory);
		Assert.Equal(200, points.checkEarnedPoints());

		// Given away and got back, or set again, an item gives nothing more
		inventory.SetItemState(eInventoryItem.DiamondRing, eInventoryItemState.Nowhere);
		inventory.SetItemState(eInventoryItem.DiamondRing, eInventoryItemState.InInventory);
		inventory.SetItemState(eInventoryItem.DiamondRing, eInventoryItemState.InInventory);
		Assert.Equal(200, points.checkEarnedPoints());

		// The inventory lists what is in it
		Assert.True(inventory.IsItemState(eInventoryItem.Hammer, eInventoryItemState.InInventory));
		Program.Click("TogglePanel");
		Program.Click("SelectInventory");
		Program.Click("TogglePanel");
		Assert.NotNull(Program.FindShownControl("Hammer"));
		Assert.NotNull(Program.FindShownControl("Wallet"));
		Assert.Null(Program.FindShownControl("Apple"));
	}

	[Fact]
	public void UsingAnItemOnAnother()
	{
		TestGame.NewGame();
		VerbOverrideInventoryItem knot = Scenes.Override<VerbOverrideInventoryItem>(PlayRoom.InventoryInteraction(eInventoryItem.BungeeB),
			PlayRoom.Item(eInventoryItem.BungeeA, eInventoryItemState.Nowhere), PlayRoom.Item(eInventoryItem.BungeeB, eInventoryItemState.Nowhere),
			PlayRoom.Item(eInventoryItem.BungeeComboAB, eInventoryItemState.InInventory));
		knot.m_Generic = false;
		knot.m_InventoryItem = eInventoryItem.BungeeA;
		EnterRoomWithHotspot(go => { });
		foreach (eInventoryItem item in new eInventoryItem[] { eInventoryItem.Rose, eInventoryItem.Vibrator, eInventoryItem.BungeeA, eInventoryItem.BungeeB })
		{
			InventoryManager.GetInstance().SetItemState(item, eInventoryItemState.InInventory);
		}
		Program.Click("TogglePanel");
		Program.Click("SelectInventory");
		Program.Click("TogglePanel");

		// An item with a line of its own for any other item
		PlayRoom.UseItemOn("Wallet", "Rose");
		Assert.Equal("You wave your wallet at the Rose. It isn't for sale.", PlayRoom.ShownText());

		// One without gets the general line
		PlayRoom.UseItemOn("Vibrator", "Rose");
		Assert.Equal("You try the Vibrator on the Rose, but nothing happens.", PlayRoom.ShownText());

		// The two short bungee cords knot into one
		PlayRoom.UseItemOn("BungeeA", "BungeeB");
		EngineHost.Frames(5);
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.BungeeComboAB, eInventoryItemState.InInventory));
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.BungeeA, eInventoryItemState.Nowhere));
		Assert.NotNull(Program.FindShownControl("BungeeComboAB"));
		Assert.Null(Program.FindShownControl("BungeeB"));
		Assert.True(InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Combine_the_two_short_Bungee_Cords));

		// The cord held is gone: out of the inventory Larry looks again
		Assert.True(Program.Click("SelectOK"));
		Assert.Equal(eVerbState.Look, PlayerController.GetInstance().GetVerbState());
	}

	[Fact]
	public void ThePerfumeBottleTellsWhatIsInIt()
	{
		TestGame.NewGame();

		// The bottle: a look tells what is in it, and an ingredient used on it goes in (the inventory's MakePerfume)
		GameObject makePerfume = GameManager.GetInstance().m_PlayerControllerPrefab.GetComponentInChildren<InventoryMenu>().m_MakePerfume;
		VerbOverrideInventoryItem civetIn = Scenes.Override<VerbOverrideInventoryItem>(makePerfume, PlayRoom.Item(eInventoryItem.Civet, eInventoryItemState.Nowhere));
		civetIn.m_Generic = false;
		civetIn.m_InventoryItem = eInventoryItem.Civet;
		civetIn.m_UpdateAtStartList.Add(PlayRoom.Set(eGameVariable.BottleWithCivet, eSetVariableStatus.SetBoolToTrue));

		EnterRoomWithHotspot(go => { });
		InventoryManager.GetInstance().SetItemState(eInventoryItem.EmptyBottle, eInventoryItemState.InInventory);
		InventoryManager.GetInstance().SetItemState(eInventoryItem.Civet, eInventoryItemState.InInventory);
		Program.Click("TogglePanel");
		Program.Click("SelectInventory");
		Program.Click("TogglePanel");

		PlayRoom.UseItemOn("Civet", "EmptyBottle");
		EngineHost.Frames(5);
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.BottleWithCivet));
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.Civet, eInventoryItemState.Nowhere));

		Assert.True(Program.Click("SelectLook"));
		Assert.True(Program.Click("EmptyBottle"));
		EngineHost.Frame();
		Assert.Equal("The bottle holds a splash of Civet.", PlayRoom.ShownText());
	}

	// The wallet tells the money Larry has, and the breath spray how often it has been used
	[Fact]
	public void TheWalletAndTheSprayCountForThemselves()
	{
		TestGame.NewGame();
		EnterRoomWithHotspot(go => { });
		Program.Click("TogglePanel");
		Program.Click("SelectInventory");
		Program.Click("TogglePanel");

		Assert.True(Program.Click("SelectLook"));
		Assert.True(Program.Click("Wallet"));
		EngineHost.Frame();
		Assert.Equal("Your wallet holds $94.", PlayRoom.ShownText());
		Assert.True(Program.Click("SelectDo"));
		for (int uses = 1; uses <= 2; uses++)
		{
			Program.MouseClick(TestGame.ScreenMiddle);
			EngineHost.Frames(5);
			Assert.True(Program.Click("BreathSpray"));
			EngineHost.Frame();
			Assert.Equal("You give your mouth a minty blast. You've used the spray " + uses + " times now.", PlayRoom.ShownText());
		}
	}

	[Fact]
	public void LarryWalksToAHotspotBeforeItsInteraction()
	{
		TestGame.NewGame();
		Vector3 painting = new Vector3(-8.0f, 2.0f, 0.0f);
		Vector3 door = new Vector3(8.0f, 2.0f, 0.0f);
		Vector3 window = new Vector3(0.0f, 2.0f, 0.0f);
		Vector3 rug = new Vector3(6.0f, -8.0f, -0.5f);
		TestGame.EnterRoom("Room110BarInterior", () =>
		{
			PlayRoom.Basics(new Vector3(-6.0f, -6.0f, 0.0f));

			// Looked at from where Larry stands
			Scenes.Override<VerbOverrideLook>(PlayRoom.Hotspot("Painting", painting).gameObject, PlayRoom.Text("A painting."));

			// Larry goes up to the door to open it
			InteractiveObjects backDoor = PlayRoom.Hotspot("BackDoor", door);
			backDoor.m_GoToDo = true;
			backDoor.m_DestinationObject = new GameObject("BackDoorSpot");
			backDoor.m_DestinationObject.transform.position = new Vector3(8.0f, -6.0f, -1.0f);
			Scenes.Override<VerbOverrideDo>(backDoor.gameObject, PlayRoom.Text("Locked."));

			// The window's override stays put, whatever the hotspot says
			InteractiveObjects barWindow = PlayRoom.Hotspot("Window", window);
			barWindow.m_GoToDo = true;
			VerbOverrideDo shut = Scenes.Override<VerbOverrideDo>(barWindow.gameObject, PlayRoom.Text("It's painted shut."));
			shut.m_OverrideGoTo = true;
			shut.m_GoToAct = false;

			// Walking onto the rug goes to where it was clicked
			GameObject rugObject = PlayRoom.Hotspot("Rug", rug).gameObject;
			rugObject.GetComponent<BoxCollider>().size = new Vector3(6.0f, 3.0f, 0.2f);
		});
		Transform larry = PlayerController.GetInstance().GetLarryObject().transform;

		PlayRoom.ClickAt(painting);
		Assert.Equal("A painting.", PlayRoom.ShownText());
		PlayRoom.AssertNear(new Vector3(-6.0f, -6.0f, 0.0f), larry.position);
		PlayRoom.ClickAt(painting);
		EngineHost.Frames(5);

		PlayRoom.ClickVerb("SelectDo", door);
		EngineHost.Frames(5);
		Assert.Null(PlayRoom.ShownText());
		EngineHost.RunSeconds(4.0f);
		Assert.Equal("Locked.", PlayRoom.ShownText());
		PlayRoom.AssertNear(new Vector3(8.0f, -6.0f, -1.0f), larry.position);
		PlayRoom.ClickAt(door);
		EngineHost.Frames(5);

		PlayRoom.ClickAt(window);
		Assert.Equal("It's painted shut.", PlayRoom.ShownText());
		PlayRoom.AssertNear(new Vector3(8.0f, -6.0f, -1.0f), larry.position);
		PlayRoom.ClickAt(window);
		EngineHost.Frames(5);

		PlayRoom.ClickVerb("SelectWalk", rug + new Vector3(1.0f, 0.5f, 0.0f));
		EngineHost.RunSeconds(2.0f);
		PlayRoom.AssertNear(new Vector3(7.0f, -7.5f, -0.6f), larry.position);
	}

	[Fact]
	public void TheTaxiFareIsPaidAndTheDestinationLoaded()
	{
		TestGame.NewGame();
		UnityEngine.Random.seed = 7;
		EngineHost.RegisterScene("Room200Taxi", () => PlayRoom.TaxiScene());
		EngineHost.RegisterScene("Room300CasinoExterior", () =>
		{
			PlayRoom.Basics(new Vector3(-6.0f, -6.0f, 0.0f));
			PlayRoom.TaxiStand();
		});
		TestGame.EnterRoom("Room205CabMap", () => PlayRoom.CabMapScene());

		// The cab stands at the bar: going there is no ride
		Assert.True(Program.Click("GoToBar"));
		Assert.Equal("Cabbie: We're there already, Mac.", PlayRoom.ShownText());
		PlayRoom.ClickAt(Vector3.zero);
		EngineHost.Frames(5);

		// To the casino: the fare is set, the cab drives past a road sign and the ride ends there
		Assert.True(Program.Click("GoToCasino"));
		int fare = GameVariables.GetInstance().GetInt(eGameVariable.CabFare);
		Assert.InRange(fare, 16, 24);
		EngineHost.RunSeconds(7.0f);
		Program.Settle();
		Assert.Equal("Room200Taxi", Application.loadedLevelName);
		Assert.Equal(1, GameVariables.GetInstance().GetInt(eGameVariable.RoadSignCount));
		Assert.Equal("Cabbie: Here we are. Pay up.", PlayRoom.ShownText());
		PlayRoom.ClickAt(Vector3.zero);
		EngineHost.Frames(3);
		Assert.Equal(94 - fare, GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney));
		Assert.Equal(0, GameVariables.GetInstance().GetInt(eGameVariable.CabFare));

		// Larry gets out of the cab at the casino and steps onto the sidewalk
		Program.Settle();
		Assert.Equal("Room300CasinoExterior", Application.loadedLevelName);
		Assert.Equal(94 - fare, GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney));
		Assert.False(PlayerController.GetInstance().GetLarryBasicAnims().IsLarryHidden());
		PlayRoom.AssertNear(new Vector3(2.0f, -5.0f, 0.0f), PlayerController.GetInstance().GetLarryObject().transform.position);
		Assert.False(GameVariables.GetInstance().GetBool(eGameVariable.SpawnFromTaxi));
		Assert.Equal("", GameVariables.GetInstance().GetString(eGameVariable.TaxiToSceneName));
	}

	[Fact]
	public void TheJukeboxsNineSongsGiveThePointsOnce()
	{
		TestGame.NewGame();
		TestGame.EnterRoom("Room110BarInterior", () => PlayRoom.JukeboxScene());
		PlayRoom.ClickVerb("SelectDo", PlayRoom.Jukebox);
		EngineHost.Frame();

		// Eight songs, one of them twice, give nothing; the ninth gives the points; more songs give no more
		foreach (int song in new int[] { 1, 2, 3, 4, 5, 5, 6, 7, 8 })
		{
			Assert.True(Program.Click("Song" + song));
			EngineHost.Frame();
		}
		Assert.Equal(0, InGamePointsManager.instance.checkEarnedPoints());
		Assert.True(Program.Click("Song9"));
		Assert.Equal(1000, InGamePointsManager.instance.checkEarnedPoints());
		EngineHost.Frame();
		Assert.True(Program.Click("Song1"));
		Assert.True(Program.Click("Song9"));
		Assert.Equal(1000, InGamePointsManager.instance.checkEarnedPoints());
		Assert.True(InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox));
	}
}
