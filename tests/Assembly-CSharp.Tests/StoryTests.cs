using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The story: the casino machines, the buffet, the disco, the cabaret, the QuikMart, the rooftop,
// the bar, the street and story NPCs, the bedroom and the secret room
public class StoryTests
{
	[Fact]
	public void BlackjackPaysAWinningHand()
	{
		TestGame.NewGame();
		BlackJackMachineManager machine = StoryScenes.EnterBlackjack(5847);

		// The first press puts the rules away; the bet goes up from 10 to 14
		StoryScenes.Click("BetUpButton");
		StoryScenes.Click("BetUpButton");
		StoryScenes.Click("DealButton");
		StoryScenes.Click("StayButton");

		// Jack and jack against 18
		Assert.Equal(94 + 14, StoryScenes.Money());
		Assert.Equal("$108", StoryScenes.MachineText(machine, "MoneyText"));
		Assert.Equal(14, GameVariables.GetInstance().GetInt(eGameVariable.BlackJackBet));
	}

	[Fact]
	public void SlotMachinePaysThreeCherries()
	{
		TestGame.NewGame();
		SlotMachineManager machine = StoryScenes.EnterSlotMachine();

		for (int i = 0; i < 5; i++)
		{
			StoryScenes.Click("BetDownButton");
		}
		UnityEngine.Random.seed = 22;
		StoryScenes.Click("SpinButton");
		Assert.Equal(94 - 5, StoryScenes.Money());
		EngineHost.RunSeconds(3.5f);

		// Three cherries pay four times the bet
		Assert.Equal(94 - 5 + 20, StoryScenes.Money());
		Assert.Equal("$109", StoryScenes.MachineText(machine, "MoneyText"));
	}

