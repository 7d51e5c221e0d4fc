/*
 * Turns on firework objects one per second in array order and wraps back to the first. Nothing
 * here turns them off; an object that is still active when its turn comes is skipped, and its
 * index does not advance.
 */
using UnityEngine;

public class CreditsFireworksUpdate : MonoBehaviour
{
	private enum eFireworksState
	{
		None,
		Start,
		AllOn
	}

	private const float m_FireworksDelayTime = 1f;

	public GameObject[] m_Fireworks;

	private float m_FireworksDelayCountdown;

	private int index;

	private CreditsFireworksUpdate.eFireworksState m_FireworksState;

	private void Start()
	{
		for (int i = 0; i < this.m_Fireworks.Length; i++)
		{
			this.m_Fireworks[i].SetActive(false);
		}
		this.m_FireworksState = CreditsFireworksUpdate.eFireworksState.Start;
		// Zero, so the first firework lights on the first frame; m_Fireworks must not be empty.
		this.m_FireworksDelayCountdown = 0f;
	}

	private void Update()
	{
		if (this.m_FireworksDelayCountdown > 0f)
		{
			this.m_FireworksDelayCountdown -= Time.deltaTime;
		}
		else
		{
			if (!this.m_Fireworks[this.index].activeSelf)
			{
				this.m_Fireworks[this.index].SetActive(true);
				this.index++;
				if (this.index == this.m_Fireworks.Length)
				{
					this.index = 0;
				}
			}
			this.m_FireworksDelayCountdown = m_FireworksDelayTime;
		}
	}
}
