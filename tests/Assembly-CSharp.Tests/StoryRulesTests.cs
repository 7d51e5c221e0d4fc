using UnityEngine;
using Xunit;

// The rules the story tests rest on: blackjack, the slot machine, the buffet's hidden objects, the cabaret's
// show, the bungee cord and the rooftop finale's achievements
public class StoryRulesTests
{
	// ---- blackjack: each seed shuffles the deck the machine starts with; cards go Larry, dealer (hole card),
	// Larry, dealer (up card), then in order. A bet of 10 out of 94. "Deal" hits once a hand is dealt. ----

	// Deals the first hand (the first Deal puts the rules away) and plays the actions; the money won or lost
	static int PlayBlackjack(int seed, string actions, out BlackJackMachineManager machine)
	{
		TestGame.NewGame();
		machine = StoryScenes.EnterBlackjack(seed);
		StoryScenes.Click("DealButton");
		int before = StoryScenes.Money();
		StoryScenes.Click("DealButton");
		foreach (string action in actions.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			StoryScenes.Click(action + "Button");
		}
		return StoryScenes.Money() - before;
	}

	[Theory]
	[InlineData(125, "", "7/17")]		// ace and 6: hard and soft totals
	[InlineData(1571, "Deal", "17")]	// ace, 6 and king: the soft total is over, the hard one counts
	[InlineData(18, "Deal,Split", "18")]	// 4 and 4 take a 10: a pair hit once no longer splits
	public void BlackjackScoresLarrysHand(int seed, string actions, string score)
	{
		BlackJackMachineManager machine;
		PlayBlackjack(seed, actions, out machine);

		Assert.Equal(score, StoryScenes.MachineText(machine, "LarryText"));
	}

	[Theory]
	[InlineData(5847, "Stay", 10, "14,36")]			// 20 against 18
	[InlineData(53, "Stay", -10, "14,37")]			// 17 against 20
	[InlineData(6, "Stay", 0, "14,40")]			// 18 against 18
	[InlineData(815, "Stay", 10, "14,36")]			// 18; the dealer draws to 16 and busts
	[InlineData(82, "Deal", -10, "14,31")]			// 16 hits a queen
	[InlineData(59, "", 15, "14,34")]				// blackjack pays 3 to 2
	[InlineData(409, "", 0, "14,40")]				// blackjack against the dealer's blackjack
	[InlineData(154, "Deal,Deal,Deal,Deal", 10, "14,36")]	// six cards without going over win
	public void BlackjackSettlesTheHand(int seed, string actions, int won, string text)
	{
		BlackJackMachineManager machine;

		Assert.Equal(won, PlayBlackjack(seed, actions, out machine));
		Assert.StartsWith(LocalizationManager.LocalizeString("<stringid:" + text + ">"), StoryScenes.MachineText(machine, "OverlayText"));
	}

	[Theory]
	[InlineData(7254, 20, "21")]		// 6 and 5 draw a king against 18: twice the bet won
	[InlineData(2559, -20, "17")]		// 5 and 5 draw a 7; the dealer draws to 21: twice the bet lost
	[InlineData(562, 0, "13")]		// 8 and 5 can't double down: no card
	public void BlackjackDoublesDownOnTenOrEleven(int seed, int won, string score)
	{
		BlackJackMachineManager machine;

		Assert.Equal(won, PlayBlackjack(seed, "DoubleDown", out machine));
		Assert.Equal(score, StoryScenes.MachineText(machine, "LarryText"));
	}

	[Theory]
	[InlineData(119794, "Split,Stay,Stay,Stay", 20)]	// queen and 10 split: 18 and 20 against 17, each wins its bet
	[InlineData(20896, "Split,Stay,Stay,Stay", 20)]	// queen and jack split: 20 and 21 (jack, ace) against 19, each wins its bet
	[InlineData(45891, "Split,Stay", -10)]				// 3 and queen don't split: one hand, 13 against 18
	[InlineData(107, "Split,Deal,Deal", -20)]			// 10 and jack split: 14 and 15 each hit and bust, each loses its bet
	[InlineData(2866, "Split,Stay,DoubleDown,Stay,Stay", -20)]	// 5 and 5 split: 11 stood doesn't double down as 15 plays; both lose to 20
	[InlineData(30904, "Split,Stay,Stay,DoubleDown,Stay", -20)]	// 7 and 7 split: 17 and 11 against 18; 11 doesn't double down once the dealer has played
	public void BlackjackSplitsAPairIntoTwoHands(int seed, string actions, int won)
	{
		BlackJackMachineManager machine;

		Assert.Equal(won, PlayBlackjack(seed, actions, out machine));
	}

