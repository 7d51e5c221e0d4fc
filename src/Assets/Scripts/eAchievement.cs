// The achievements, in the order of AchievementsManager.m_achievementShareText (indexed by the member's value)
public enum eAchievement
{
	Yankmaster,						// pulled a big one (slot machine jackpot)
	GotDrunk,						// got drunk as hell
	PhoneSexQuiz,					// took the phone sex quiz
	MakingFriends,					// something so weird (the cat's civet)
	WearingCondom,					// now wearing a condom
	LostVirginity,					// lost my virginity
	AngryBroads,					// played "Angry Broads"
	CheapskateLadykiller,			// "Cheapskate Ladykiller" level
	EscapedBedTieDowns,				// escaped from some bed tie-downs
	CreditWatch,					// discovered the secret credits screen
	OlgaAndI,						// Olga and I just had something
	GaveAdamSomething,				// gave Adam something he doesn't seem to need
	RevealedEve,					// revealed Eve in all her glory
	IsThatAllThereIs,				// listened to every joke the comedian knows
	WalkOfShame,					// completed the Larrywood Walk of Shame
	DiedEveryWhichWay,				// died every which way
	FiscallyResponsible,			// finished without once begging for money
	AnotherWeirdAccomplishment,		// another weird accomplishment
	OrderOfTheWhitePants,			// finished without getting peed on once
	DistractedThePimp,				// distracted the pimp
	ToolGrabber,					// Dumpster-dived (the hammer)
	ThatllDoPig,					// made a pig of myself (the buffet's hot sauce)
	EnablerOfTheYear,				// gave away some good wine
	BoughtCondom,					// bought a condom at the Come 'n' Go
	ExploredBlowhole,				// explored a blowhole
	UsedDrugParaphernalia,			// used some discarded drug paraphernalia
	FrontierPharmacist,				// "Mixologist" level (eau d'Larry mixed)
	GotDownWithFawn,				// got down with Fawn
	OnTheWayToHoneymoonSuite,		// on my way to the Honeymoon Suite
	LawAndOrder1,					// breaking and entering (the Spanish fly)
	CommittedFelony,				// committed a felony
	HandyToHaveAround,				// repaired an inflatable woman
	RodeOlga,						// rode Olga
	FinishedGame,					// finished the game
	GotPeedOn,						// got peed on
	BustedForIndecentExposure,		// busted for indecent exposure
	DiedHorribleDeath,				// died a horrible death
	UnprotectedSexWithHooker,		// unprotected sex with the hooker
	GotMugged,						// got mugged
	WalkedIntoTraffic				// walked into traffic
}
