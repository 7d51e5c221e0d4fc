/*
 * Runs the toilet flood death. StartFlooding plays the flood and floor animations and sounds and
 * fades out the music and ambiance. Update then waits one second before raising m_RoomFill at 60
 * units per second. When its y reaches 0, Larry switches to idle animation 2 and the
 * breath-holding sound starts. Separately, Update starts the toilet's idle animation once the
 * flood animation has finished.
 */
using UnityEngine;

public class BarToiletDeath : MonoBehaviour
{
	public NPCAnimation m_LarryDeathAnimations;
	public SuperSprite m_ToiletFlood;
	public SuperSprite m_ToiletFloodIdle;
	public SuperSprite m_FloorSpread;
	public GameObject m_RoomFill;
	public AudioSource m_SFXOverflow;
	public AudioSource m_SFXUnderwater;
	public AudioSource m_SFXHoldBreath;
	public AudioPlayer m_DeathMusic;
	private bool m_Flooding = false;
	private bool m_CheckToiletIdle = false;
	/// <summary>
	/// Never reset, so a second StartFlooding on the same instance skips the delay.
	/// </summary>
	private float m_FillDelay = 1f;
	private float m_FillSpeed = 60f;
	
	void Update()
	{
		if( m_Flooding == true )
		{
			if( m_FillDelay > 0f )
			{
				m_FillDelay -= Time.deltaTime;
			}
			else
			{
				Vector3 currPos = m_RoomFill.transform.position;
				// Example: starting at y -120, the fill rises for two seconds after the delay; the
				// last step can overshoot 0 slightly.
				if( currPos.y < 0f )
				{
					currPos.y += Time.deltaTime * m_FillSpeed;
					m_RoomFill.transform.position = currPos;
				}
				else
				{
					m_LarryDeathAnimations.SetAnimationParameters(2, NPCAnimation.eAnimationType.Idle, 1f);
					m_LarryDeathAnimations.PlayIdle();
					m_SFXHoldBreath.Play();
					m_Flooding = false;
				}
			}
		}
		
		if( m_CheckToiletIdle == true )
		{
			if( m_ToiletFlood.IsAnimating() == false )
			{
				m_CheckToiletIdle = false;
				m_ToiletFloodIdle.PlayAnim(0);
			}
		}
	}
	
	private void StartFlooding()
	{
		m_Flooding = true;
		m_CheckToiletIdle = true;
		m_ToiletFlood.PlayAnim(0);
		m_FloorSpread.PlayAnim(0);
		AudioManager.GetInstance().FadeOutOnDemand(eAudioType.BackgroundMusic, 0.5f);
		AudioManager.GetInstance().FadeOutOnDemand(eAudioType.Ambiance, 0.5f);
		m_SFXOverflow.Play();
		m_SFXUnderwater.Play();
	}
	
	private void StopHoldingBreath()
	{
		m_SFXHoldBreath.Stop();
	}
	
	private void PlayDeathMusic()
	{
		m_DeathMusic.PlayOnDemand(0.5f);
	}
}
