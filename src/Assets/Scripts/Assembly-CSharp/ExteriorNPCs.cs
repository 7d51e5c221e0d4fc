/*
 * Spawns the street's Appleman, cat, dog and bum from prefabs at start and picks which one to send
 * out. Each NPC is created at (0, -30, 0), parented under this object and given its own spawn,
 * stop or exit points and limits. TriggerNPC chooses a group by money and scene, and the Check
 * helpers roll randomly and fall back to another NPC whenever a Trigger call returns false.
 */
using UnityEngine;

public class ExteriorNPCs : MonoBehaviour
{
	public GameObject m_ApplemanPrefab;
	public GameObject m_ApplemanSpawnPoint;
	public GameObject m_ApplemanStopPoint;
	
	private NPCAppleman m_Appleman;
	
	public GameObject m_CatPrefab;
	public GameObject m_CatSpawnPoint;
	public GameObject m_CatStopPoint;
	public GameObject m_CatExitPoint;
	
	private NPCCat m_Cat;

	public GameObject m_DogPrefab;
	public GameObject m_DogSpawnPoint;
	public GameObject m_DogExitPoint;
	public float m_DogZLimit;
	
	private NPCDog m_Dog;

	public GameObject m_BumPrefab;
	public GameObject m_BumSpawnPoint;
	public GameObject m_BumStopPoint;
	public float m_BumZLimit;
	public float m_BumYLimit;
	
	private NPCBum m_Bum;

	// Use this for initialization
	void Start ()
	{
		GameObject go = Instantiate(m_ApplemanPrefab, new Vector3(0.0f, -30.0f, 0.0f), Quaternion.identity) as GameObject;
		go.transform.parent = gameObject.transform;
		m_Appleman = go.GetComponent<NPCAppleman>();
		m_Appleman.SetPoints(m_ApplemanSpawnPoint, m_ApplemanStopPoint);
		
		go = Instantiate(m_CatPrefab, new Vector3(0.0f, -30.0f, 0.0f), Quaternion.identity) as GameObject;
		go.transform.parent = gameObject.transform;
		m_Cat = go.GetComponent<NPCCat>();
		m_Cat.SetPoints(m_CatSpawnPoint, m_CatStopPoint, m_CatExitPoint);
		
		go = Instantiate(m_DogPrefab, new Vector3(0.0f, -30.0f, 0.0f), Quaternion.identity) as GameObject;
		go.transform.parent = gameObject.transform;
		m_Dog = go.GetComponent<NPCDog>();
		// The dog gets no stop point, only spawn, exit and a z limit, while the bum alone also
		// gets a y limit.
		m_Dog.SetPoints(m_DogSpawnPoint, m_DogExitPoint, m_DogZLimit);
		
		go = Instantiate(m_BumPrefab, new Vector3(0.0f, -30.0f, 0.0f), Quaternion.identity) as GameObject;
		go.transform.parent = gameObject.transform;
		m_Bum = go.GetComponent<NPCBum>();
		m_Bum.SetPoints(m_BumSpawnPoint, m_BumStopPoint, m_BumZLimit, m_BumYLimit);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	// Determine which characters are spawned based on current scene/money
	private void TriggerNPC()
	{
		// With zero or negative money only the bum is tried, and nothing else is tried if it
		// returns false.
		if (GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney) <= 0)
		{
			m_Bum.TriggerBum(false);
		}
		else if (GameVariables.GetInstance().GetString(eGameVariable.CurrentSceneName) == "Room600DiscoExterior" ||
			GameVariables.GetInstance().GetString(eGameVariable.CurrentSceneName) == "Room500QuikMartExterior")
		{
			// These two exterior scenes are the only ones where the bum joins the random pick.
			CheckApplemanCatBum();
		}
		else
		{
			CheckApplemanCat();
		}
	}
	
	// Randomly get Appleman or cat
	private void CheckApplemanCat()
	{
		// Even odds decide which goes first; the other is tried only when the first Trigger call
		// returns false, and if both return false nobody is sent.
		float rand = UnityEngine.Random.value;
		if (rand < 0.5f)
		{
			if (!m_Appleman.TriggerAppleman(false))
			{
				m_Cat.TriggerCat(false);
			}
		}
		else
		{
			if (!m_Cat.TriggerCat(false))
			{
				m_Appleman.TriggerAppleman(false);
			}
		}
	}
	
	// Randomly get Appleman, cat, or bum
	private void CheckApplemanCatBum()
	{
		// randGroup picks the first NPC by thirds and randApple orders the two fallbacks; for
		// example randGroup 0.5 and randApple 0.7 try the cat, then the bum, then the Appleman.
		float randGroup = UnityEngine.Random.value;
		float randApple = UnityEngine.Random.value;
		if (randGroup < (1.0f/3.0f))
		{
			// Appleman
			if (!m_Appleman.TriggerAppleman(false))
			{
				// Else randomly choose bum or cat
				if (randApple < 0.5f)
				{
					if (!m_Cat.TriggerCat(false))
					{
						m_Bum.TriggerBum(false);
					}
				}
				else
				{
					if (!m_Bum.TriggerBum(false))
					{
						m_Cat.TriggerCat(false);
					}
				}
			}
		}
		else if (randGroup < (2.0f/3.0f))
		{
			// Cat
			if (!m_Cat.TriggerCat(false))
			{
				// Else randomly choose appleman or bum
				if (randApple < 0.5f)
				{
					if (!m_Appleman.TriggerAppleman(false))
					{
						m_Bum.TriggerBum(false);
					}
				}
				else
				{
					if (!m_Bum.TriggerBum(false))
					{
						m_Appleman.TriggerAppleman(false);
					}
				}
			}
		}
		else
		{
			// Bum
			if (!m_Bum.TriggerBum(false))
			{
				// Else randomly choose appleman or cat
				if (randApple < 0.5f)
				{
					if (!m_Appleman.TriggerAppleman(false))
					{
						m_Cat.TriggerCat(false);
					}
				}
				else
				{
					if (!m_Cat.TriggerCat(false))
					{
						m_Appleman.TriggerAppleman(false);
					}
				}
			}
		}
	}
}
