using UnityEngine;

// Tracks what comedian punchlines the player has heard during the course of the game.

public class ComedianPunchlines: MonoBehaviour
{
	// local constants
	private const int m_TotalPunchlines = 25;	// punchlines can't be mixed/matched in any language, so it's okay to assume this is a constant

	/// <summary>
	/// The first instance wins. Any later one destroys its whole GameObject.
	/// </summary>
	private static ComedianPunchlines m_Instance;
	/// <summary>
	/// Slots stay null until Start fills them, so calling CheckPunchline or SetPunchlineStatus
	/// before Start throws NullReferenceException.
	/// </summary>
	private PunchlineStatus[] m_PunchlinesArray = new PunchlineStatus[m_TotalPunchlines];

	public class PunchlineStatus
	{
		public string stringID = string.Empty;
		public bool heardIt = false;
	}

	//-------------------------------------------------------------------------------------------
	// there can be only one ComedianPunchlines, but have it be accessible to all scripts
	private void Awake()
	{
		if (m_Instance == null)
			m_Instance = this;
		else
		{
			Destroy(this.gameObject);
			Debug.LogWarning("Tried to create another ComedianPunchlines.");
		}
	}

	//-------------------------------------------------------------------------------------------
	// allow others to access the ComedianPunchlines
	public static ComedianPunchlines GetInstance()
	{
		return m_Instance;
	}

	//-------------------------------------------------------------------------------------------
	private void Start()
	{
		// create all of the objects
		for (int index = 0; index < m_TotalPunchlines; index++)
		{
			m_PunchlinesArray[index] = new PunchlineStatus();
		}

		// set up IDs
		m_PunchlinesArray[0].stringID = "<stringid:18,177>";
		m_PunchlinesArray[1].stringID = "<stringid:18,181>";
		m_PunchlinesArray[2].stringID =	"<stringid:18,188>";
		m_PunchlinesArray[3].stringID = "<stringid:18,192>";
		m_PunchlinesArray[4].stringID = "<stringid:18,195>";
		m_PunchlinesArray[5].stringID = "<stringid:18,199>";
		m_PunchlinesArray[6].stringID = "<stringid:18,206>";
		m_PunchlinesArray[7].stringID = "<stringid:18,210>";
		m_PunchlinesArray[8].stringID = "<stringid:18,216>";
		m_PunchlinesArray[9].stringID = "<stringid:18,219>";
		m_PunchlinesArray[10].stringID = "<stringid:18,225>";
		m_PunchlinesArray[11].stringID = "<stringid:18,231>";
		m_PunchlinesArray[12].stringID = "<stringid:18,241>";
		m_PunchlinesArray[13].stringID = "<stringid:18,244>";
		m_PunchlinesArray[14].stringID = "<stringid:18,246>";
		m_PunchlinesArray[15].stringID = "<stringid:18,248>";
		m_PunchlinesArray[16].stringID = "<stringid:18,255>";
		m_PunchlinesArray[17].stringID = "<stringid:18,258>";
		m_PunchlinesArray[18].stringID = "<stringid:18,267>";
		m_PunchlinesArray[19].stringID = "<stringid:18,278>";
		m_PunchlinesArray[20].stringID = "<stringid:18,283>";
		m_PunchlinesArray[21].stringID = "<stringid:18,308>";
		m_PunchlinesArray[22].stringID = "<stringid:18,312>";
		m_PunchlinesArray[23].stringID = "<stringid:18,320>";
		m_PunchlinesArray[24].stringID = "<stringid:18,333>";
	}

	//-------------------------------------------------------------------------------------------
	// returns a complete list of all of the punchlines
	public PunchlineStatus[] GetPunchlinesArray()
	{
		return m_PunchlinesArray;
	}

	//-------------------------------------------------------------------------------------------
	// checks to see if this punchline is in the list, and, if so, marks off the punchline as heard.
	public void CheckPunchline(string stringID)
	{
		// The matched entry counts as heard even if it was unheard before this call. An ID not in
		// the list marks nothing, but can still complete the set if every other entry is already
		// heard.
		bool allHeard = true;

		for (int index = 0; index < m_TotalPunchlines; index++)
		{
			if (m_PunchlinesArray[index].stringID == stringID)
			{
				m_PunchlinesArray[index].heardIt = true;
			}
			else if (!m_PunchlinesArray[index].heardIt)
				allHeard = false;
		}

		// bonus points and achievement if all listened to ALL THE JOKES!!!1!1
		if (allHeard)
		{
			// This runs on every call once all 25 are heard, not just the first time.
			// EarnAchievement ignores repeats, but AddPoints is called again each time.
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Listen_to_every_joke, 500);
			AchievementsManager.GetInstance().EarnAchievement(eAchievement.IsThatAllThereIs);
		}
	}

	//-------------------------------------------------------------------------------------------
	public void SetPunchlineStatus(int arrayIndex, bool heardIt)
	{
		// Out-of-range indexes are ignored without any error.
		if(arrayIndex >= 0 && arrayIndex < m_TotalPunchlines)
		{
			m_PunchlinesArray[arrayIndex].heardIt = heardIt;
		}
	}
}
