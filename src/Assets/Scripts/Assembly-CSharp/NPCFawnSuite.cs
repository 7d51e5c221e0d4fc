/*
 * Runs Fawn's honeymoon suite scene: dialogue steps, a timed fight cloud that ends with Larry tied
 * up, and her exit. Each dialogue step sets RandomNumber before running the same m_TieUpDialogue.
 * StartDialogue1 sets 0, the post-fight step sets 1, CheckWallet sets 2 and EndDialogue sets 3.
 * Only the FightCloud and Exit states do work in Update; the others just mark progress.
 */
using UnityEngine;

public class NPCFawnSuite : MonoBehaviour
{
	private enum eFawnState
	{
		NotApplicable,
		Dialogue1,
		FightCloud,
		Dialogue2,
		Exit
	}

	private eFawnState m_FawnState;
	private Vector3 m_StartPos;
	private Vector3 m_EndPos;
	private const float m_WalkSpeed = 4.0f;
	private float m_WalkTime;
	private float m_WalkCounter;
	public GameObject m_Fawn;
	public BoxCollider m_BoxCollider;
	public NPCAnimation m_NPCAnimation;
	public GameObject m_ExitDestinationObject;
	public GameObject m_TieUpDialogue;
	public GameObject m_WineObject;
	public GameObject m_WineImage;
	public FightCloud m_FightCloudScript;
	/// <summary>
	/// Counted down only in FightCloud and never reset, so a second fight would end on its next
	/// frame.
	/// </summary>
	private float m_FightCountdown = 8.75f;

	private bool m_SetFawn = true;

	void OnDestroy()
	{
		GameVariables.GetInstance().ResetRandomNumber();
	}

	void Update()
	{
		if (m_SetFawn)
		{
			if (GameVariables.GetInstance() != null)
			{
				m_SetFawn = false;

				// Runs once, on the first frame GameVariables exists, and shows Fawn only if her
				// location is IN_HONEYMOON_SUITE.
				if (GameVariables.GetInstance().GetInt(eGameVariable.FawnLocation) == (int)eFawnLocation.IN_HONEYMOON_SUITE)
				{
					m_Fawn.SetActive(true);
				}
				else
				{
					m_Fawn.SetActive(false);
				}
			}
		}

		if (m_FawnState == eFawnState.FightCloud)
		{
			// After 8.75 seconds the fight stops and Larry is tied up. Fawn is turned to negative
			// x scale with animation 3, the second dialogue runs, and the input blocked by
			// StartFightCloud is released.
			if (m_FightCountdown > 0.0f)
			{
				m_FightCountdown -= Time.deltaTime;
			}
			else
			{
				m_FawnState = eFawnState.Dialogue2;
				m_FightCloudScript.StopFight();
				HoneymoonSuiteTiedUp.GetInstance().LarryTiedUp();
				Vector3 scale = m_Fawn.transform.localScale;

				if (scale.x > 0.0f)
				{
					scale.x = -scale.x;
					m_Fawn.transform.localScale = scale;
				}

				m_NPCAnimation.PlayAnimationAtIndex(3, false);
				GameVariables.GetInstance().UpdateInt(eGameVariable.RandomNumber, 1);
				GameManager.GetInstance().DoVerbOverrideBase(m_TieUpDialogue);
				GameManager.GetInstance().BlockInput(false);
			}
		}
		else
		{
			if (m_FawnState == eFawnState.Exit)
			{
				if (m_WalkCounter < m_WalkTime)
				{
					float t = m_WalkCounter / m_WalkTime;

					if (t > 1.0f)
					{
						t = 1.0f;
					}

					m_Fawn.transform.position = Vector3.Lerp(m_StartPos, m_EndPos, t);
					m_WalkCounter += Time.deltaTime;
				}
				else
				{
					// On arrival the animations stop, but Fawn stays active at the exit
					// destination.
					m_FawnState = eFawnState.NotApplicable;
					m_NPCAnimation.StopAll();
				}
			}
		}
	}

