/*
 * Drives Fawn in the disco through an eFawnState machine. DanceSequence walks her from her chair
 * in two legs to a dance spot while Larry walks to his. She waits for Larry to be idle, then hands
 * off to the DiscoInteriorDance script. Afterwards StartWalking(WalkingToSit) returns both to
 * their seats, and Sitting releases input once the sit animation ends. Exit walks her out.
 * StartWalking sets the path and state, and Update lerps along it and switches state on arrival.
 */
using UnityEngine;

public class NPCFawnDisco : MonoBehaviour
{
	public enum eFawnState
	{
		NotApplicable,
		WalkingToDance1,
		WalkingToDance2,
		WalkingToSit,
		WaitingForLarry,
		Sitting,
		Exit
	}

	public NPCAnimation m_FawnAnimations;
	public GameObject m_FawnDestinationObject;
	public BoxCollider m_FawnCollider;
	public BoxCollider m_MoneyCollider;
	public GameObject m_FawnExitDestination;
	public GameObject m_DanceDialogue;
	public DiscoInteriorDance m_DanceScript;
	public GameObject m_FawnWalk;
	public GameObject m_FawnChair;
	public GameObject m_FawnStartDance1;
	public GameObject m_FawnStartDance2;
	public GameObject m_FawnEndDance;
	public GameObject m_LarryStartDance;
	public GameObject m_LarryEndDance;

	private Vector3 m_WalkStartPos;
	private Vector3 m_WalkEndPos;
	private float m_WalkTime;
	private float m_WalkCounter;
	private const float m_WalkSpeed = 3.0f;
	private eFawnState m_FawnState;
	private bool m_SetFawn = true;

	void Update()
	{
		if (m_SetFawn)
		{
			if (GameVariables.GetInstance() != null)
			{
				m_SetFawn = false;

				// Outside the cage location the parent is deactivated, which also stops this
				// component's Update.
				if (GameVariables.GetInstance().GetInt(eGameVariable.FawnLocation) != (int)eFawnLocation.IN_615_CAGE)
				{
					base.gameObject.transform.parent.gameObject.SetActive(false);
				}
			}
		}

		if (m_DanceScript != null)
		{
			// A finished dance reruns m_DanceDialogue with RandomNumber 1, while TriggerDance sets
			// 0 for the same dialogue object.
			if (m_DanceScript.DoneDancing())
			{
				m_DanceScript.ResetDancing();
				GameVariables.GetInstance().UpdateInt(eGameVariable.RandomNumber, 1);
				GameManager.GetInstance().DoVerbOverrideBase(m_DanceDialogue);
			}
		}

		switch (m_FawnState)
		{
			case eFawnState.NotApplicable:
				{
					break;
				}

			case eFawnState.WalkingToDance1:
			case eFawnState.WalkingToDance2:
			case eFawnState.WalkingToSit:
			case eFawnState.Exit:
				{
					if (m_WalkCounter < m_WalkTime)
					{
						float t = m_WalkCounter / m_WalkTime;

						if (t > 1.0f)
						{
							t = 1.0f;
						}

						m_FawnWalk.transform.position = Vector3.Lerp(m_WalkStartPos, m_WalkEndPos, t);
						m_WalkCounter += Time.deltaTime;

						// Scale follows LarryScalingManager at each position, and the sign of x is
						// kept so her facing stays the same.
						float scale = LarryScalingManager.GetInstance().GetScale(m_FawnWalk.transform.position);

						if (m_FawnWalk.transform.localScale.x > 0.0f)
						{
							m_FawnWalk.transform.localScale = new Vector3(scale, scale, 1.0f);
						}
						else
						{
							if (m_FawnWalk.transform.localScale.x < 0.0f)
							{
								m_FawnWalk.transform.localScale = new Vector3(-scale, scale, 1.0f);
							}
						}
					}
					else
					{
						// Arrival chains WalkingToDance1 into WalkingToDance2, and WalkingToDance2
						// into WaitingForLarry. WalkingToSit becomes Sitting with the floor glow
						// turned off, and Exit becomes NotApplicable.
						if (m_FawnState == eFawnState.WalkingToDance1)
						{
							StartWalking(eFawnState.WalkingToDance2);
						}
						else
						{
							if (m_FawnState == eFawnState.WalkingToDance2)
							{
								m_FawnState = eFawnState.WaitingForLarry;
								m_FawnAnimations.PlayAnimationAtIndex(4, false);
							}
							else
							{
								if (m_FawnState == eFawnState.WalkingToSit)
								{
									m_FawnState = eFawnState.Sitting;
									m_FawnAnimations.PlayAnimationAtIndex(2, false);
									m_DanceScript.m_FloorGlow.SetActive(false);
								}
								else
								{
									m_FawnState = eFawnState.NotApplicable;
									m_FawnAnimations.StopAll();
								}
							}
						}
					}

					break;
				}

			case eFawnState.WaitingForLarry:
				{
					// Once Larry reports idle, normal Larry is hidden and dance animation 0
					// starts. The state becomes NotApplicable, so this fires once.
					if (PlayerController.GetInstance().IsIdling())
					{
						m_FawnState = eFawnState.NotApplicable;
						m_FawnAnimations.StopAll();
						PlayerController.GetInstance().HideNormalLarry(true);
						m_DanceScript.PlayDanceAnim(0);
					}

					break;
				}

			case eFawnState.Sitting:
				{
					// When sit animation index 2 ends, the input blocked since WalkingToDance1 is
					// released, and an idle Larry is turned to face left.
					if (!m_FawnAnimations.IsAnimatingAtIndex(2))
					{
						m_FawnState = eFawnState.NotApplicable;
						m_FawnAnimations.PlayIdle();

						if (PlayerController.GetInstance().IsIdling())
						{
							PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
						}

						GameManager.GetInstance().BlockInput(false);
					}

					break;
				}
		}
	}