	[Theory]
	[InlineData(45891, "Surrender", -5)]				// two cards against a 9: half the bet back
	[InlineData(45891, "Deal,Surrender", 0)]			// not after a hit
	public void BlackjackSurrendersForHalfTheBet(int seed, string actions, int won)
	{
		BlackJackMachineManager machine;

		Assert.Equal(won, PlayBlackjack(seed, actions, out machine));
	}

	[Theory]
	[InlineData(19, -5)]	// the dealer's ace has a queen under it: the insurance pays half the bet, the bet is lost and the hand ends
	[InlineData(90, -5)]	// a 5 under it: the insurance is lost and the hand goes on
	public void BlackjackInsuranceAgainstTheDealersAce(int seed, int won)
	{
		BlackJackMachineManager machine;

		Assert.Equal(won, PlayBlackjack(seed, "Deal", out machine));
	}

	// ---- the slot machine: each seed decides the three reels of the next spin; a bet of 10 out of 94 ----

	[Theory]
	[InlineData(22, 4)]		// cherry, cherry, cherry
	[InlineData(1, 2)]		// cherry, cherry, bell
	[InlineData(3, 1)]		// cherry, seven, bar: the stake back
	[InlineData(74, 4)]		// bell, bell, bell
	[InlineData(9, 2)]		// bell, bell, cherry
	[InlineData(402, 5)]	// seven, seven, seven
	[InlineData(27, 3)]		// seven, seven, bell
	[InlineData(79, 7)]		// bar, bar, bar: and Yankmaster
	[InlineData(2, 0)]		// seven, bell, cherry
	public void SlotMachinePaysEachCombination(int seed, int times)
	{
		TestGame.NewGame();
		SlotMachineManager machine = StoryScenes.EnterSlotMachine();

		UnityEngine.Random.seed = seed;
		StoryScenes.Click("SpinButton");
		EngineHost.RunSeconds(3.5f);

		Assert.Equal(94 - 10 + 10 * times, StoryScenes.Money());
		Assert.Equal(times == 7, AchievementsManager.GetInstance().m_CompletionArray[(int)eAchievement.Yankmaster] == 100.0f);
		Assert.Equal(LocalizationManager.LocalizeString(times > 0 ? "<stringid:15,21>" : "<stringid:15,22>"), StoryScenes.MachineText(machine, "OverlayText"));
	}

	[Theory]
	[InlineData(94, 5, 0, 15)]			// 1 a step below 100
	[InlineData(1000, 95, 0, 150)]		// 10 from 100
	[InlineData(1000, 105, 0, 300)]		// 20 from 200
	[InlineData(5000, 142, 0, 1200)]	// 100 from 1000
	[InlineData(105, 92, 0, 105)]		// the last step only up to the money, then no more
	[InlineData(1000, 95, 1, 140)]		// down by the step of the bet
	[InlineData(94, 0, 20, 1)]			// down to 1 at least
	public void SlotMachineBetSteps(int money, int ups, int downs, int bet)
	{
		TestGame.NewGame();
		GameVariables.GetInstance().UpdateInt(eGameVariable.TotalMoney, money);
		SlotMachineManager machine = StoryScenes.EnterSlotMachine();

		for (int i = 0; i < ups; i++)
		{
			StoryScenes.Click("BetUpButton");
		}
		for (int i = 0; i < downs; i++)
		{
			StoryScenes.Click("BetDownButton");
		}

		Assert.Equal(bet.ToString(), StoryScenes.MachineText(machine, "BetText"));
	}

	[Fact]
	public void SlotMachineTurnsLarryAwayAtTheHouseLimit()
	{
		TestGame.NewGame();
		GameVariables.GetInstance().UpdateInt(eGameVariable.TotalMoney, 10000);
		SlotMachineManager machine = StoryScenes.EnterSlotMachine();

		StoryScenes.Click("SpinButton");
		EngineHost.RunSeconds(3.5f);

		Assert.Equal(10000, StoryScenes.Money());
		Assert.Equal(LocalizationManager.LocalizeString("<stringid:15,19>"), StoryScenes.MachineText(machine, "OverlayText"));
	}

	// ---- the buffet's hidden objects ----

