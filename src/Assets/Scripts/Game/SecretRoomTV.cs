/*
 * Turns the TV glow and channel music on once from the TVOn flag after background music is
 * playing, and on a remote click shows the glow, plays the channel sound and switches music after
 * a delay.
 */
using UnityEngine;

public class SecretRoomTV : MonoBehaviour
{
	public GameObject m_TVGlow;

	public AudioSource m_SFXTVChangeChannel;

	public AudioPlayer[] m_TVMusic = new AudioPlayer[8];

	/// <summary>
	/// Delay of 1.625 seconds between the remote click and the channel change.
	/// </summary>
	private float m_ClickTime = 13f / 8f;

	private bool m_CheckTV = true;

	private void Update()
	{
		// Waiting for background music means channel music is only started once other music is
		// already going.
		if (this.m_CheckTV && GameVariables.GetInstance() != null && AudioManager.GetInstance().IsBackgroundMusicPlaying())
		{
			this.m_CheckTV = false;
			if (GameVariables.GetInstance().GetBool(eGameVariable.TVOn))
			{
				this.m_TVGlow.SetActive(true);
				this.PlayChannelMusic();
			}
			else
			{
				this.m_TVGlow.SetActive(false);
			}
		}
	}

	private void ClickRemote()
	{
		base.Invoke("ChangeTV", this.m_ClickTime);
	}

	private void ChangeTV()
	{
		this.m_TVGlow.SetActive(true);
		this.m_SFXTVChangeChannel.Play();
		this.PlayChannelMusic();
	}

	private void PlayChannelMusic()
	{
		// Channels start at 1, so channel 1 plays index 0 and the stored channel must lie between
		// 1 and the array length.
		int channel = GameVariables.GetInstance().GetInt(eGameVariable.TVChannel);
		this.m_TVMusic[channel - 1].PlayOnDemand(0f);
	}
}