	[Fact]
	public void BuffetHiddenObjectsWinTheHotSauce()
	{
		TestGame.NewGame();
		StoryScenes.EnterBuffetCloseUp(2);
		PlayerController.GetInstance().SetVerbState(eVerbState.Do, true);

		StoryScenes.ClickOn("GlopASpot");
		StoryScenes.ClickOn("GlopBSpot");
		EngineHost.RunSeconds(1.0f);

		// The last glop found: the hot sauce is the prize
		Assert.Equal("The hot sauce is yours.", StoryScenes.ShownText());
		Assert.True(GameObject.Find("HotSaucePrize(Clone)").GetComponent<UIBistateInteractivePanel>().IsShowing);
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.HotSauce, eInventoryItemState.InInventory));
		Assert.True(InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Get_Hot_Sauce_Bottle));
	}

	[Fact]
	public void FawnDancesOnceGivenHerGiftsAndLeaves()
	{
		TestGame.NewGame();
		NPCFawnDisco fawn = StoryScenes.EnterDisco();

		// The last of candy, rose and ring given: Fawn asks Larry to dance
		StoryScenes.RunScript(fawn, "CheckGifts", eGameVariable.GaveCandyToFawn, eGameVariable.GaveRoseToFawn, eGameVariable.GaveRingToFawn);
		Assert.Equal("Let's dance!", StoryScenes.ShownText());
		StoryScenes.Dismiss();

		// They walk to the floor and dance; she sits down again and says her piece once the input is back
		Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() == "You can dance!", 20.0f));
		Assert.True(StoryScenes.WaitFor(() => !GameManager.GetInstance().IsBlockInputActive(), 5.0f));
		Assert.False(PlayerController.GetInstance().GetLarryBasicAnims().IsLarryHidden());
		StoryScenes.Dismiss();

		// She leaves for the chapel
		Assert.Equal(1, GameVariables.GetInstance().GetInt(eGameVariable.FawnLocation));
	}

	[Fact]
	public void CabaretShowGoesOnByItsClock()
	{
		TestGame.NewGame();
		CabaretSetup cabaret = StoryScenes.EnterCabaret(new string[] { "Good evening!", "<stringid:18,177>", "So, my wife.", "<stringid:18,181>",
			"Thank you!" }, new string[] { "<stringid:18,188>", "Thank you!" }, new string[] { "<stringid:18,192>", "Thank you!" });

		// The show has gone on since the game began: Larry walks in during the comedian's first set, on the line
		// its clock is at; the punchline told before he came stays untold
		float clock = GameVariables.GetInstance().GetFloat(eGameVariable.CabaretTime);
		Assert.True(cabaret.m_Comedian.activeSelf);
		Assert.False(cabaret.m_Singer.activeSelf);
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.ComedianInCabaret));
		Assert.Equal((int)(clock / 2.0f), cabaret.m_ComedianSet1.GetCurrentLineIndex());
		Assert.False(ComedianPunchlines.GetInstance().GetPunchlinesArray()[0].heardIt);
		Assert.True(ComedianPunchlines.GetInstance().GetPunchlinesArray()[1].heardIt);
		Assert.False(ComedianPunchlines.GetInstance().GetPunchlinesArray()[2].heardIt);

		// The set over, the curtains close and open on the singer, then on the comedian's second set
		Assert.True(StoryScenes.WaitFor(() => cabaret.m_Singer.activeSelf, 5.0f));
		Assert.False(cabaret.m_Comedian.activeSelf);
		Assert.False(GameVariables.GetInstance().GetBool(eGameVariable.ComedianInCabaret));
		Assert.True(StoryScenes.WaitFor(() => ComedianPunchlines.GetInstance().GetPunchlinesArray()[2].heardIt, 6.0f));
	}

	[Fact]
	public void QuikMartClerkTakesThePaymentAndFreesTheDoor()
	{
		TestGame.NewGame();
		InventoryManager.GetInstance().SetItemState(eInventoryItem.Magazine, eInventoryItemState.InInventory);
		NPCClerk clerk = StoryScenes.EnterQuikMart();
		QuikMartInteriorDeath door = Object.FindObjectOfType(typeof(QuikMartInteriorDeath)) as QuikMartInteriorDeath;

		// An unpaid magazine: the door is blocked
		Assert.False(door.m_ExitTransition.activeSelf);

		StoryScenes.RunScript(clerk, "DoWalletDialogue");
		Assert.Equal("$10", clerk.m_MoneyText.Text);
		Assert.True(clerk.m_MoneyPanel.IsShowing);
		StoryScenes.Dismiss();

		Assert.Equal(84, StoryScenes.Money());
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.PaidForMagazine));
		Assert.True(door.m_ExitTransition.activeSelf);
	}

	[Fact]
	public void RooftopHotTubLeadsToTheFinale()
	{
		TestGame.NewGame();
		RooftopHotTub hotTub = StoryScenes.EnterRooftop();

		StoryScenes.RunScript(hotTub, "EnterHotTub");
		Assert.True(InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Enter_Hot_Tub_with_Eve));

		// The finale: Eve and Larry go down, the achievements of a clean game, fireworks, then Al
		StoryScenes.RunScript(hotTub, "StartFinale");
		Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() != null, 6.0f));
		Assert.Equal(100.0f, AchievementsManager.GetInstance().m_CompletionArray[(int)eAchievement.OrderOfTheWhitePants]);
		Assert.Equal(100.0f, AchievementsManager.GetInstance().m_CompletionArray[(int)eAchievement.FiscallyResponsible]);
		Assert.True(hotTub.m_NPCAl.m_Fireworks[3].activeSelf);
		Assert.Equal("Al takes out his sax.", StoryScenes.ShownText());

		// Al ends the game
		StoryScenes.Dismiss();
		Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() != null, 3.0f));
		Assert.Equal(AchievementsManager.GetInstance().m_achievementShareText[(int)eAchievement.FinishedGame], AchievementPanel.m_This.m_AchievementText.Text);
		Assert.Equal("The end.", StoryScenes.ShownText());
	}

	[Fact]
	public void LarryGetsOffTheToiletBeforeWalkingAway()
	{
		TestGame.NewGame();
		BarToiletUsing toilet = StoryScenes.EnterBarToilet();
		StoryScenes.RunScript(toilet, "OnToilet");
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.OnTheToilet));

		// Walking off while on the toilet: Larry gets off first, then goes
		PlayerController.GetInstance().SetVerbState(eVerbState.Walk, true);
		Program.MouseClick(Camera.main.WorldToScreenPoint(new Vector3(6.0f, -6.0f, 0.0f)));
		Assert.Equal("You get off the toilet.", StoryScenes.ShownText());
		StoryScenes.Dismiss();
		EngineHost.RunSeconds(4.0f);

		Assert.False(GameVariables.GetInstance().GetBool(eGameVariable.OnTheToilet));
		Assert.False(toilet.m_LarryOnToiletCollision.activeSelf);
		Assert.Equal(6.0f, PlayerController.GetInstance().GetLarryObject().transform.position.x, 1);
	}

	[Fact]
	public void StreetDogPeesOnLarryStandingStill()
	{
		TestGame.NewGame();
		StoryScenes.EnterStreet();

		// Larry standing still for 20 s: the dog comes, introduced the first time, and pees on him
		Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() == "A dog trots up.", 22.0f));
		StoryScenes.Dismiss();
		Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() == "The dog pees on your leg.", 10.0f));
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.PeedOn));
	}

	[Fact]
	public void FawnMovesOnFromChapelToSuiteAndTheThugMugsLarry()
	{
		TestGame.NewGame();

		// Fawn has left the disco for the chapel
		GameVariables.GetInstance().UpdateInt(eGameVariable.FawnLocation, 1);
		NPCFawnChapel chapel = StoryScenes.EnterChapel();
		Assert.True(chapel.m_Fawn.activeSelf);
		Assert.NotNull(GameObject.Find("Preacher"));
		StoryScenes.RunScript(chapel, "Exit");
		Assert.Equal(2, GameVariables.GetInstance().GetInt(eGameVariable.FawnLocation));

		// The honeymoon suite: the fight cloud, Larry tied to the bed, and Fawn leaves with his money
		NPCFawnSuite suite = StoryScenes.EnterSuite();
		Assert.True(suite.m_Fawn.activeSelf);
		StoryScenes.RunScript(suite, "StartFightCloud");
		EngineHost.RunSeconds(9.0f);
		Assert.True(GameVariables.GetInstance().GetBool(eGameVariable.TiedUp));
		Assert.NotNull(GameObject.Find("LarryTiedUp"));
		Assert.Equal("Fawn ties you to the bed.", StoryScenes.ShownText());
		StoryScenes.Dismiss();
		StoryScenes.RunScript(suite, "Exit");

		Assert.Equal(3, GameVariables.GetInstance().GetInt(eGameVariable.FawnLocation));
		Assert.Equal(5, StoryScenes.Money());

		// The muggers' alley: the thug catches Larry, fights him and runs off the screen; then his dialogue, the
		// input back
		NPCThug thug = StoryScenes.EnterMuggersAlley();
		StoryScenes.RunScript(thug, "StartChase");
		Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() != null, 15.0f));
		Assert.Equal("The thug took everything.", StoryScenes.ShownText());
		Assert.False(GameManager.GetInstance().IsBlockInputActive());
	}

	[Fact]
	public void BedroomSecretRoomAndAquariumAnswerLarry()
	{
		TestGame.NewGame();
		StoryScenes.EnterBedroom();
		BedroomLamp lamp = Object.FindObjectOfType(typeof(BedroomLamp)) as BedroomLamp;
		BedroomCloset closet = Object.FindObjectOfType(typeof(BedroomCloset)) as BedroomCloset;
		Assert.False(lamp.m_LampGlow.activeSelf);

		StoryScenes.RunScript(closet, "Open");
		Assert.True(closet.m_ClosetDoorOpen.activeSelf);
		StoryScenes.RunScript(lamp, "TurnOn", eGameVariable.LampOn);
		Assert.True(lamp.m_LampGlow.activeSelf);

		// The secret room: the cabinet unlocks, the remote changes the channel
		SecretRoomTV tv = StoryScenes.EnterSecretRoom();
		SecretRoomCabinet cabinet = Object.FindObjectOfType(typeof(SecretRoomCabinet)) as SecretRoomCabinet;
		Assert.True(cabinet.m_CabinetDoorsClosed.activeSelf);
		StoryScenes.RunScript(cabinet, "Unlock");
		StoryScenes.RunScript(tv, "ClickRemote");
		EngineHost.RunSeconds(2.0f);

		Assert.True(cabinet.m_CabinetDoorsOpen.activeSelf);
		Assert.False(cabinet.m_CabinetDoorsClosed.activeSelf);
		Assert.True(tv.m_TVGlow.activeSelf);
		Assert.True(tv.m_TVMusic[0].GetAudioSource().isPlaying);

		// Back in the bedroom the lamp is still on
		StoryScenes.EnterBedroom();
		lamp = Object.FindObjectOfType(typeof(BedroomLamp)) as BedroomLamp;
		Assert.True(lamp.m_LampGlow.activeSelf);

		// The aquarium: a click on the whale under water, in the middle of the room, reaches him and not the
		// closed inventory
		StoryScenes.EnterAquarium();
		PlayRoom.ClickVerb("SelectLook", Vector3.zero);
		Assert.Equal("The whale sleeps under the water.", StoryScenes.ShownText());
	}
}

// The story rooms as their scenes hold them, and the player's part in them
static class StoryScenes
{
	// ---- the casino machines ----

