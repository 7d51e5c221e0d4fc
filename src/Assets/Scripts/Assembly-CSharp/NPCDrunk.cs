/*
 * Shows a toilet-joke line from the drunk once DrunkMakesToiletJoke is set. Two methods swap which
 * animation indices are set as idle, special or phoneme animations.
 */
using UnityEngine;

public class NPCDrunk : MonoBehaviour
{
	public NPCAnimation m_NPCAnimation;
	public GameObject m_DrunkSpeakerObject;
	private float m_ToiletJokeCountdown = 0.5f;

	void Update()
	{
		if (GameVariables.GetInstance() == null)
		{
			return;
		}

		if (GameManager.GetInstance().GetSceneState() != eSceneState.Normal)
		{
			return;
		}

		// The 0.5 s countdown advances only in the Normal scene state. After it expires, the line
		// waits for any open text to close, and clearing the flag makes it fire once. The
		// countdown is never reset, so a later re-set flag fires with no delay.
		if (GameVariables.GetInstance().GetBool(eGameVariable.DrunkMakesToiletJoke))
		{
			if (m_ToiletJokeCountdown > 0.0f)
			{
				m_ToiletJokeCountdown -= Time.deltaTime;
			}
			else
			{
				if (!TextDisplay.GetInstance().IsActive())
				{
					TextDisplay.GetInstance().ShowSpeakerText("<stringid:6,173>", eTextSpeaker.ThisNPC, m_DrunkSpeakerObject, false);
					GameVariables.GetInstance().UpdateBool(eGameVariable.DrunkMakesToiletJoke, false);
				}
			}
		}
	}

	void SetDrinkingIdle()
	{
		m_NPCAnimation.SetAnimationParameters(0, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(1, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(5, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(6, NPCAnimation.eAnimationType.Idle, 1.0f);
		m_NPCAnimation.PlayIdle();
	}

	void ResetIdle()
	{
		m_NPCAnimation.SetAnimationParameters(6, NPCAnimation.eAnimationType.Special, 0.0f);
		m_NPCAnimation.SetAnimationParameters(0, NPCAnimation.eAnimationType.Idle, 0.6f);
		m_NPCAnimation.SetAnimationParameters(1, NPCAnimation.eAnimationType.Idle, 0.4f);
		m_NPCAnimation.SetAnimationParameters(5, NPCAnimation.eAnimationType.Phonemes, 0.0f);
		m_NPCAnimation.PlayIdle();
	}
}
