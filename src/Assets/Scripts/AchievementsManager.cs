/*
 * Tracks completion per achievement in m_CompletionArray, where each slot holds 0 or 100 and is
 * indexed by its eAchievement value. It saves that array as a slash-separated string in
 * GameVariables and reports newly earned achievements to the player and to Steam. Start sizes the
 * arrays from the eAchievement names and opens the two gate flags. LoadAchievments must then parse
 * a saved string before EarnAchievement does anything, because EarnAchievement also requires
 * isLoaded. An earned achievement is shown on AchievementPanel, at once or by polling until the
 * scene state is Normal, or it is shared through SocialManager when shareAutomatic is set.
 */
using UnityEngine;
using System;

public class AchievementsManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake only; later instances leave it unchanged, so GetInstance returns the
	/// first one created.
	/// </summary>
	private static AchievementsManager m_Instance;

	public string[] m_achievementShareText; // initialized in start
	private string[] m_GoogleServicesAchievmentID;
	/// <summary>
	/// Holds 0 or 100 per achievement. EarnAchievement treats a value of exactly 100 as already
	/// earned and skips it.
	/// </summary>
	public float[] m_CompletionArray; // initialized in start

	// local variables
	private bool m_PlayerAuthenticated = false;
	private bool m_AchievementsLoaded = false;

	public bool AchivementIsOn;

	public bool isLoaded;
	public bool shareAutomatic;

	/// <summary>
	/// Holds the id for AchievementInvoke, because InvokeRepeating calls a method by name and
	/// cannot pass it an argument.
	/// </summary>
	eAchievement m_PendingAchievement; // required for the invoke-ed version of EarnAchievement

	//-------------------------------------------------------------------------------------------
	// there can be only one AchievementsManager, but have it be accessible to all scripts
	private void Awake()
	{
		if (m_Instance == null)
			m_Instance = this;
	}

	//-------------------------------------------------------------------------------------------
	// allow others to access the AchievementsManager
	public static AchievementsManager GetInstance()
	{
		return m_Instance;
	}

	// Use this for initialization
	private void Start()
	{
		// The preference is stored as an int. A missing key gives 0, which is false, so earned
		// achievements show the in-game panel by default.
		shareAutomatic = Convert.ToBoolean(PlayerPrefs.GetInt("shareAutomatic", 0));

		// Both arrays get one slot per eAchievement name, so an achievement's enum value is its
		// index. The texts below go up to index 39, so the enum needs at least 40 names, in the
		// same order as the texts.
		int length = System.Enum.GetNames(typeof(eAchievement)).Length;

		m_achievementShareText = new string[length];
		m_CompletionArray = new float[length];

		m_achievementShareText[0] = "I just pulled a big one in Leisure Suit Larry: Reloaded. (A jackpot! What were you thinking?)";
		m_achievementShareText[1] = "I just got drunk as hell in Leisure Suit Larry: Reloaded. (No, I'm not driving!)";
		m_achievementShareText[2] = "I just took the phone sex quiz in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[3] = "I just did something so weird in Leisure Suit Larry: Reloaded that I refuse to share it with you!";
		m_achievementShareText[4] = "I'm now wearing a condom in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[5] = "I just lost my virginity in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[6] = "I just played \"Angry Broads\" in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[7] = "I just achieved the \"Cheapskate Ladykiller\" level in Leisure Suit Larry: Reloaded - for no good reason.";
		m_achievementShareText[8] = "I just escaped from some bed tie-downs in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[9] = "I just discovered the secret credits screen in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[10] = "Olga and I just had, uh, something in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[11] = "I just gave Adam something he doesn't seem to need in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[12] = "I just revealed Eve in all her glory in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[13] = "I just listened to every damn joke the comedian knows in Leisure Suit Larry: Reloaded ";
		m_achievementShareText[14] = "I just completed the Larrywood Walk of Shame in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[15] = "I just died every which way in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[16] = "I just finished Leisure Suit Larry: Reloaded without once begging. (For money!)";
		m_achievementShareText[17] = "I just earned another weird accomplishment in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[18] = "I just made it all the way through Leisure Suit Larry: Reloaded without getting peed on once!";
		m_achievementShareText[19] = "I just distracted the pimp in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[20] = "I just Dumpster-dived in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[21] = "I just made a pig of myself in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[22] = "I just gave away some good wine in Leisure Suit Larry: Reloaded. Why?";
		m_achievementShareText[23] = "I just bought a condom at the Come 'n' Go in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[24] = "I just explored a blowhole in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[25] = "I just used some discarded drug paraphernalia in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[26] = "I just earned \"Mixologist\" level in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[27] = "I just got down with Fawn in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[28] = "I'm on my way to the Honeymoon Suite in Leisure Suit Larry: Reloaded - and I'm not alone!";
		m_achievementShareText[29] = "I just did a little breaking and entering in Leisure Suit Larry: Reloaded - but in a good way!";
		m_achievementShareText[30] = "I just committed a felony in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[31] = "I just repaired an inflatable woman in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[32] = "I just rode Olga in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[33] = "I just finished Leisure Suit Larry: Reloaded!";
		m_achievementShareText[34] = "I just got peed on in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[35] = "I just got busted for indecent exposure in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[36] = "I just died a horrible death in Leisure Suit Larry: Reloaded. (I'm so proud.)";
		m_achievementShareText[37] = "I just had unprotected sex with the hooker in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[38] = "I just got mugged in Leisure Suit Larry: Reloaded.";
		m_achievementShareText[39] = "I just walked into traffic in Leisure Suit Larry: Reloaded.";

		// Both gates are opened here without any check, so ShowAchievements and ResetAchievements
		// depend only on Start having run. EarnAchievement additionally needs isLoaded.
		m_PlayerAuthenticated = true;
		m_AchievementsLoaded = true;
	}

	// Update is called once per frame
	private void Update()
	{

	}

	//-------------------------------------------------------------------------------------------
	// earns the achievement given by the enumeration achievementID
	// since we don't allow partial awards, we can just assume 100% is awarded
	public void EarnAchievement(eAchievement achievementID)
	{
		// Returns without effect before Start, before a successful LoadAchievments, or when this
		// achievement is already at 100. Each achievement is therefore awarded only once until a
		// reset.
		if (!m_PlayerAuthenticated || !m_AchievementsLoaded || m_CompletionArray[(int)achievementID] == 100 || !isLoaded)
			return;

		Debug.Log("Earn achievement: " + achievementID.ToString());

		m_CompletionArray[(int)achievementID] = 100.0f;

		// Only one of the panel path and the share path runs. The Steam report below runs in both
		// cases.
		if (!shareAutomatic)
		{
			// Present earned achievement panel
			if (GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
			{
				AchievementPanel.m_This.ShowEarnedAchievement(achievementID);
			}
			else
			{
				// Outside the Normal scene state the panel is deferred: AchievementInvoke runs at
				// once and then every 0.2 s until the state becomes Normal.
				m_PendingAchievement = achievementID;
				InvokeRepeating("AchievementInvoke", 0.0f, 0.2f);
			}
		}
		else
		{
			// Automatic-share mode skips the panel and posts this achievement's share text, with a
			// link appended.
			SocialManager.instance.Share(m_achievementShareText[(int)achievementID] + " http://link.example/reloaded");
		}

		if(Steamworks.SteamInterface != null)
		{
			// The enum name is used as the Steam achievement API name, so enum names must match
			// the ones set up for the game. StoreStats then sends the change.
			Steamworks.SteamInterface.Stats.SetAchievement(achievementID.ToString());
			Steamworks.SteamInterface.Stats.StoreStats();
		}
	}

	/// <summary>
	/// Reads the string that SaveAchievments writes and parses one integer per achievement, in
	/// index order. A stored string of length 0 or 1 counts as nothing saved: the method returns
	/// early and isLoaded stays false, which keeps EarnAchievement disabled.
	/// </summary>
	public void LoadAchievments()
	{

		Debug.Log(" 1 load points ");

		if (GameVariables.GetInstance().GetString(eGameVariable.AchievmentsEarned).Length <= 1)
			return;

		string[] data = GameVariables.GetInstance().GetString(eGameVariable.AchievmentsEarned).Split('/');
		for (int i = 0; i < m_CompletionArray.Length; i++)
		{
			// For example, "100/0/100" gives 100, 0 and 100 for indices 0 to 2. Entries are parsed
			// as ints, so a fractional value would not parse.
			m_CompletionArray[i] = (int.Parse(data[i]));
		}

		isLoaded = true;

	}



	/// <summary>
	/// Joins the completion values with '/', the format LoadAchievments parses. The array itself is
	/// left unchanged.
	/// </summary>
	public void SaveAchievments()
	{

		string concat=null;
		for (int i = 0; i < m_CompletionArray.Length; i++)
		{
			concat += m_CompletionArray[i] + "/";
		}

		// Drops the slash added after the last value: for values 100, 0 and 0 the loop builds
		// "100/0/0/", and this leaves "100/0/0".
		concat = concat.Remove(concat.Length - 1);

		GameVariables.GetInstance().UpdateString(eGameVariable.AchievmentsEarned, concat);


	}

	/// <summary>
	/// Polling target of the InvokeRepeating started in EarnAchievement. Once the scene state is
	/// Normal it shows the stored pending achievement and cancels itself; otherwise it waits for
	/// the next 0.2 s tick.
	/// </summary>
	private void AchievementInvoke()
	{
		// Present earned achievement panel
		if (GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
		{
			AchievementPanel.m_This.ShowEarnedAchievement(m_PendingAchievement);
			CancelInvoke("AchievementInvoke");

		}


	}

	//-------------------------------------------------------------------------------------------
	public void ShowAchievements()
	{
		if (!m_PlayerAuthenticated || !m_AchievementsLoaded)
			return;

		// Only logs; no achievement UI is opened here.
		Debug.Log("Show achievements");
	}

	public void ResetAchievements()
	{
		// Resets Steam stats when the interface exists, then zeroes every local completion value.
		// The zeroed values reach storage only when SaveAchievments is called.
		if (!m_PlayerAuthenticated || !m_AchievementsLoaded)
			return;

		Debug.Log("Reset achievements");

		// reset the steam achievements
		if(Steamworks.SteamInterface != null)
		{
			Steamworks.SteamInterface.Stats.ResetAllStats(true);
		}

		ResetAchievementsFinished();
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void LoadPlayerDataFailed(string error)
	{
		Debug.Log("LoadPlayerDataFailed: " + error);
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void PlayerDataLoaded(System.Collections.Generic.List<GameCenterPlayer> players)
	{
		Debug.Log("PlayerDataLoaded");

		foreach (GameCenterPlayer player in players)
		{
			Debug.Log(player);
		}
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void PlayerAuthenticated()
	{
		// Sets the same flag that Start already sets to true.
		m_PlayerAuthenticated = true;
		Debug.Log("PlayerAuthenticated");
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void PlayerFailedToAuthenticate(string error)
	{
		Debug.Log("PlayerFailedToAuthenticate: " + error);
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void PlayerLoggedOut()
	{
		Debug.Log("PlayerLoggedOut");
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void ProfilePhotoLoaded(string path)
	{
		Debug.Log("ProfilePhotoLoaded: " + path);
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void ProfilePhotoFailed(string error)
	{
		Debug.Log("ProfilePhotoFailed: " + error);
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void ReportAchievementFailed(string error)
	{
		Debug.Log("ReportAchievementFailed: " + error);
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void ReportAchievementFinished(string identifier)
	{
		Debug.Log("ReportAchievementFinished: " + identifier);
	}

	private void LoadAchievementsFailed(string error)
	{
		Debug.Log("LoadAchievementsFailed: " + error);
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void AchievementsLoaded(System.Collections.Generic.List<GameCenterAchievement> achievements)
	{
		// Matches each reported identifier against the enum names by linear search. The first
		// match takes its percentComplete, and identifiers that match no name are ignored.
		m_AchievementsLoaded = true;

		foreach (GameCenterAchievement achievement in achievements)
		{
			for (int achievementId = 0; achievementId < m_CompletionArray.Length; achievementId++)
			{
				if (achievement.identifier == ((eAchievement)achievementId).ToString())
				{
					m_CompletionArray[achievementId] = achievement.percentComplete;
					break;
				}
			}
		}

		Debug.Log("AchievementsLoaded");
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void ResetAchievementsFailed(string error)
	{
		Debug.Log("ResetAchievementsFailed: " + error);
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void ResetAchievementsFinished()
	{
		// Zeroing every slot lets every achievement be earned again through EarnAchievement.
		for (int achievementId = 0; achievementId < m_CompletionArray.Length; achievementId++)
		{
			m_CompletionArray[achievementId] = 0.0f;
		}

		Debug.Log("ResetAchievementsFinished");
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void RetrieveAchievementMetadataFailed(string error)
	{
		Debug.Log("RetrieveAchievementMetadataFailed: " + error);
	}

	//-------------------------------------------------------------------------------------------
	// was called by Prime31. That functionality has been removed.
	private void AchievementMetadataLoaded(System.Collections.Generic.List<GameCenterAchievementMetadata> achievementMetadata)
	{
		Debug.Log("AchievementMetadataLoaded");

		foreach (GameCenterAchievementMetadata metadata in achievementMetadata)
		{
			Debug.Log(metadata);
		}
	}
}