	// The blackjack table: the machine with its sounds, cards, texts, glows and EZ GUI buttons. The seed is
	// set as the scene loads, so the shuffle the machine makes as it starts is known.
	public static BlackJackMachineManager EnterBlackjack(int seed)
	{
		BlackJackMachineManager machine = null;
		TestGame.EnterRoom("Room320Blackjack", () =>
		{
			Scenes.MainCamera();
			GameObject go = new GameObject("BlackJackMachine");
			go.AddComponent<BlackJackMachineSFXManager>();
			machine = go.AddComponent<BlackJackMachineManager>();
			machine.m_CardPrefab = SpritePrefab("Card", "BlackJackCard");
			machine.m_FlippedCardPrefab = SpritePrefab("FlippedCard", "FlippedCard");
			machine.m_CardTexArray = new Texture2D[] { Scenes.Art("Clubs"), Scenes.Art("Diamonds"), Scenes.Art("Hearts"), Scenes.Art("Spades") };
			machine.m_ScreenTint = Scenes.Sprite(go, "ScreenTint");
			machine.m_BlackJackTextArray = new GameObject[] { Text(go, "BetText"), Text(go, "LarryText"), Text(go, "SplitText"), Text(go, "MoneyText"), Text(go, "OverlayText") };
			machine.m_BetUpButton = MachineButton(go, "BetUpButton", machine, "BetUp", out machine.m_BetUpGlow);
			machine.m_BetDownButton = MachineButton(go, "BetDownButton", machine, "BetDown", out machine.m_BetDownGlow);
			machine.m_DealButton = MachineButton(go, "DealButton", machine, "Deal", out machine.m_DealGlow);
			machine.m_StayButton = MachineButton(go, "StayButton", machine, "Stay", out machine.m_StayGlow);
			machine.m_SplitButton = MachineButton(go, "SplitButton", machine, "Split", out machine.m_SplitGlow);
			machine.m_SurrenderButton = MachineButton(go, "SurrenderButton", machine, "Surrender", out machine.m_SurrenderGlow);
			machine.m_DoubleDownButton = MachineButton(go, "DoubleDownButton", machine, "DoubleDown", out machine.m_DoubleDownGlow);
			UnityEngine.Random.seed = seed;
		});

		// The machines take the verb Do, as the verb menu sets it
		PlayerController.GetInstance().SetVerbState(eVerbState.Do, true);
		return machine;
	}

	// The slot machine: the machine, its sound manager (found by name), the reels and the pay table
	public static SlotMachineManager EnterSlotMachine()
	{
		SlotMachineManager machine = null;
		TestGame.EnterRoom("Room321SlotMachine", () =>
		{
			Scenes.MainCamera();
			new GameObject("SFXManager").AddComponent<SlotMachineSFXManager>();
			GameObject go = new GameObject("SlotMachine");
			machine = go.AddComponent<SlotMachineManager>();
			machine.SpinWheelTexture = Scenes.Art("SpinWheel");
			machine.m_PayTableTexture = Scenes.Art("PayTable");
			machine.m_PayTable = SpritePrefab("PayTable", "Untagged");
			machine.SpinWheel = SpritePrefab("SpinWheel", "Untagged");
			machine.m_ScreenTint = Scenes.Sprite(go, "ScreenTint");
			machine.m_SlotTextArray = new GameObject[] { Text(go, "BetText"), Text(go, "MoneyText"), Text(go, "OverlayText") };
			machine.m_BetUpButton = MachineButton(go, "BetUpButton", machine, "BetUp", out machine.m_BetUpGlow);
			machine.m_BetDownButton = MachineButton(go, "BetDownButton", machine, "BetDown", out machine.m_BetDownGlow);
			machine.m_SpinButton = MachineButton(go, "SpinButton", machine, "Spin", out machine.m_SpinGlow);
			machine.m_PayTableButton = MachineButton(go, "PayTableButton", machine, "PayTable", out machine.m_PayTableGlow);
		});

		PlayerController.GetInstance().SetVerbState(eVerbState.Do, true);
		return machine;
	}

	// One of a machine's texts, by name
	public static string MachineText(MonoBehaviour machine, string name)
	{
		return machine.transform.Find(name).GetComponent<SpriteText>().Text;
	}

	static GameObject Text(GameObject parent, string name)
	{
		return Scenes.Label(parent, name, "").gameObject;
	}

	// A machine's button with the glow it lights while pressed
	static UIButton MachineButton(GameObject parent, string name, MonoBehaviour machine, string method, out GameObject glow)
	{
		UIButton button = Scenes.Button(parent, name, null, "");
		button.scriptWithMethodToInvoke = machine;
		button.methodToInvoke = method;
		glow = Scenes.Sprite(parent, name + "Glow").gameObject;
		return button;
	}

