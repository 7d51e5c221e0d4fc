/*
 * Shows Fawn in the chapel when FawnLocation is IN_CHAPEL. Exit sets her location to the honeymoon
 * suite at once, disables her collider and walks her to the exit destination. She then moves
 * downward until she is off screen and deactivated.
 */
using UnityEngine;

public class NPCFawnChapel : MonoBehaviour
{
	public GameObject m_Fawn;
	public BoxCollider m_BoxCollider;
	public NPCAnimation m_NPCAnimation;
	public GameObject m_ExitDestinationObject;
	public GameObject m_FawnIntroDialogue;

	private Vector3 m_StartPos;
	private Vector3 m_EndPos;
	private const float m_WalkSpeed = 2.0f;
	private float m_WalkTime;
	private float m_WalkCounter;
	private const float m_OffScreenY = -21.0f;
	private bool m_Exiting;
	private bool m_SetFawn = true;

	void Update()
	{
		if (m_SetFawn)
		{
			if (GameVariables.GetInstance() != null)
			{
				m_SetFawn = false;

				if (GameVariables.GetInstance().GetInt(eGameVariable.FawnLocation) == (int)eFawnLocation.IN_CHAPEL)
				{
					m_Fawn.SetActive(true);
				}
				else
				{
					m_Fawn.SetActive(false);
				}
			}
		}

		if (m_Exiting)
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

				// Scale is recomputed from LarryScalingManager at each new position, and the sign
				// of x is kept so her facing is preserved. An x scale of exactly zero is left as
				// it is.
				float scale = LarryScalingManager.GetInstance().GetScale(m_Fawn.transform.position);

				if (m_Fawn.transform.localScale.x > 0.0f)
				{
					m_Fawn.transform.localScale = new Vector3(scale, scale, 1.0f);
				}
				else
				{
					if (m_Fawn.transform.localScale.x < 0.0f)
					{
						m_Fawn.transform.localScale = new Vector3(-scale, scale, 1.0f);
					}
				}
			}
			else
			{
				// After reaching the destination she moves down 2 units per second until y is -21
				// or lower, then the object is hidden.
				Vector3 position = m_Fawn.transform.position;

				if (position.y > m_OffScreenY)
				{
					position.y -= (Time.deltaTime * m_WalkSpeed);
					m_Fawn.transform.position = position;
				}
				else
				{
					m_Exiting = false;
					m_Fawn.SetActive(false);
				}
			}
		}
	}

	void Exit()
	{
		m_Exiting = true;
		GameVariables.GetInstance().UpdateInt(eGameVariable.FawnLocation, (int)eFawnLocation.IN_HONEYMOON_SUITE);
		m_BoxCollider.enabled = false;
		m_NPCAnimation.PlayAnimationAtIndex(1, false);
		m_StartPos = m_Fawn.transform.position;
		m_EndPos = m_ExitDestinationObject.transform.position;
		// For example, a 6-unit walk at 2 units per second takes 3 seconds.
		m_WalkTime = (Vector3.Distance(m_StartPos, m_EndPos) / m_WalkSpeed);
	}
}
