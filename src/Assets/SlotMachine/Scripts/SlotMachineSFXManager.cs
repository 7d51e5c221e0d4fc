using UnityEngine;

public class SlotMachineSFXManager : MonoBehaviour
{
    private AudioSource m_AudioSource;
    public AudioSource m_AudioSourceSpin;

    public AudioClip m_ButtonDown;
    public AudioClip m_BetHigherUp;
    public AudioClip m_BetLowerUp;
    public AudioClip m_PayTableUp;
    public AudioClip m_SpinUp;
    public AudioClip m_Lose;
    public AudioClip m_Spin;
    public AudioClip m_Stop;
    public AudioClip m_Win;

	// Use this for initialization
	void Awake ()
    {
        m_AudioSource = gameObject.AddComponent<AudioSource>();
        // Replaces any source assigned in the inspector with a new one on this object.
        m_AudioSourceSpin = gameObject.AddComponent<AudioSource>();
        m_AudioSourceSpin.loop = true;
        // The clip is read once here, so changing m_Spin after Awake has no effect.
        m_AudioSourceSpin.clip = m_Spin;
	}	
	
	// Sound when button is pressed
    public void PlayButtonDown()
    {
        // Shared source: Play() cuts off the previous clip.
        m_AudioSource.clip = m_ButtonDown;
        m_AudioSource.Play();
    }

    // Sound when button is released
    public void PlayBetHigherUp()
    {
        m_AudioSource.clip = m_BetHigherUp;
        m_AudioSource.Play();
    }

    //Sound when button is released
    public void PlayBetLowerUp()
    {
        m_AudioSource.clip = m_BetLowerUp;
        m_AudioSource.Play();
    }
	
	//Sound when button is released
	public void PlayPayTableUp()
	{
		m_AudioSource.clip = m_PayTableUp;
		m_AudioSource.Play();
	}

	//Sound when button is released
	public void PlaySpinUp()
	{
		m_AudioSource.clip = m_SpinUp;
		m_AudioSource.Play();
	}

    //Sound when player lost
    public void PlayLose()
    {
        m_AudioSource.clip = m_Lose;
        m_AudioSource.Play();
    }

    //Spin sound when spin is active
    public void PlaySpin()
    {
        // Loops until stopped elsewhere; nothing in this class stops it.
        m_AudioSourceSpin.Play();
    }

    //Stop sound for each wheels
    public void PlayStop()
    {
        m_AudioSource.clip = m_Stop;
        // PlayOneShot layers each wheel's stop over whatever is playing, so stops close together
        // overlap instead of cutting each other off.
        m_AudioSource.PlayOneShot(m_Stop);
    }

    //Play when player won
    public void PlayWin()
    {
        m_AudioSource.clip = m_Win;
        m_AudioSource.Play();
    }

}