	/// <summary>
	/// The dance triggers only when all three gift flags (candy, rose, ring) are set, in any order.
	/// </summary>
	void CheckGifts()
	{
		if (GameVariables.GetInstance().GetBool(eGameVariable.GaveCandyToFawn))
		{
			if (GameVariables.GetInstance().GetBool(eGameVariable.GaveRoseToFawn))
			{
				if (GameVariables.GetInstance().GetBool(eGameVariable.GaveRingToFawn))
				{
					TriggerDance();
				}
			}
		}
	}

	void TriggerDance()
	{
		GameVariables.GetInstance().UpdateInt(eGameVariable.RandomNumber, 0);
		GameManager.GetInstance().DoVerbOverrideBase(m_DanceDialogue);
	}

	public void IdleAtDanceEnd()
	{
		m_FawnWalk.transform.position = m_FawnEndDance.transform.position;
		m_FawnAnimations.PlayAnimationAtIndex(4, false);
	}

	void Exit()
	{
		GameVariables.GetInstance().UpdateInt(eGameVariable.FawnLocation, (int)eFawnLocation.IN_CHAPEL);
		StartWalking(eFawnState.Exit);
	}

	/// <summary>
	/// NotApplicable, WaitingForLarry and Sitting leave everything unchanged. The sprite is not
	/// moved to the start here; Update's first lerp frame snaps it there. Walk time is distance /
	/// 3, so 9 units take 3 seconds.
	/// </summary>
	public void StartWalking(eFawnState fState)
	{
		Vector3 scale = m_FawnWalk.transform.localScale;

		if (fState == eFawnState.WalkingToDance1)
		{
			m_WalkStartPos = m_FawnChair.transform.position;
			m_WalkEndPos = m_FawnStartDance1.transform.position;
			m_FawnAnimations.PlayAnimationAtIndex(6, false);

			// Walking away from the chair the x scale is made positive; walking back to the chair
			// it is made negative.
			if (scale.x < 0.0f)
			{
				scale.x = -scale.x;
			}

			GameManager.GetInstance().BlockInput(true);
		}
		else
		{
			if (fState == eFawnState.WalkingToDance2)
			{
				m_WalkStartPos = m_FawnStartDance1.transform.position;
				m_WalkEndPos = m_FawnStartDance2.transform.position;
				m_FawnAnimations.PlayAnimationAtIndex(5, false);
			}
			else
			{
				if (fState == eFawnState.WalkingToSit)
				{
					m_WalkStartPos = m_FawnEndDance.transform.position;
					m_WalkEndPos = m_FawnChair.transform.position;
					m_FawnAnimations.PlayAnimationAtIndex(6, false);

					if (scale.x > 0.0f)
					{
						scale.x = -scale.x;
					}

					// Larry is shown again, placed at the dance end point and sent to his
					// destination while Fawn walks to the chair.
					PlayerController.GetInstance().HideNormalLarry(false);
					PlayerController.GetInstance().SetLarryObjectPosition(m_LarryEndDance.transform.position);
					PlayerController.GetInstance().WalkToDestinationObject(m_FawnDestinationObject);
				}
				else
				{
					if (fState == eFawnState.Exit)
					{
						m_WalkStartPos = m_FawnChair.transform.position;
						m_WalkEndPos = m_FawnExitDestination.transform.position;
						m_FawnAnimations.PlayAnimationAtIndex(6, false);

						if (scale.x < 0.0f)
						{
							scale.x = -scale.x;
						}

						m_FawnCollider.enabled = false;
						m_MoneyCollider.enabled = false;
					}
					else
					{
						return;
					}
				}
			}
		}

		m_FawnState = fState;
		m_FawnWalk.transform.localScale = scale;
		m_WalkTime = (Vector3.Distance(m_WalkStartPos, m_WalkEndPos) / m_WalkSpeed);
		m_WalkCounter = 0.0f;
	}

	void DanceSequence()
	{
		// Keeps the device screen from sleeping while the dance runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		StartWalking(eFawnState.WalkingToDance1);
		PlayerController.GetInstance().WalkToDestinationObject(m_LarryStartDance);
		m_DanceScript.StartMusic();
	}
}