	void StartDialogue1()
	{
		m_FawnState = eFawnState.Dialogue1;
		GameVariables.GetInstance().UpdateInt(eGameVariable.RandomNumber, 0);
		GameManager.GetInstance().DoVerbOverrideBase(m_TieUpDialogue);
	}

	/// <summary>
	/// Each idle setup sets two indices to Special, one to Idle with third argument 1, and one to
	/// Phonemes, then replays idle.
	/// </summary>
	void SetDrinkingIdle()
	{
		m_NPCAnimation.SetAnimationParameters(0, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(8, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(10, NPCAnimation.eAnimationType.Idle, 1.0f);
		m_NPCAnimation.SetAnimationParameters(11, NPCAnimation.eAnimationType.Phonemes, 0.0f);
		m_NPCAnimation.PlayIdle();
	}

	void SetBedIdle()
	{
		m_NPCAnimation.SetAnimationParameters(10, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(11, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(0, NPCAnimation.eAnimationType.Idle, 1.0f);
		m_NPCAnimation.SetAnimationParameters(8, NPCAnimation.eAnimationType.Phonemes, 0.0f);
		m_NPCAnimation.PlayIdle();
	}

	void SetStandIdle()
	{
		m_NPCAnimation.SetAnimationParameters(0, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(8, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(3, NPCAnimation.eAnimationType.Idle, 1.0f);
		m_NPCAnimation.SetAnimationParameters(9, NPCAnimation.eAnimationType.Phonemes, 0.0f);
		m_NPCAnimation.PlayIdle();
	}

	/// <summary>
	/// Fades background music with a 0.5 argument, hides normal Larry and blocks input until the
	/// countdown in Update ends the fight.
	/// </summary>
	void StartFightCloud()
	{
		m_FawnState = eFawnState.FightCloud;
		AudioManager.GetInstance().FadeOutOnDemand(eAudioType.BackgroundMusic, 0.5f);
		m_FightCloudScript.StartFight();
		m_NPCAnimation.StopAll();
		PlayerController.GetInstance().HideNormalLarry(true);
		GameManager.GetInstance().BlockInput(true);
	}

	void CheckWallet()
	{
		GameVariables.GetInstance().UpdateInt(eGameVariable.RandomNumber, 2);
		GameManager.GetInstance().DoVerbOverrideBase(m_TieUpDialogue);
	}

	void EndDialogue()
	{
		GameVariables.GetInstance().UpdateInt(eGameVariable.RandomNumber, 3);
		GameManager.GetInstance().DoVerbOverrideBase(m_TieUpDialogue);
	}

	/// <summary>
	/// Marks Fawn GONE, disables her collider and walks her to the exit at 4 units per second, so
	/// 12 units take 3 seconds.
	/// </summary>
	void Exit()
	{
		m_FawnState = eFawnState.Exit;
		GameVariables.GetInstance().UpdateInt(eGameVariable.FawnLocation, (int)eFawnLocation.GONE);
		m_BoxCollider.enabled = false;
		m_NPCAnimation.PlayAnimationAtIndex(4, false);
		Vector3 scale = m_Fawn.transform.localScale;

		if (scale.x > 0.0f)
		{
			scale.x = -scale.x;
			m_Fawn.transform.localScale = scale;
		}

		m_StartPos = m_Fawn.transform.position;
		m_EndPos = m_ExitDestinationObject.transform.position;
		m_WalkTime = (Vector3.Distance(m_StartPos, m_EndPos) / m_WalkSpeed);
		int money = GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney);

		// Caps TotalMoney at 5: a value of 40 becomes 5, while 3 is left unchanged.
		if (money > 5)
		{
			GameVariables.GetInstance().UpdateInt(eGameVariable.TotalMoney, 5);
		}
	}
}
