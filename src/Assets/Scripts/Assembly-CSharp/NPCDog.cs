/*
 * Makes a dog walk from a spawn point to Larry, pee on him and walk out to an exit point, driven
 * by an eDogState machine in Update. SetPoints must run first, because StartMoving reads the spawn
 * and exit objects. StartMoving sets up each straight walk and the new state. Update lerps along
 * that walk and picks the next state on arrival. PeeOnLarry blocks input and sets PeedOn, which
 * stops later visits.
 */
using UnityEngine;

public class NPCDog : MonoBehaviour
{
	public enum eDogState
	{
		NotInScene,
		Enter,
		Exit,
		Cancel,
		Pee,
		Idling,
		AutoPause
	}

	public NPCAnimation m_DogAnimations;
	public NPCAnimation m_LarryDogAnimations;
	public GameObject m_IntroDialogue;
	public GameObject m_PeeDialogue;

	private const float m_WalkSpeed = 2.5f;
	private GameObject m_SpawnPoint;
	private GameObject m_ExitPoint;
	private float m_ZLimit;
	private Vector3 m_StartPosition;
	private Vector3 m_EndPosition;
	private float m_MoveTime;
	private float m_MoveCounter;
	private float m_IntroX = 12.0f;
	private const float m_IdleTime = 20.0f;
	private float m_IdleCounter;

	/// <summary>
	/// m_ResumeDogState holds the state saved by Pause for Resume to restore. Idling has no case in
	/// Update, so the dog stays frozen until Resume runs.
	/// </summary>
	private NPCDog.eDogState m_DogState;
	private NPCDog.eDogState m_ResumeDogState;
	private bool m_LarryReacting;
	private bool m_TriggerIntro;

	void Start()
	{
		m_DogAnimations.StopAll();
	}

	void Update()
	{
		if (GameVariables.GetInstance() == null)
		{
			return;
		}

		if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetLarryObject() == null)
		{
			return;
		}

		// For a spawn at positive x, the intro fires when the dog's x drops to 12 or less; from
		// the other side, when it rises to -12 or more. The flag is cleared first, so the dialogue
		// plays once per walk.
		if (m_TriggerIntro)
		{
			if (m_SpawnPoint.transform.position.x > 0.0f)
			{
				if (base.gameObject.transform.position.x <= m_IntroX)
				{
					TriggerIntro(false);
					GameManager.GetInstance().DoVerbOverrideBase(m_IntroDialogue);
				}
			}
			else
			{
				if (base.gameObject.transform.position.x >= -m_IntroX)
				{
					TriggerIntro(false);
					GameManager.GetInstance().DoVerbOverrideBase(m_IntroDialogue);
				}
			}
		}