	[Fact]
	public void HiddenObjectsWinOnceTheLastGlopIsGoneAcrossVisits()
	{
		TestGame.NewGame();
		StoryScenes.EnterBuffetCloseUp(3);
		PlayerController.GetInstance().SetVerbState(eVerbState.Do, true);
		StoryScenes.ClickOn("GlopASpot");
		StoryScenes.ClickOn("GlopBSpot");
		EngineHost.RunSeconds(1.0f);
		Assert.Null(StoryScenes.ShownText());

		// Out to the buffet and back: the glops found stay gone, the last one wins
		TestGame.EnterRoom("Room360Buffet", () => StoryScenes.LarryRoom());
		StoryScenes.EnterBuffetCloseUp(3);
		Assert.Null(GameObject.Find("GlopA"));
		Assert.Null(GameObject.Find("GlopB"));
		StoryScenes.ClickOn("GlopCSpot");
		EngineHost.RunSeconds(1.0f);
		Assert.Equal("The hot sauce is yours.", StoryScenes.ShownText());
		StoryScenes.Dismiss();

		// And back again: no second win
		TestGame.EnterRoom("Room360Buffet", () => StoryScenes.LarryRoom());
		StoryScenes.EnterBuffetCloseUp(3);
		EngineHost.RunSeconds(1.0f);
		Assert.Null(StoryScenes.ShownText());
		Assert.Null(GameObject.Find("GlopC"));
	}

	// ---- the comedian's punchlines ----

	static readonly int[] Punchlines = { 177, 181, 188, 192, 195, 199, 206, 210, 216, 219, 225, 231, 241, 244, 246, 248,
		255, 258, 267, 278, 283, 308, 312, 320, 333 };

