/*
 * Runs this object's verb override once the scene reaches its normal state, after holding input
 * blocked for half a second, and when m_CheckTriggerIntro is set it does so only if the
 * TriggerIntro flag is on, clearing that flag.
 */
using UnityEngine;

public class SceneIntro : MonoBehaviour
{
	public bool m_CheckTriggerIntro;

	private float m_DelayCountdown = 0.5f;

	private void Update()
	{
		if (GameVariables.GetInstance() == null)
		{
			return;
		}
		if (GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
		{
			if (m_CheckTriggerIntro)
			{
				// With the flag off the component disables itself, so the intro never runs.
				if (!GameVariables.GetInstance().GetBool(eGameVariable.TriggerIntro))
				{
					base.enabled = false;
					return;
				}
				m_CheckTriggerIntro = false;
				// Clearing the flag stops a later load of this scene from replaying the intro.
				GameVariables.GetInstance().UpdateBool(eGameVariable.TriggerIntro, false);
			}
			if (m_DelayCountdown > 0f)
			{
				// Input is re-blocked every frame of the countdown and released just before the
				// override starts.
				GameManager.GetInstance().BlockInput(true);
				m_DelayCountdown -= Time.deltaTime;
			}
			else
			{
				GameManager.GetInstance().BlockInput(false);
				GameManager.GetInstance().DoVerbOverrideBase(base.gameObject);
				base.enabled = false;
			}
		}
	}
}
