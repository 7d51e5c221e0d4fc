/*
 * Plays the payphone ring once, on the first frame GameVariables exists, if the ringing flag is
 * set; the check never repeats.
 */
using UnityEngine;

public class QuikMartExteriorPayphone : MonoBehaviour {
	public AudioPlayer m_SFXPayphoneRing;

	private bool m_CheckPhone = true;

	void Update()
	{
		if( m_CheckPhone && GameVariables.GetInstance() != null )
		{
			m_CheckPhone = false;
			
			if( GameVariables.GetInstance().GetBool( eGameVariable.PayphoneRinging ) )
			{
				m_SFXPayphoneRing.PlayOnDemand(0.5f);
			}
		}
	}
}