	static GameObject SpritePrefab(string name, string tag)
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		prefab.tag = tag;
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<SimpleSprite>();
		return prefab;
	}

	// ---- the buffet, the QuikMart, the bedroom and the secret room ----

	// The buffet's close-up: hidden glops, each in a hotspot that Do clears, and the hot sauce they hide
	public static void EnterBuffetCloseUp(int glops)
	{
		TestGame.EnterRoom("Room361BuffetCloseUp", () =>
		{
			Scenes.MainCamera();
			new GameObject("HiddenObjects").AddComponent<HiddenObjects>().m_ObjectCount = glops;
			for (int i = 0; i < glops; i++)
			{
				string name = "Glop" + (char)('A' + i);
				GameObject spot = Hotspot(name + "Spot", new Vector3(-6.0f + 4.0f * i, 0.0f, 0.0f));
				BuffetCloseUpGlop glop = Scenes.Child(spot, name).AddComponent<BuffetCloseUpGlop>();
				glop.m_SFXPickUp = Scenes.Sound(glop.gameObject, "SFXPickUp");
				Script(Branch<VerbOverrideDo>(spot, -1), glop, "Remove");
			}

			GameObject go = new GameObject("BuffetCloseUp");
			BuffetCloseUpHiddenObjects closeUp = go.AddComponent<BuffetCloseUpHiddenObjects>();
			closeUp.m_HotSauceInScene = Scenes.Child(go, "HotSauce");
			closeUp.m_HotSaucePrizePrefab = EngineHost.CreatePrefab("HotSaucePrize");
			Scenes.Panel(closeUp.m_HotSaucePrizePrefab);
			closeUp.m_SFXWin = Scenes.Sound(go, "SFXWin");
			closeUp.m_WinDialogue = Dialogue("WinDialogue");
			VerbOverrideBase win = Branch<VerbOverrideBase>(closeUp.m_WinDialogue, -1);
			Item(win, eInventoryItem.HotSauce, eInventoryItemState.InInventory);
			Line(win, "The hot sauce is yours.");
		});
	}

	// The QuikMart: the door (blocked while Larry carries something unpaid) and the clerk with his till
	public static NPCClerk EnterQuikMart()
	{
		NPCClerk clerk = null;
		TestGame.EnterRoom("Room510QuikMartInterior", () =>
		{
			LarryRoom();
			GameObject go = new GameObject("QuikMartInteriorDeath");
			QuikMartInteriorDeath death = go.AddComponent<QuikMartInteriorDeath>();
			death.m_ExitTransition = Hotspot("Exit", new Vector3(11.0f, -4.0f, 0.0f));
			death.m_ExitTransition.GetComponent<InteractiveObjects>().m_LoadSceneName = "Room500QuikMartExterior";
			death.m_ShopliftBlock = Hotspot("ShopliftBlock", new Vector3(11.0f, -4.0f, 0.0f));
			death.m_DeathDialogue = Dialogue("DeathDialogue");
			death.m_DeathMusic = Music(go, "DeathMusic");

			GameObject clerkObject = Hotspot("Clerk", new Vector3(4.0f, 0.0f, 0.0f));
			clerk = clerkObject.AddComponent<NPCClerk>();
			clerk.m_NPCAnimation = Animations(clerkObject, 7, 1.0f);
			clerk.m_MoneyPanel = Scenes.Panel(Scenes.Child(clerkObject, "MoneyPanel"));
			clerk.m_MoneyText = Scenes.Label(clerk.m_MoneyPanel.gameObject, "MoneyText", "");
			clerk.m_GunSmoke = Scenes.Child(clerkObject, "GunSmoke");
			clerk.m_NoPurchaseDialogue = Dialogue("NoPurchaseDialogue");
			Line(Branch<VerbOverrideBase>(clerk.m_NoPurchaseDialogue, -1), "You haven't bought anything.");
			clerk.m_CannotPayDialogue = Dialogue("CannotPayDialogue");
			Line(Branch<VerbOverrideBase>(clerk.m_CannotPayDialogue, -1), "You can't pay for that.");
			clerk.m_BreathSprayDialogue = Dialogue("BreathSprayDialogue");
			Line(Branch<VerbOverrideBase>(clerk.m_BreathSprayDialogue, -1), "Minty.");
			clerk.m_CanPayDialogue = Dialogue("CanPayDialogue");
			VerbOverrideBase pay = Branch<VerbOverrideBase>(clerk.m_CanPayDialogue, -1);
			Script(pay, clerk, "ShowTotalCost");
			Line(pay, "The clerk rings it up.");
			Script(pay, clerk, "HideTotalCost");
		});
		return clerk;
	}

	// The penthouse bedroom: the lamp and the closet
	public static void EnterBedroom()
	{
		TestGame.EnterRoom("Room370Bedroom", () =>
		{
			LarryRoom();
			GameObject lamp = Hotspot("Lamp", new Vector3(-8.0f, 0.0f, 0.0f));
			lamp.AddComponent<BedroomLamp>().m_LampGlow = Scenes.Child(lamp, "LampGlow");
			GameObject closetObject = Hotspot("Closet", new Vector3(8.0f, 0.0f, 0.0f));
			BedroomCloset closet = closetObject.AddComponent<BedroomCloset>();
			closet.m_ClosetDoorOpen = Scenes.Child(closetObject, "ClosetDoorOpen");
			closet.m_SFXOpen = Scenes.Sound(closetObject, "SFXOpen");
			closet.m_SFXClose = Scenes.Sound(closetObject, "SFXClose");
		});
	}

	// The secret room: the locked cabinet and the TV with its eight channels' music
	public static SecretRoomTV EnterSecretRoom()
	{
		SecretRoomTV tv = null;
		TestGame.EnterRoom("Room371SecretRoom", () =>
		{
			LarryRoom();
			Music(new GameObject("SecretRoomMusic"), "Music").m_PlayOnStart = true;
			GameObject cabinetObject = Hotspot("Cabinet", new Vector3(-8.0f, 0.0f, 0.0f));
			SecretRoomCabinet cabinet = cabinetObject.AddComponent<SecretRoomCabinet>();
			cabinet.m_CabinetDoorsClosed = Scenes.Child(cabinetObject, "CabinetDoorsClosed");
			cabinet.m_CabinetDoorsOpen = Scenes.Child(cabinetObject, "CabinetDoorsOpen");
			cabinet.m_SFXOpen = Scenes.Sound(cabinetObject, "SFXOpen");
			GameObject tvObject = Hotspot("TV", new Vector3(8.0f, 0.0f, 0.0f));
			tv = tvObject.AddComponent<SecretRoomTV>();
			tv.m_TVGlow = Scenes.Child(tvObject, "TVGlow");
			tv.m_SFXTVChangeChannel = Scenes.Sound(tvObject, "SFXTVChangeChannel");
			for (int i = 0; i < tv.m_TVMusic.Length; i++)
			{
				tv.m_TVMusic[i] = Music(tvObject, "TVMusic" + (i + 1));
			}
		});
		return tv;
	}

	// ---- the disco ----

	// The disco: Fawn (her script on a child of what it shows) with the places she walks to, the dance floor
	// with Larry's ten dance animations and Fawn's three, and her dialogue before and after the dance
	public static NPCFawnDisco EnterDisco()
	{
		NPCFawnDisco fawn = null;
		TestGame.EnterRoom("Room610DiscoInterior", () =>
		{
			LarryRoom();
			GameObject floor = new GameObject("DanceFloor");
			DiscoInteriorDance dance = floor.AddComponent<DiscoInteriorDance>();
			dance.m_DanceLarryPrefabs = new GameObject[10];
			for (int i = 0; i < dance.m_DanceLarryPrefabs.Length; i++)
			{
				dance.m_DanceLarryPrefabs[i] = Scenes.AnimationPrefab("LarryDance" + i, 0.2f);
			}
			dance.m_DanceFawnPrefabs = new GameObject[] { Scenes.AnimationPrefab("FawnFalling", float.PositiveInfinity),
				Scenes.AnimationPrefab("FawnRising", float.PositiveInfinity), Scenes.AnimationPrefab("FawnSolo", 0.5f) };
			dance.m_DanceMusic = Music(floor, "DanceMusic");
			dance.m_BackgroundMusic = Music(floor, "BackgroundMusic");
			dance.m_Particles = Scenes.Child(floor, "Particles");
			dance.m_Particles.AddComponent<ParticleSystem>();
			dance.m_FloorGlow = Scenes.Child(floor, "FloorGlow");
			dance.m_FloorColors = new GameObject[] { Scenes.Child(floor, "FloorRed"), Scenes.Child(floor, "FloorBlue") };

			GameObject fawnGroup = new GameObject("FawnGroup");
			fawn = Scenes.Child(fawnGroup, "FawnScript").AddComponent<NPCFawnDisco>();
			fawn.m_DanceScript = dance;
			dance.m_NPCFawnDisco = fawn;
			fawn.m_FawnWalk = Hotspot("Fawn", new Vector3(6.0f, -6.0f, 0.0f));
			fawn.m_FawnWalk.transform.parent = fawnGroup.transform;
			fawn.m_FawnCollider = fawn.m_FawnWalk.GetComponent<BoxCollider>();
			fawn.m_MoneyCollider = Hotspot("Money", new Vector3(7.0f, -4.0f, 0.0f)).GetComponent<BoxCollider>();
			fawn.m_FawnAnimations = Animations(fawn.m_FawnWalk, 7, 0.3f);
			fawn.m_FawnChair = Point("FawnChair", new Vector3(6.0f, -6.0f, 0.0f));
			fawn.m_FawnStartDance1 = Point("FawnStartDance1", new Vector3(4.0f, -6.0f, 0.0f));
			fawn.m_FawnStartDance2 = Point("FawnStartDance2", new Vector3(2.0f, -6.0f, 0.0f));
			fawn.m_FawnEndDance = Point("FawnEndDance", new Vector3(1.0f, -6.0f, 0.0f));
			fawn.m_LarryStartDance = Point("LarryStartDance", new Vector3(0.0f, -6.0f, 0.0f));
			fawn.m_LarryEndDance = Point("LarryEndDance", new Vector3(-1.0f, -6.0f, 0.0f));
			fawn.m_FawnDestinationObject = Point("FawnDestination", new Vector3(4.0f, -6.0f, 0.0f));
			fawn.m_FawnExitDestination = Point("FawnExit", new Vector3(14.0f, -6.0f, 0.0f));
			fawn.m_DanceDialogue = Dialogue("DanceDialogue");
			VerbOverrideBase ask = Branch<VerbOverrideBase>(fawn.m_DanceDialogue, 0);
			Line(ask, "Let's dance!");
			Script(ask, fawn, "DanceSequence");
			VerbOverrideBase after = Branch<VerbOverrideBase>(fawn.m_DanceDialogue, 1);
			Line(after, "You can dance!");
			Script(after, fawn, "Exit");
		});
		return fawn;
	}

	// ---- the cabaret, the rooftop, the bar, the street, the chapel and the honeymoon suite ----

	// The cabaret: the stage with its performers, curtains and balloons; the comedian's three sets and the
	// singer's song play 2 s a line.
	public static CabaretSetup EnterCabaret(string[] set1, string[] set2, string[] set3)
	{
		CabaretSetup cabaret = null;
		TestGame.EnterRoom("Room330Cabaret", () =>
		{
			LarryRoom();
			GameObject go = new GameObject("CabaretSetup");
			cabaret = go.AddComponent<CabaretSetup>();
			cabaret.m_Comedian = Scenes.Child(go, "Comedian");
			cabaret.m_Drummer = Scenes.Child(go, "Drummer");
			cabaret.m_Singer = Scenes.Child(go, "Singer");
			cabaret.m_HeliumTank = Scenes.Child(go, "HeliumTank");
			cabaret.m_Balloons = Scenes.Child(go, "Balloons");
			cabaret.m_SingleBalloon = Scenes.Child(go, "SingleBalloon");
			cabaret.m_Curtains = Scenes.Child(go, "Curtains");
			cabaret.m_CurtainLeft = Scenes.Child(go, "CurtainLeft").AddComponent<Animation>();
			cabaret.m_CurtainRight = Scenes.Child(go, "CurtainRight").AddComponent<Animation>();
			cabaret.m_SFXCurtain = Scenes.Sound(go, "SFXCurtain");
			cabaret.m_ComedianSet1 = Show(go, "ComedianSet1", set1);
			cabaret.m_ComedianSet2 = Show(go, "ComedianSet2", set2);
			cabaret.m_ComedianSet3 = Show(go, "ComedianSet3", set3);
			cabaret.m_SingerSong = Show(go, "SingerSong", new string[] { "La la la.", "La la la la." });

			// The song is voiced: four seconds, her lines a second and three seconds in
			cabaret.m_SingerSong.m_AudioPlayer = Scenes.MusicPlayer(cabaret.m_SingerSong.gameObject, "SingerVoice");
			EngineHost.SetClipLength(cabaret.m_SingerSong.m_AudioPlayer.m_AudioClip, 4.0f);
			cabaret.m_SingerSong.m_DialogueLinesList[0].startShowTime = 1.0f;
			cabaret.m_SingerSong.m_DialogueLinesList[1].startShowTime = 3.0f;
			cabaret.m_AfterInterruptDialogue = Dialogue("AfterInterruptDialogue");
		});
		return cabaret;
	}

	// A performer's lines, each shown by the text the AutoDialogue makes from its prefab
	static AutoDialogue Show(GameObject stage, string name, string[] lines)
	{
		AutoDialogue show = Scenes.Child(stage, name).AddComponent<AutoDialogue>();
		show.m_AutoTextDisplayPrefab = EngineHost.CreatePrefab("AutoTextDisplay");
		show.m_AutoTextDisplayPrefab.AddComponent<SpriteText>();
		Scenes.Sprite(show.m_AutoTextDisplayPrefab, "Background");
		show.m_TextPosition = Scenes.Child(show.gameObject, "TextPosition");
		show.m_TextMaxWidth = 10.0f;
		show.m_DialogueLinesList = new AutoDialogue.DialogueLine[lines.Length];
		for (int i = 0; i < lines.Length; i++)
		{
			show.m_DialogueLinesList[i] = new AutoDialogue.DialogueLine();
			show.m_DialogueLinesList[i].showText = lines[i];
		}
		return show;
	}

	// The rooftop: the hot tub with Larry's, Eve's and her bubbles' animations, and Al with his fireworks
	public static RooftopHotTub EnterRooftop()
	{
		RooftopHotTub hotTub = null;
		TestGame.EnterRoom("Room380Rooftop", () =>
		{
			LarryRoom();
			GameObject go = Hotspot("HotTub", new Vector3(4.0f, -4.0f, 0.0f));
			hotTub = go.AddComponent<RooftopHotTub>();
			hotTub.m_LarryDressDestinationObject = Scenes.Child(go, "LarryDressDestination");
			hotTub.m_LarryNakedCollision = Scenes.Child(go, "LarryNakedCollision");
			hotTub.m_LarryClothesCollision = Scenes.Child(go, "LarryClothesCollision");
			hotTub.m_LarryInHotTubCollision = Scenes.Child(go, "LarryInHotTubCollision");
			hotTub.m_ValveCollider = Hotspot("Valve", new Vector3(8.0f, -4.0f, 0.0f)).GetComponent<BoxCollider>();
			hotTub.m_LarryDressAnimations = Animations(Scenes.Child(go, "LarryDress"), 5, 0.2f);
			hotTub.m_LarryHotTubAnimations = Animations(Scenes.Child(go, "LarryHotTub"), 8, 0.2f);
			hotTub.m_EveAnimations = Animations(Scenes.Child(go, "Eve"), 3, 0.2f);
			hotTub.m_EveBubbleAnimations = Animations(Scenes.Child(go, "EveBubbles"), 3, 0.2f);

			GameObject al = Hotspot("Al", new Vector3(-8.0f, 0.0f, 0.0f));
			NPCAl npcAl = al.AddComponent<NPCAl>();
			npcAl.m_NPCAnimation = Animations(al, 3, 1.0f);
			npcAl.m_MusicalNotes = Scenes.Child(al, "MusicalNotes");
			npcAl.m_GameEndingMusic = Music(al, "GameEndingMusic");
			for (int i = 0; i < 4; i++)
			{
				npcAl.m_Fireworks[i] = Scenes.Child(al, "Fireworks" + i);
				npcAl.m_SFXFireworks[i] = Scenes.Sound(al, "SFXFireworks" + i);
			}
			npcAl.m_FinaleDialogue = Dialogue("FinaleDialogue");
			VerbOverrideBase finale = Branch<VerbOverrideBase>(npcAl.m_FinaleDialogue, -1);
			NpcAnimation(finale, npcAl.m_NPCAnimation, 0);
			Line(finale, "Al takes out his sax.");
			Script(finale, npcAl, "EndGame");
			npcAl.m_EndGameDialogue = Dialogue("EndGameDialogue");
			Line(Branch<VerbOverrideBase>(npcAl.m_EndGameDialogue, -1), "The end.");
			hotTub.m_NPCAl = npcAl;
		});
		return hotTub;
	}

	// The alley behind the bar: the fire escape Larry ties a bungee cord to, and the window he may break
	public static BarAlleyBungee EnterBarAlley()
	{
		BarAlleyBungee bungee = null;
		TestGame.EnterRoom("Room110BarAlley", () =>
		{
			LarryRoom();
			GameObject go = Hotspot("FireEscape", new Vector3(-8.0f, 0.0f, 0.0f));
			bungee = go.AddComponent<BarAlleyBungee>();
			bungee.m_BungeeDialogue = Dialogue("BungeeDialogue");
			bungee.m_CancelDialogue = Dialogue("CancelDialogue");
			bungee.m_LarryTiedCollision = Scenes.Child(go, "LarryTiedCollision");
			bungee.m_BungeeCord = Scenes.Child(go, "BungeeCord");
			bungee.m_LarryBungeeAnimation = Animations(Scenes.Child(go, "LarryBungee"), 2, 1.0f);
			bungee.m_Window = Scenes.Child(go, "Window");
			bungee.m_BrokenWindow = Scenes.Child(go, "BrokenWindow");
		});
		return bungee;
	}

	// Lefty's toilet: Larry sits down, farts, and gets off when the player clicks away
	public static BarToiletUsing EnterBarToilet()
	{
		BarToiletUsing toilet = null;
		TestGame.EnterRoom("Room120BarToilet", () =>
		{
			LarryRoom();
			GameObject go = Hotspot("Toilet", new Vector3(-8.0f, -3.0f, 0.0f));
			toilet = go.AddComponent<BarToiletUsing>();
			toilet.m_SFXFart = Scenes.Sound(go, "SFXFart");
			toilet.m_NPCAnimation = Animations(Scenes.Child(go, "LarryOnToilet"), 2, 1.0f);
			toilet.m_LarryOnToiletCollision = Scenes.Child(go, "LarryOnToiletCollision");
			toilet.m_GetOffToiletDialogue = Dialogue("GetOffToiletDialogue");
			VerbOverrideBase getOff = Branch<VerbOverrideBase>(toilet.m_GetOffToiletDialogue, -1);
			Line(getOff, "You get off the toilet.");
			Script(getOff, toilet, "OffToilet");
			Script(getOff, toilet, "DoNextAction");
		});
		return toilet;
	}

	// A street: the NPCs that may come by (the appleman, the cat, the dog and the bum), from their prefabs
	public static ExteriorNPCs EnterStreet()
	{
		ExteriorNPCs npcs = null;
		TestGame.EnterRoom("Room300CasinoExterior", () =>
		{
			LarryRoom();
			GameObject go = new GameObject("ExteriorNPCs");
			npcs = go.AddComponent<ExteriorNPCs>();
			npcs.m_ApplemanSpawnPoint = Point("ApplemanSpawnPoint", new Vector3(14.0f, -6.0f, 0.0f));
			npcs.m_ApplemanStopPoint = Point("ApplemanStopPoint", new Vector3(4.0f, -6.0f, 0.0f));
			npcs.m_CatSpawnPoint = Point("CatSpawnPoint", new Vector3(-14.0f, -7.0f, 0.0f));
			npcs.m_CatStopPoint = Point("CatStopPoint", new Vector3(-8.0f, -7.0f, 0.0f));
			npcs.m_CatExitPoint = Point("CatExitPoint", new Vector3(14.0f, -7.0f, 0.0f));
			npcs.m_DogSpawnPoint = Point("DogSpawnPoint", new Vector3(14.0f, -6.0f, 0.0f));
			npcs.m_DogExitPoint = Point("DogExitPoint", new Vector3(-14.0f, -6.0f, 0.0f));
			npcs.m_BumSpawnPoint = Point("BumSpawnPoint", new Vector3(-14.0f, -6.0f, 0.0f));
			npcs.m_BumStopPoint = Point("BumStopPoint", new Vector3(-9.0f, -6.0f, 0.0f));

			npcs.m_ApplemanPrefab = NpcPrefab("Appleman");
			NPCAppleman appleman = npcs.m_ApplemanPrefab.AddComponent<NPCAppleman>();
			appleman.m_ApplemanAnimations = Animations(npcs.m_ApplemanPrefab, 4, 1.0f);
			appleman.m_ApplemanCollider = npcs.m_ApplemanPrefab.GetComponent<BoxCollider>();
			appleman.m_IntroDialogue = Dialogue("ApplemanIntroDialogue", npcs.m_ApplemanPrefab);
			appleman.m_AfterListDialogue = Dialogue("ApplemanAfterListDialogue", npcs.m_ApplemanPrefab);
			appleman.m_ScrollingTextPrefab = ScrollingTextPrefab();

			npcs.m_CatPrefab = NpcPrefab("Cat");
			NPCCat cat = npcs.m_CatPrefab.AddComponent<NPCCat>();
			cat.m_CatAnimations = Animations(npcs.m_CatPrefab, 4, 1.0f);
			cat.m_CatCollider = npcs.m_CatPrefab.GetComponent<BoxCollider>();

			npcs.m_DogPrefab = NpcPrefab("Dog");
			NPCDog dog = npcs.m_DogPrefab.AddComponent<NPCDog>();
			dog.m_DogAnimations = Animations(npcs.m_DogPrefab, 2, 1.0f);
			dog.m_LarryDogAnimations = Animations(Scenes.Child(npcs.m_DogPrefab, "LarryDog"), 1, 1.0f);
			dog.m_IntroDialogue = Dialogue("DogIntroDialogue", npcs.m_DogPrefab);
			Line(Branch<VerbOverrideBase>(dog.m_IntroDialogue, -1), "A dog trots up.");
			dog.m_PeeDialogue = Dialogue("DogPeeDialogue", npcs.m_DogPrefab);
			Line(Branch<VerbOverrideBase>(dog.m_PeeDialogue, -1), "The dog pees on your leg.");

			npcs.m_BumPrefab = NpcPrefab("Bum");
			NPCBum bum = npcs.m_BumPrefab.AddComponent<NPCBum>();
			bum.m_BumAnimations = Animations(npcs.m_BumPrefab, 7, 1.0f);
			bum.m_BumCollider = npcs.m_BumPrefab.GetComponent<BoxCollider>();
			bum.m_IntroDialogue = Dialogue("BumIntroDialogue", npcs.m_BumPrefab);
			bum.m_MoneyDialogue = Dialogue("BumMoneyDialogue", npcs.m_BumPrefab);
			VerbOverrideBase money = Branch<VerbOverrideBase>(bum.m_MoneyDialogue, -1);
			Line(money, "The bum hands you a few dollars.");
			VariableUpdate give = new VariableUpdate();
			give.varID = eGameVariable.TotalMoney;
			give.setVarStatus = eSetVariableStatus.AddToInteger;
			give.varInt = 5;
			money.m_UpdateAtEndList.Add(give);
		});
		return npcs;
	}

	static GameObject Point(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	static GameObject NpcPrefab(string name)
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		prefab.AddComponent<BoxCollider>().size = new Vector3(2.0f, 4.0f, 0.1f);
		prefab.AddComponent<InteractiveObjects>();
		return prefab;
	}

	// The scrolling list of names (the plaque, the appleman's list)
	public static GameObject ScrollingTextPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("ScrollingText");
		Scenes.Panel(prefab);
		ScrollingTextDisplay display = prefab.AddComponent<ScrollingTextDisplay>();
		display.m_List = Scenes.Child(prefab, "List").AddComponent<UIScrollList>();
		display.m_ListRowPrefab = EngineHost.CreatePrefab("ScrollingTextRow");
		display.m_ListRowPrefab.AddComponent<UIListItem>();
		display.m_BGHorizontal = Scenes.Child(prefab, "BGHorizontal");
		display.m_BGVertical = Scenes.Child(prefab, "BGVertical");
		return prefab;
	}

	// The wedding chapel: Fawn, and the preacher (his script on a child of what it shows)
	public static NPCFawnChapel EnterChapel()
	{
		NPCFawnChapel chapel = null;
		TestGame.EnterRoom("Room410QuikiWedInterior", () =>
		{
			LarryRoom();
			Scenes.Child(Hotspot("Preacher", new Vector3(0.0f, 0.0f, 0.0f)), "PreacherScript").AddComponent<NPCPreacher>();
			chapel = new GameObject("FawnChapel").AddComponent<NPCFawnChapel>();
			chapel.m_Fawn = Hotspot("Fawn", new Vector3(3.0f, -5.0f, 0.0f));
			chapel.m_BoxCollider = chapel.m_Fawn.GetComponent<BoxCollider>();
			chapel.m_NPCAnimation = Animations(chapel.m_Fawn, 2, 1.0f);
			chapel.m_ExitDestinationObject = Point("FawnExit", new Vector3(3.0f, -9.0f, 0.0f));
			chapel.m_FawnIntroDialogue = Dialogue("FawnIntroDialogue");
		});
		return chapel;
	}

	// The honeymoon suite: Fawn and her dialogue's four parts, her fight cloud, and Larry tied to the bed
	public static NPCFawnSuite EnterSuite()
	{
		NPCFawnSuite suite = null;
		TestGame.EnterRoom("Room366HoneymoonSuite", () =>
		{
			LarryRoom();
			GameObject tiedUp = new GameObject("HoneymoonSuiteTiedUp");
			tiedUp.AddComponent<HoneymoonSuiteTiedUp>().m_LarryTiedUp = Scenes.Child(tiedUp, "LarryTiedUp");
			tiedUp.transform.Find("LarryTiedUp").gameObject.SetActive(false);

			GameObject go = new GameObject("FawnSuite");
			suite = go.AddComponent<NPCFawnSuite>();
			suite.m_Fawn = Hotspot("Fawn", new Vector3(3.0f, -5.0f, 0.0f));
			suite.m_BoxCollider = suite.m_Fawn.GetComponent<BoxCollider>();
			suite.m_NPCAnimation = Animations(suite.m_Fawn, 12, 1.0f);
			suite.m_ExitDestinationObject = Point("FawnExit", new Vector3(12.0f, -5.0f, 0.0f));
			suite.m_TieUpDialogue = Dialogue("TieUpDialogue");
			string[] lines = { "Fawn pours the wine.", "Fawn ties you to the bed.", "Fawn finds your wallet.", "Fawn waves goodbye." };
			for (int i = 0; i < lines.Length; i++)
			{
				Line(Branch<VerbOverrideBase>(suite.m_TieUpDialogue, i), lines[i]);
			}
			suite.m_FightCloudScript = Cloud(go);
		});
		return suite;
	}

	// The backstage aquarium: the whale under water, as a new game finds him, with his blowhole and the ambergris
	public static void EnterAquarium()
	{
		TestGame.EnterRoom("Room700BackstageAquarium", () =>
		{
			LarryRoom();
			GameObject go = Hotspot("Whale", new Vector3(0.0f, 6.0f, 0.0f));
			NPCWhale whale = go.AddComponent<NPCWhale>();
			whale.m_Whale = go;
			whale.m_WhaleCollider = go.GetComponent<BoxCollider>();
			whale.m_WhaleAnimations = Animations(go, 3, 1.0f);
			whale.m_Blowhole = Scenes.Child(go, "Blowhole");
			whale.m_Ambergris = Scenes.Child(go, "Ambergris");
			Scenes.Override<VerbOverrideLook>(go, PlayRoom.Text("The whale sleeps under the water."));
		});
	}

	// The muggers' alley: the thug (his walking sprite on his NavMeshAgent), his fight cloud, the points he comes
	// from, fights at and leaves by, and Larry's death dialogue
	public static NPCThug EnterMuggersAlley()
	{
		NPCThug thug = null;
		TestGame.EnterRoom("Room170MuggersAlley", () =>
		{
			LarryRoom();
			GameObject go = new GameObject("Thug");
			thug = go.AddComponent<NPCThug>();
			thug.m_ThugScript = Scenes.Child(go, "ThugScript");
			thug.m_NavAgent = thug.m_ThugScript.AddComponent<NavMeshAgent>();
			thug.m_ThugScript.AddComponent<UIBistateInteractivePanel>();
			thug.m_ThugWalkingPrefab = Scenes.AnimationPrefab("ThugWalking", 1.0f);
			thug.m_FightCloud = Cloud(go).gameObject;
			thug.m_CloudTargetPoint = Point("CloudTargetPoint", new Vector3(-4.0f, -3.0f, 0.0f));
			thug.m_SpawnPoint = Point("ThugSpawnPoint", new Vector3(12.0f, -6.0f, 0.0f));
			thug.m_FightPoint = Point("ThugFightPoint", new Vector3(0.0f, -6.0f, 0.0f));
			thug.m_ExitPoint = Point("ThugExitPoint", new Vector3(12.0f, -9.0f, 0.0f));
			thug.m_DeathDialogue = Dialogue("DeathDialogue");
			Line(Branch<VerbOverrideBase>(thug.m_DeathDialogue, -1), "The thug took everything.");
			thug.m_LarryAnimations = Animations(Scenes.Child(go, "LarryDying"), 1, 1.0f);
			thug.m_InteractiveObjects = Scenes.Child(go, "InteractiveObjects");
		});
		return thug;
	}

	// A fight cloud: its animation and its sound
	static FightCloud Cloud(GameObject parent)
	{
		GameObject go = Scenes.Child(parent, "FightCloud");
		FightCloud cloud = go.AddComponent<FightCloud>();
		cloud.m_FightCloudPrefab = EngineHost.CreatePrefab("FightCloudAnimation");
		cloud.m_FightCloudPrefab.AddComponent<SuperSprite>();
		cloud.m_FightCloudSFX = Scenes.Sound(go, "FightCloudSFX");
		return cloud;
	}

	// Sets a float of the game's state, as a dialogue's variable update does
	public static void UpdateFloat(eGameVariable variable, float value)
	{
		VariableUpdate update = new VariableUpdate();
		update.varID = variable;
		update.setVarStatus = eSetVariableStatus.SetFloat;
		update.varFloat = value;
		GameVariables.GetInstance().UpdateVariableStatus(update);
	}

	// ---- the pieces rooms are made of ----

	// A room Larry walks into: the camera, a floor, his spawn point for the room he comes from and his scaling
	public static void LarryRoom()
	{
		LarrySpawnPoint spawn = Scenes.Room100BarExteriorScene();
		spawn.m_LastSceneName = GameVariables.GetInstance().GetString(eGameVariable.LastSceneName);
	}

	// Something to click on in the room
	public static GameObject Hotspot(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = new Vector3(2.0f, 2.0f, 0.1f);
		go.AddComponent<InteractiveObjects>();
		return go;
	}

	// A dialogue as the scene (or a prefab, under it) holds it: its first valid verb override runs its actions
	public static GameObject Dialogue(string name, GameObject parent = null)
	{
		GameObject go = (parent != null) ? Scenes.Child(parent, name) : new GameObject(name);
		go.AddComponent<InteractiveObjects>();
		return go;
	}

	// One verb override of it: valid when RandomNumber is the value given (-1: always)
	public static T Branch<T>(GameObject go, int randomNumber) where T : VerbOverrideBase
	{
		T branch = go.AddComponent<T>();
		if (randomNumber >= 0)
		{
			VariableCheck check = new VariableCheck();
			check.varID = eGameVariable.RandomNumber;
			check.checkVarStatus = eCheckVariableStatus.IntEquals;
			check.varInt = randomNumber;
			branch.m_CheckVarStatusList.Add(check);
		}
		return branch;
	}

	public static void Line(VerbOverrideBase branch, string text)
	{
		branch.AddShowText(text, eTextSpeaker.Narrator);
	}

	public static void Script(VerbOverrideBase branch, MonoBehaviour script, string function)
	{
		branch.m_VerbActionsList.Add(Scenes.Script(script, function));
	}

	// An NPC animation the dialogue waits for (the input blocked meanwhile)
	public static void NpcAnimation(VerbOverrideBase branch, NPCAnimation animations, int index)
	{
		VerbOverrideBase.VerbAction action = new VerbOverrideBase.VerbAction();
		action.interactionType = VerbOverrideBase.eVerbAction.AnimationForNPC;
		action.npcAnimation = animations;
		action.animIndex = index;
		branch.m_VerbActionsList.Add(action);
	}

	public static void Item(VerbOverrideBase branch, eInventoryItem item, eInventoryItemState state)
	{
		branch.m_VerbActionsList.Add(PlayRoom.Item(item, state));
	}

	// Runs a scene script's method as a dialogue's RunScript action does (Invoke, at the next frame),
	// setting the flags the dialogue sets as it starts; a few frames for what the method starts
	public static void RunScript(MonoBehaviour script, string function, params eGameVariable[] setTrue)
	{
		GameObject go = Dialogue("Run" + function);
		VerbOverrideBase branch = Branch<VerbOverrideBase>(go, -1);
		foreach (eGameVariable variable in setTrue)
		{
			VariableUpdate update = new VariableUpdate();
			update.varID = variable;
			update.setVarStatus = eSetVariableStatus.SetBoolToTrue;
			branch.m_UpdateAtStartList.Add(update);
		}
		Script(branch, script, function);
		GameManager.GetInstance().DoVerbOverrideBase(go);
		EngineHost.RunSeconds(0.2f);
	}

	// An NPC's animations as the inspector lists them: a SuperSprite each, playing for the seconds given
	public static NPCAnimation Animations(GameObject go, int count, float seconds)
	{
		NPCAnimation animations = go.AddComponent<NPCAnimation>();
		animations.m_AnimationPrefabList = new List<NPCAnimation.AnimationPrefabData>();
		animations.m_AnimationList = new List<NPCAnimation.AnimationData>();
		for (int i = 0; i < count; i++)
		{
			NPCAnimation.AnimationData data = new NPCAnimation.AnimationData();
			data.m_SuperSprite = Scenes.Child(go, go.name + "Animation" + i).AddComponent<SuperSprite>();
			data.m_SuperSprite.animations = new SuperSpriteAnim[] { new SuperSpriteAnim() };
			data.m_SuperSprite.animations[0].length = seconds;
			data.m_AnimationType = NPCAnimation.eAnimationType.Special;
			animations.m_AnimationList.Add(data);
		}
		return animations;
	}

	// Music the scene plays on demand
	public static AudioPlayer Music(GameObject parent, string name)
	{
		GameObject go = Scenes.Child(parent, name);
		AudioSource source = go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.loop = true;
		AudioPlayer player = go.AddComponent<AudioPlayer>();
		player.m_AudioClip = AudioClip.Create(name, 0, 1, 44100, false, false);
		return player;
	}

	// Runs frames until the condition holds, for the seconds given at most
	public static bool WaitFor(System.Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 30.0f && !condition(); i++)
		{
			EngineHost.Frame();
		}
		return condition();
	}

	// The text on the screen, if any
	public static string ShownText()
	{
		TextDisplay textDisplay = TextDisplay.GetInstance();
		return textDisplay.IsActive() ? textDisplay.m_Text.Text : null;
	}

	// A click that puts the text away, and a moment for what comes next
	public static void Dismiss()
	{
		Assert.NotNull(ShownText());
		Program.MouseClick(TestGame.ScreenMiddle);
		EngineHost.RunSeconds(0.2f);
	}

	// A click on an object of the room with the verb set, and a moment for what it starts
	public static void ClickOn(string name)
	{
		Program.MouseClick(Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position));
		EngineHost.RunSeconds(0.2f);
	}

	public static int Money()
	{
		return GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney);
	}

	public static void Click(string name)
	{
		Assert.True(Program.Click(name), "No button " + name + " on the screen:\n" + Program.Describe());
	}
}
