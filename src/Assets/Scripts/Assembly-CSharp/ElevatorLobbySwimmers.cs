using UnityEngine;

/// <summary>
/// Swims Jasmine and the whale back and forth between x = -16 and +16. Each pass picks a new random
/// height and size.
/// </summary>
public class ElevatorLobbySwimmers : MonoBehaviour
{
	private enum eSwimState
	{
		None = 0,
		Left,
		Right
	}

	private const float m_JasmineSpeed = 3.0f;
	private const float m_WhaleSpeed = 1.0f;
	private const float m_OffX = 16.0f;

	public GameObject m_Jasmine;
	public GameObject m_JasmineSwimmingPrefab;
	private SuperSprite m_JasmineSwimming;
	public GameObject m_Whale;
	public GameObject m_WhaleSwimPrefab;
	private SuperSprite m_WhaleSwim;

	private eSwimState m_JasmineSwimState;
	private eSwimState m_WhaleSwimState;

	// Use this for initialization
	private void Start ()
	{
		// Create jasmine swimming
		GameObject go_swim = Instantiate(m_JasmineSwimmingPrefab) as GameObject;
		// Zero offset and unit scale make the swimming sprite follow the parent's position and its
		// mirrored scale.
		go_swim.transform.parent = m_Jasmine.transform;
		go_swim.transform.localPosition = Vector3.zero;
		go_swim.transform.localScale = Vector3.one;
		m_JasmineSwimming = go_swim.GetComponent<SuperSprite>();
		// Create whale swimming
		go_swim = Instantiate(m_WhaleSwimPrefab) as GameObject;
		go_swim.transform.parent = m_Whale.transform;
		go_swim.transform.localPosition = Vector3.zero;
		go_swim.transform.localScale = Vector3.one;
		m_WhaleSwim = go_swim.GetComponent<SuperSprite>();
	}

	private bool m_SetSwimmers = true;

	// Update is called once per frame
	private void Update ()
	{
		if (GameVariables.GetInstance() == null)
		{
			// Skip update until all needed global variables are active in the scene
			return;
		}

		// Runs once, on the first update where GameVariables exists. The whale is hidden only when
		// Jasmine is also hidden and ViolatedWhale is false. If Jasmine is in the lobby, the whale
		// always stays.
		if (m_SetSwimmers)
		{
			m_SetSwimmers = false;
			if (!GameVariables.GetInstance().GetBool(eGameVariable.JasmineInLobby) )
			{
				m_Jasmine.SetActive(false);
				if (!GameVariables.GetInstance().GetBool(eGameVariable.ViolatedWhale))
				{
					m_Whale.SetActive(false);
				}
			}
		}

		if (m_Jasmine.activeSelf)	// Jasmine is in scene
		{
			if (m_JasmineSwimState == eSwimState.None)
			{
				StartJasmineSwimming();
			}
			else
			{
				Vector3 pos = m_Jasmine.transform.position;
				// The pass ends only after crossing the edge, so it overshoots by up to one
				// frame's step. At 3 units/s and 60 fps that is about 0.05 past 16.
				if (m_JasmineSwimState == eSwimState.Left && pos.x > -m_OffX)
				{
					pos.x -= (Time.deltaTime * m_JasmineSpeed);
					m_Jasmine.transform.position = pos;
				}
				else if (m_JasmineSwimState == eSwimState.Right && pos.x < m_OffX)
				{
					pos.x += (Time.deltaTime * m_JasmineSpeed);
					m_Jasmine.transform.position = pos;
				}
				else
				{
					// On the next update StartJasmineSwimming reverses the direction from the edge
					// just reached.
					m_JasmineSwimState = eSwimState.None;
				}
			}
		}
		if (m_Whale.activeSelf)
		{
			if (m_WhaleSwimState == eSwimState.None)
			{
				StartWhaleSwimming();
			}
			else
			{
				Vector3 pos = m_Whale.transform.position;
				if (m_WhaleSwimState == eSwimState.Left && pos.x > -m_OffX)
				{
					pos.x -= (Time.deltaTime * m_WhaleSpeed);
					m_Whale.transform.position = pos;
				}
				else if (m_WhaleSwimState == eSwimState.Right && pos.x < m_OffX)
				{
					pos.x += (Time.deltaTime * m_WhaleSpeed);
					m_Whale.transform.position = pos;
				}
				else
				{
					m_WhaleSwimState = eSwimState.None;
				}
			}
		}
	}

	// Set Jasmine to swim opposite to current direction
	private void StartJasmineSwimming()
	{
		Vector3 pos = m_Jasmine.transform.position;

		// If at starting position, start off to left
		if (pos.x == 0.0f && pos.y == 0.0f)
		{
			m_JasmineSwimState = eSwimState.Left;
			pos.x = m_OffX;
		}
		else
		{
			// Set direction based on current position
			if (pos.x <= -m_OffX)
			{
				m_JasmineSwimState = eSwimState.Right;
			}
			else if (pos.x >= m_OffX)
			{
				m_JasmineSwimState = eSwimState.Left;
			}
		}

		// Set swim depth
		pos.y = Random.Range(3f, 7f);
		// Set scale based on depth and moving direction
		float scale = 0.5f;
		// When y lands above 4, the scale is drawn from 0.25–0.5; between 3 and 4 it stays 0.5.
		if (pos.y > 4)
		{
			scale = Random.Range(0.25f, 0.5f);
		}
		Vector3 sc = new Vector3(scale, scale, 1f);
		// Left-moving swimmers get a negative x scale, which mirrors the sprite. The scale is
		// always positive here, so only the Left test ever flips it.
		if ((m_JasmineSwimState == eSwimState.Left && sc.x > 0.0f) || 
			(m_JasmineSwimState == eSwimState.Right && sc.x < 0.0f))
		{
			sc.x = sc.x * -1.0f;
		}

		// Set position, scale, and animation
		m_Jasmine.transform.position = pos;
		m_Jasmine.transform.localScale = sc;
		m_JasmineSwimming.DoAnim(0);
	}

	// Set Whale to swim opposite to current direction
	private void StartWhaleSwimming()
	{
		Vector3 pos = m_Whale.transform.position;
		
		// If at starting position, start off to right
		if (pos.x == 0.0f && pos.y == 0.0f)
		{
			m_WhaleSwimState = eSwimState.Right;
			pos.x = -m_OffX;
		}
		else
		{
			// Set direction based on current position
			if (pos.x <= -m_OffX)
			{
				m_WhaleSwimState = eSwimState.Right;
			}
			else if (pos.x >= m_OffX)
			{
				m_WhaleSwimState = eSwimState.Left;
			}
		}
		
		// Set swim depth
		pos.y = Random.Range(6.5f, 7.5f);
		// Set scale based on depth and moving direction
		float scale = Random.Range(0.4f, 0.5f);
		Vector3 sc = new Vector3(scale, scale, 1f);
		if ((m_WhaleSwimState == eSwimState.Left && sc.x > 0.0f) || 
			(m_WhaleSwimState == eSwimState.Right && sc.x < 0.0f))
		{
			sc.x = sc.x * -1.0f;
		}
		
		// Set position, scale, and animation
		m_Whale.transform.position = pos;
		m_Whale.transform.localScale = sc;
		m_WhaleSwim.DoAnim(0);
	}
}
