using UnityEngine;

// The buffet close-up's hidden objects: which are still there, and the win once the last one is gone.
// Object i is the glop named "Glop" + ('A' + i). Which objects are gone is kept while the game runs,
// so it survives leaving and re-entering the close-up; a new game starts with every object back.

public class HiddenObjects : MonoBehaviour
{
	private static HiddenObjects m_Instance;

	// How many hidden objects the close-up holds
	public int m_ObjectCount;

	// Kept across visits to the close-up
	private static bool[] m_Removed;
	private static bool m_WinTriggered;
	private static GameVariables m_GameOfState; // the game the state above belongs to

	private bool m_ShowWin;

	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another HiddenObjects.");
		}

		// A new game has new game variables: start again with every object in place
		if (m_Removed == null || m_GameOfState != GameVariables.GetInstance())
		{
			m_Removed = new bool[m_ObjectCount];
			m_WinTriggered = false;
			m_GameOfState = GameVariables.GetInstance();
		}
	}

	public static HiddenObjects GetInstance()
	{
		return m_Instance;
	}

	public bool IsHiddenObjectActive(int index)
	{
		return !m_Removed[index];
	}

	public void RemoveObject(int index)
	{
		m_Removed[index] = true;

		if (!m_WinTriggered)
		{
			for (int i = 0; i < m_Removed.Length; i++)
			{
				if (!m_Removed[i])
				{
					return;
				}
			}

			// That was the last one
			m_WinTriggered = true;
			m_ShowWin = true;
		}
	}

	// True once, when the last object has been removed
	public bool TriggerWin()
	{
		if (m_ShowWin)
		{
			m_ShowWin = false;
			return true;
		}

		return false;
	}
}
