/*
 * Shows Faith only when FaithOn8thFloor is set. WalkAway walks her off to the left with input
 * blocked, then clears that flag, zeroes AdamDoorDoCount, hides her and unblocks input.
 */
using UnityEngine;

public class NPCFaith : MonoBehaviour
{
	public GameObject m_FaithObject;
	public NPCAnimation m_FaithAnimations;

	private bool m_SetFaith = true;
	private bool m_Walking;
	private float m_WalkSpeed = 5.0f;
	private float m_OffScreenX = -20.0f;

	void Update()
	{
		// The visibility check runs once, on the first frame GameVariables exists. Walking is not
		// processed before then.
		if (m_SetFaith)
		{
			if (GameVariables.GetInstance() != null)
			{
				m_SetFaith = false;

				if (GameVariables.GetInstance().GetBool(eGameVariable.FaithOn8thFloor))
				{
					m_FaithObject.SetActive(true);
				}
				else
				{
					m_FaithObject.SetActive(false);
				}
			}
		}
		else
		{
			if (m_Walking)
			{
				Vector3 position = m_FaithObject.transform.position;

				if (position.x > m_OffScreenX)
				{
					// At 5 units per second, starting from x = 0, she reaches -20 in 4 seconds.
					position.x -= (m_WalkSpeed * Time.deltaTime);
					m_FaithObject.transform.position = position;
				}
				else
				{
					m_Walking = false;
					GameVariables.GetInstance().UpdateBool(eGameVariable.FaithOn8thFloor, false);
					GameVariables.GetInstance().UpdateInt(eGameVariable.AdamDoorDoCount, 0);
					m_FaithObject.SetActive(false);
					GameManager.GetInstance().BlockInput(false);
				}
			}
		}
	}

	void TurnLeft()
	{
		Vector3 scale = m_FaithObject.transform.localScale;

		if (scale.x > 0.0f)
		{
			scale.x = scale.x * -1.0f;
		}

		m_FaithObject.transform.localScale = scale;
	}

	void WalkAway()
	{
		m_Walking = true;
		GameManager.GetInstance().BlockInput(true);
		m_FaithAnimations.PlayAnimationAtIndex(2, false);
	}
}
