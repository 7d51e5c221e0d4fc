using UnityEngine;

// Larry tied to the honeymoon suite's bed, after Fawn's fight cloud

public class HoneymoonSuiteTiedUp : MonoBehaviour
{
	private static HoneymoonSuiteTiedUp m_Instance;

	// Larry tied to the bed, hidden until he is tied up
	public GameObject m_LarryTiedUp;

	private bool m_SetTiedUp = true;

	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another HoneymoonSuiteTiedUp.");
		}
	}

	public static HoneymoonSuiteTiedUp GetInstance()
	{
		return m_Instance;
	}

	void Update()
	{
		// Coming back into the suite (a loaded game) while Larry is tied up: show him tied up again
		if (m_SetTiedUp && GameVariables.GetInstance() != null &&
			PlayerController.GetInstance() != null && PlayerController.GetInstance().GetLarryObject() != null)
		{
			m_SetTiedUp = false;

			if (GameVariables.GetInstance().GetBool(eGameVariable.TiedUp))
			{
				ShowLarryTiedUp();
			}
		}
	}

	public void LarryTiedUp()
	{
		GameVariables.GetInstance().UpdateBool(eGameVariable.TiedUp, true);
		ShowLarryTiedUp();
	}

	private void ShowLarryTiedUp()
	{
		m_LarryTiedUp.SetActive(true);
		PlayerController.GetInstance().HideNormalLarry(true);
	}
}
