/*
 * Plays blackjack-machine sound effects through two AudioSources that Awake adds to this object.
 * Every clip except the card sound shares one source, so starting any of them cuts off whatever
 * that source was playing. The card sound has its own source, so it can overlap the others.
 */
using UnityEngine;

public class BlackJackMachineSFXManager : MonoBehaviour
{
	private AudioSource m_AudioSource;

	private AudioSource m_AudioSourceCardSound;

	public AudioClip m_Bust;

	public AudioClip m_BetUp;

	public AudioClip m_BetDown;

	public AudioClip m_Deal;

	public AudioClip m_DoubleDown;

	public AudioClip m_Error;

	public AudioClip m_Split;

	public AudioClip m_Stay;

	public AudioClip m_Surrender;

	public AudioClip m_Win;

	public AudioClip m_Push;

	public AudioClip m_Card;

	private void Awake()
	{
		// Both sources are created here, so a Play method called before Awake runs would find a
		// null source.
		this.m_AudioSource = base.gameObject.AddComponent<AudioSource>();
		this.m_AudioSourceCardSound = base.gameObject.AddComponent<AudioSource>();
	}

	public void PlayBust()
	{
		// Setting the clip and then calling Play restarts the shared source from the start of the
		// new clip and ends any clip it was playing.
		this.m_AudioSource.clip = this.m_Bust;
		this.m_AudioSource.Play();
	}

	public void PlayBetUp()
	{
		this.m_AudioSource.clip = this.m_BetUp;
		this.m_AudioSource.Play();
	}

	public void PlayBetDown()
	{
		this.m_AudioSource.clip = this.m_BetDown;
		this.m_AudioSource.Play();
	}

	public void PlayDeal()
	{
		this.m_AudioSource.clip = this.m_Deal;
		this.m_AudioSource.Play();
	}

	public void PlayDoubleDown()
	{
		this.m_AudioSource.clip = this.m_DoubleDown;
		this.m_AudioSource.Play();
	}

	public void PlayError()
	{
		this.m_AudioSource.clip = this.m_Error;
		this.m_AudioSource.Play();
	}

	public void PlaySplit()
	{
		this.m_AudioSource.clip = this.m_Split;
		this.m_AudioSource.Play();
	}

	public void PlayStay()
	{
		this.m_AudioSource.clip = this.m_Stay;
		this.m_AudioSource.Play();
	}

	public void PlaySurrender()
	{
		this.m_AudioSource.clip = this.m_Surrender;
		this.m_AudioSource.Play();
	}

	public void PlayWin()
	{
		this.m_AudioSource.clip = this.m_Win;
		this.m_AudioSource.Play();
	}

	public void PlayPush()
	{
		this.m_AudioSource.clip = this.m_Push;
		this.m_AudioSource.Play();
	}

	public void PlayCard()
	{
		// Because this source is separate, dealing cards never interrupts a bust, win or other
		// result sound playing on the main source.
		this.m_AudioSourceCardSound.clip = this.m_Card;
		this.m_AudioSourceCardSound.Play();
	}
}
