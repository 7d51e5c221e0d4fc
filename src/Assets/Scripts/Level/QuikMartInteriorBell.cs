/*
 * Reads the intro flag on the first frame GameVariables exists, but holds the bell sound until the
 * scene state is Normal, then plays it once.
 */
using UnityEngine;

public class QuikMartInteriorBell : MonoBehaviour {
	public AudioSource m_BellSFX;

	private bool m_PlayIt;

	private bool m_CheckBell = true;

	void Update()
	{
		if( GameVariables.GetInstance() == null )
			return;

		if( m_CheckBell )
		{
			m_CheckBell = false;
			
			if( GameVariables.GetInstance().GetBool( eGameVariable.TriggerIntro ) )
			{
				m_PlayIt = true;
			}
		}
		
		if( m_PlayIt && GameManager.GetInstance().GetSceneState() == eSceneState.Normal )
		{
			m_PlayIt = false;
			
			m_BellSFX.Play();
		}
	}
}