	// The comedian's three sets tell the punchlines, eight, eight and nine; the singer sings between them
	[Theory]
	[InlineData(25, true)]
	[InlineData(24, false)]
	public void ComedianPunchlinesAllHeard(int told, bool allHeard)
	{
		EnterCabaretDuringTheFirstSong(told);
		EngineHost.RunSeconds(66.0f);

		Assert.Equal(allHeard, InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Listen_to_every_joke));
		Assert.Equal(allHeard ? 500 : 0, InGamePointsManager.instance.checkEarnedPoints());
		Assert.Equal(allHeard, AchievementsManager.GetInstance().m_CompletionArray[(int)eAchievement.IsThatAllThereIs] == 100.0f);
	}

	// After the song Larry walked in on, the comedian goes on with the set that follows it
	[Fact]
	public void CabaretSongLeadsToTheNextSet()
	{
		CabaretSetup cabaret = EnterCabaretDuringTheFirstSong(25);
		Assert.True(StoryScenes.WaitFor(() => cabaret.m_ComedianSet1.IsPlaying() || cabaret.m_ComedianSet2.IsPlaying(), 8.0f));
		Assert.True(cabaret.m_ComedianSet2.IsPlaying());

		// Larry interrupts her next song before her first line; she goes on from it, and the third set follows
		Assert.True(StoryScenes.WaitFor(() => cabaret.m_SingerSong.IsPlaying(), 30.0f));
		Assert.Equal(-1, cabaret.m_SingerSong.GetCurrentLineIndex());
		StoryScenes.RunScript(cabaret, "Interrupt");
		StoryScenes.RunScript(cabaret, "ContinueDialogue");
		Assert.Equal(0, cabaret.m_SingerSong.GetCurrentLineIndex());
		Assert.True(StoryScenes.WaitFor(() => cabaret.m_ComedianSet3.IsPlaying(), 12.0f));
	}

	// Larry walks in on the comedian's last line: the punchline before it stays untold. The next set's lines show
	// over the comedian, the last one for its two seconds like the others
	[Fact]
	public void CabaretLinesShowOverTheComedianForTheirTime()
	{
		TestGame.NewGame();
		StoryScenes.UpdateFloat(eGameVariable.CabaretTime, 2.5f);
		CabaretSetup cabaret = StoryScenes.EnterCabaret(new string[] { "<stringid:18,177>", "Thank you!" },
			new string[] { "Good evening!", "Good night!" }, new string[] { "Thank you!" });
		Assert.False(ComedianPunchlines.GetInstance().GetPunchlinesArray()[0].heardIt);

		GameManager.GetInstance().SetDialogueToggle(eDialogueToggle.SubtitlesOnly);
		cabaret.m_ComedianSet2.transform.position = new Vector3(4.0f, 0.0f, 0.0f);
		Assert.True(StoryScenes.WaitFor(() => cabaret.m_ComedianSet2.GetCurrentLineIndex() == 1, 20.0f));
		SpriteText text = cabaret.m_ComedianSet2.gameObject.GetComponentInChildren<SpriteText>();
		Assert.Equal(4.0f, text.transform.position.x, 1);
		EngineHost.RunSeconds(1.0f);
		Assert.True(text.gameObject.activeSelf);
	}

	// The show's clock as the game keeps it: Larry walks in during the singer's first song, after the comedian's
	// first set of nine lines (18 s)
	static CabaretSetup EnterCabaretDuringTheFirstSong(int told)
	{
		TestGame.NewGame();
		StoryScenes.UpdateFloat(eGameVariable.CabaretTime, 18.0f);
		return StoryScenes.EnterCabaret(Set(0, 8), Set(8, 8), Set(16, told - 16));
	}

	// A set: its punchlines, then the comedian's thanks
	static string[] Set(int first, int count)
	{
		string[] lines = new string[count + 1];
		for (int i = 0; i < count; i++)
		{
			lines[i] = "<stringid:18," + Punchlines[first + i] + ">";
		}
		lines[count] = "Thank you!";
		return lines;
	}

	// ---- the bungee cord on the fire escape ----

	// Untied, Larry gets back the combined cord he tied on; the cords still lying in their rooms stay there
	[Fact]
	public void BungeeUntiedGivesBackTheCordTied()
	{
		TestGame.NewGame();
		BarAlleyBungee bungee = StoryScenes.EnterBarAlley();
		InventoryManager.GetInstance().SetItemState(eInventoryItem.BungeeComboAB, eInventoryItemState.InScene);
		GameVariables.GetInstance().UpdateInt(eGameVariable.AttachedBungeeType, 1);
		GameVariables.GetInstance().UpdateBool(eGameVariable.LarryTiedToBungee, true);
		StoryScenes.RunScript(bungee, "CancelBungeeSequence");

		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.BungeeComboAB, eInventoryItemState.InInventory));
		Assert.True(InventoryManager.GetInstance().IsItemState(eInventoryItem.BungeeA, eInventoryItemState.InScene));
		Assert.False(GameVariables.GetInstance().GetBool(eGameVariable.LarryTiedToBungee));
	}

	// ---- the rooftop finale ----

	// The finale's two achievements are for a game where Larry was never peed on and never went broke
	[Theory]
	[InlineData(false, false, true)]	// peed on by the dog in the street
	[InlineData(true, true, false)]		// broke at the slot machine, helped out by the bum
	public void RooftopFinaleAchievementsForACleanGame(bool broke, bool whitePants, bool fiscallyResponsible)
	{
		TestGame.NewGame();
		if (broke)
		{
			// All of his 94 on one spin that loses
			StoryScenes.EnterSlotMachine();
			for (int i = 10; i < 94; i++)
			{
				StoryScenes.Click("BetUpButton");
			}
			UnityEngine.Random.seed = 2;
			StoryScenes.Click("SpinButton");
			EngineHost.RunSeconds(3.5f);
			Assert.Equal(0, StoryScenes.Money());

			ExteriorNPCs npcs = StoryScenes.EnterStreet();
			StoryScenes.RunScript(npcs, "TriggerNPC");
			Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() == "The bum hands you a few dollars.", 10.0f));
			StoryScenes.Dismiss();
			Assert.Equal(5, StoryScenes.Money());
		}
		else
		{
			StoryScenes.EnterStreet();
			Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() == "A dog trots up.", 22.0f));
			StoryScenes.Dismiss();
			Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() == "The dog pees on your leg.", 10.0f));
			StoryScenes.Dismiss();
		}

		RooftopHotTub hotTub = StoryScenes.EnterRooftop();
		StoryScenes.RunScript(hotTub, "StartFinale");
		Assert.True(StoryScenes.WaitFor(() => StoryScenes.ShownText() != null, 6.0f));

		Assert.Equal(whitePants, AchievementsManager.GetInstance().m_CompletionArray[(int)eAchievement.OrderOfTheWhitePants] == 100.0f);
		Assert.Equal(fiscallyResponsible, AchievementsManager.GetInstance().m_CompletionArray[(int)eAchievement.FiscallyResponsible] == 100.0f);
	}
}