		switch (m_DogState)
		{
			case NPCDog.eDogState.NotInScene:
				{
					// The visit timer runs only before Larry has been peed on, and only while
					// CancelDog(true) is false. Any frame with a cancel condition resets it, so 20
					// unbroken seconds are needed. If the z limit makes StartMoving refuse the
					// walk, the state stays NotInScene and the dog waits another 20 seconds.
					if (!GameVariables.GetInstance().GetBool(eGameVariable.PeedOn))
					{
						if (!CancelDog(true))
						{
							m_IdleCounter += Time.deltaTime;
						}
						else
						{
							m_IdleCounter = 0.0f;
						}

						if (m_IdleCounter > m_IdleTime)
						{
							m_IdleCounter = 0.0f;
							StartMoving(NPCDog.eDogState.Enter);
						}
					}
					break;
				}

			case NPCDog.eDogState.Enter:
			case NPCDog.eDogState.Exit:
			case NPCDog.eDogState.Cancel:
				{
					// m_MoveTime is distance / 2.5, so a 10-unit walk lasts 4 seconds. A
					// zero-length walk gives m_MoveTime 0, so the else branch runs on the first
					// frame.
					if (m_MoveCounter < m_MoveTime)
					{
						float t = m_MoveCounter / m_MoveTime;

						if (t > 1.0f)
						{
							t = 1.0f;
						}

						base.gameObject.transform.position = Vector3.Lerp(m_StartPosition, m_EndPosition, t);
						m_MoveCounter += Time.deltaTime;
					}
					else
					{
						// Arriving from Enter starts the pee, which changes the state so the Enter
						// check below is skipped. Arriving from Exit or Cancel parks the dog
						// off-scene and restarts the idle timer.
						if (m_DogState == NPCDog.eDogState.Enter)
						{
							PeeOnLarry();
						}
						else
						{
							m_DogState = NPCDog.eDogState.NotInScene;
							m_DogAnimations.StopAll();
							m_IdleCounter = 0.0f;
						}
					}

					// While entering, a cancel condition (with open text ignored) sends the dog
					// back to its spawn. Otherwise, active text parks it in AutoPause until the
					// text closes.
					if (m_DogState == NPCDog.eDogState.Enter)
					{
						if (CancelDog(false))
						{
							StartMoving(NPCDog.eDogState.Cancel);
						}
						else
						{
							if (TextDisplay.GetInstance().IsActive())
							{
								m_DogState = NPCDog.eDogState.AutoPause;
								m_DogAnimations.PlayIdle();
							}
						}
					}
					break;
				}

			case NPCDog.eDogState.Pee:
				{
					// Once pee animation index 1 stops, the dog leaves. Input is released here
					// only if Larry's reaction has already ended; otherwise the block below
					// releases it.
					if (!m_DogAnimations.IsAnimatingAtIndex(1))
					{
						GameManager.GetInstance().DoVerbOverrideBase(m_PeeDialogue);
						StartMoving(NPCDog.eDogState.Exit);

						if (!m_LarryReacting)
						{
							GameManager.GetInstance().BlockInput(false);
						}
					}
					break;
				}

			case NPCDog.eDogState.AutoPause:
				{
					if (!TextDisplay.GetInstance().IsActive())
					{
						m_DogState = NPCDog.eDogState.Enter;
						m_DogAnimations.PlayAnimationAtIndex(0, false);
					}
					break;
				}
		}

