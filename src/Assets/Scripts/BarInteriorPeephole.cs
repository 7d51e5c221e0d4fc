/*
 * Opens the bar peephole for twenty seconds. OpenPeephole hides the peephole object, plays a sound
 * and sets PeepHoleOpen, and Update counts down and closes it again. On the first frame
 * GameVariables exists, the peephole is forced closed, so a saved open state never carries over
 * when the scene loads.
 */
using UnityEngine;

public class BarInteriorPeephole : MonoBehaviour
{
	private const float m_OpenTime = 20f;
	
	public GameObject m_Peephole;
	public AudioSource m_SFXPeepholeOpen;
	public AudioSource m_SFXPeepholeClose;
	
	private float m_OpenCountdown = 0f;
	private bool m_IsOpen = false;
	private bool m_ResetPeephole = true;
	
	void Update()
	{
		if( m_ResetPeephole == true && GameVariables.GetInstance() != null )
		{
			m_ResetPeephole = false;
			m_Peephole.SetActive(true);
			GameVariables.GetInstance().UpdateBool(eGameVariable.PeepHoleOpen, false);
		}
		
		if( m_IsOpen == true )
		{
			// It closes on the first frame after the countdown reaches zero or below.
			if( m_OpenCountdown > 0f )
			{
				m_OpenCountdown -= Time.deltaTime;
			}
			else
			{
				m_IsOpen = false;
				m_Peephole.SetActive(true);
				m_SFXPeepholeClose.Play();
				GameVariables.GetInstance().UpdateBool(eGameVariable.PeepHoleOpen, false);
			}
		}
	}
	
	void OpenPeephole()
	{
		m_IsOpen = true;
		m_OpenCountdown = m_OpenTime;
		m_Peephole.SetActive(false);
		m_SFXPeepholeOpen.Play();
		GameVariables.GetInstance().UpdateBool(eGameVariable.PeepHoleOpen, true);
	}

    public void showPoints()
    {
        InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Use_the_Password, 300);
    }
}