		if (m_LarryReacting)
		{
			if (!m_LarryDogAnimations.IsAnimatingAtIndex(0))
			{
				m_LarryReacting = false;
				m_LarryDogAnimations.StopCurrentAnimation();

				// This is skipped while the dog is still in Pee, so input stays blocked until the
				// pee case releases it. Input is freed only after both animations end, in either
				// order.
				if (m_DogState != NPCDog.eDogState.Pee)
				{
					GameManager.GetInstance().BlockInput(false);
				}
			}
		}
	}

	bool CancelDog(bool checkText = true)
	{
		if (!PlayerController.GetInstance().IsIdling())
		{
			return true;
		}

		if (GameManager.GetInstance().IsBlockInputActive())
		{
			return true;
		}
			
		if (GameVariables.GetInstance().GetBool(eGameVariable.CalledTaxi))
		{
			return true;
		}

		if (checkText && TextDisplay.GetInstance().IsActive())
		{
			return true;
		}

		if (NPCAppleman.GetInstance().IsShowingList())
		{
			return true;
		}

		return false;
	}

	public void SetPoints(GameObject spawn, GameObject exit, float zLimit)
	{
		m_SpawnPoint = spawn;
		m_ExitPoint = exit;
		m_ZLimit = zLimit;
	}

	/// <summary>
	/// Sets start and end points for the given walk and derives m_MoveTime at m_WalkSpeed. It
	/// starts walk animation index 0, snaps the dog to the start and flips the sprite. Any state
	/// other than Enter, Exit or Cancel changes nothing.
	/// </summary>
	void StartMoving(NPCDog.eDogState dState)
	{
		if (dState == NPCDog.eDogState.Enter)
		{
			m_StartPosition = m_SpawnPoint.transform.position;
			m_EndPosition = PlayerController.GetInstance().GetLarryObject().transform.position;

			// A non-zero m_ZLimit rejects Larry positions with a larger z. The early return leaves
			// state, animation and position untouched.
			if ((m_ZLimit != 0.0f) && (m_EndPosition.z > m_ZLimit))
			{
				return;
			}

			// The dog stops 2.25 units past Larry, on the side away from its spawn, and 0.1
			// further in z. For example, spawn x 20 and Larry x 5 give an end x of 2.75.
			if (m_EndPosition.x < m_StartPosition.x)
			{
				m_EndPosition.x = m_EndPosition.x - 2.25f;
			}
			else
			{
				m_EndPosition.x = m_EndPosition.x + 2.25f;
			}

			m_EndPosition.z = m_EndPosition.z + 0.1f;
			m_StartPosition.y = m_EndPosition.y;
			m_StartPosition.z = m_EndPosition.z;

			CheckToTriggerIntro();
		}
		else if (dState == NPCDog.eDogState.Exit)
		{
			m_StartPosition = base.gameObject.transform.position;
			m_EndPosition = m_ExitPoint.transform.position;
			m_EndPosition.y = m_StartPosition.y;
			m_EndPosition.z = m_StartPosition.z;
		}
		else if (dState == NPCDog.eDogState.Cancel)
		{
			m_StartPosition = base.gameObject.transform.position;
			m_EndPosition = m_SpawnPoint.transform.position;
			m_EndPosition.y = m_StartPosition.y;
			m_EndPosition.z = m_StartPosition.z;
		}
		else
		{
			return;
		}

		m_MoveCounter = 0.0f;
		m_MoveTime = (Vector3.Distance(m_StartPosition, m_EndPosition) / m_WalkSpeed);
		m_DogAnimations.PlayAnimationAtIndex(0, false);
		m_DogState = dState;
		Vector3 scale = base.gameObject.transform.localScale;

		// The x scale is positive when heading toward lower x and negative otherwise.
		if (m_EndPosition.x < m_StartPosition.x)
		{
			if (scale.x < 0.0f)
			{
				scale.x = scale.x * -1.0f;
			}
		}
		else
		{
			if (scale.x > 0.0f)
			{
				scale.x = scale.x * -1.0f;
			}
		}

		base.gameObject.transform.position = m_StartPosition;
		base.gameObject.transform.localScale = scale;
	}

	/// <summary>
	/// Blocks input and cancels Larry's interaction before both animations start. m_LarryReacting
	/// lets Update release input when Larry's animation ends.
	/// </summary>
	void PeeOnLarry()
	{
		m_DogState = NPCDog.eDogState.Pee;
		GameManager.GetInstance().BlockInput(true);
		PlayerController.GetInstance().CancelInteraction();
		m_DogAnimations.PlayAnimationAtIndex(1, false);
		m_LarryDogAnimations.PlayAnimationAtIndex(0, false);
		m_LarryReacting = true;
		GameVariables.GetInstance().UpdateBool(eGameVariable.PeedOn, true);
		GameVariables.GetInstance().UpdateBool(eGameVariable.NeverPeedOn, false);
	}

	void Pause()
	{
		m_ResumeDogState = m_DogState;
		m_DogState = NPCDog.eDogState.Idling;
		m_DogAnimations.PlayIdle();
	}

	void Resume()
	{
		m_DogState = m_ResumeDogState;
		m_DogAnimations.PlayAnimationAtIndex(0, false);
	}

	/// <summary>
	/// Arms the intro only if ShowDogIntro is set and Larry stands at least one unit inside the
	/// crossing line on the spawn side. For example, with a spawn at positive x, Larry's x must be
	/// below 11.
	/// </summary>
	void CheckToTriggerIntro()
	{
		TriggerIntro(false);

		if (!GameVariables.GetInstance().GetBool(eGameVariable.ShowDogIntro))
		{
			return;
		}

		float larryX = PlayerController.GetInstance().GetLarryObject().transform.position.x;

		if (m_SpawnPoint.transform.position.x > 0.0f)
		{
			if (larryX < (m_IntroX - 1.0f))
			{
				TriggerIntro(true);
			}
		}
		else
		{
			if (larryX > (-m_IntroX + 1.0f))
			{
				TriggerIntro(true);
			}
		}
	}

	void TriggerIntro(bool triggerIt)
	{
		m_TriggerIntro = triggerIt;
	}
}
