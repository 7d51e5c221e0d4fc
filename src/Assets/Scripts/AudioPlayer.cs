using UnityEngine;

// A sound on its own object, played through the object's AudioSource.
// Music and ambiance go through the AudioManager: the scene's own player starts when the scene starts,
// the others take over from the one of their type when played on demand. A sound effect plays on its own.
[RequireComponent(typeof(AudioSource))]
public class AudioPlayer : MonoBehaviour
{
	public AudioClip m_AudioClip;
	
	// Which of the scene's sounds this player is or replaces
	public eAudioType m_AudioType = eAudioType.BackgroundMusic;
	
	// The scene's own background music or ambiance, played as soon as the scene starts
	public bool m_PlayOnStart = false;
	
	// A sound effect leaves the music and ambiance as they are
	public bool m_SoundEffect = false;
	
	private AudioSource m_AudioSource;
	private bool m_WaitingToPlay = false;
	private float m_PlayCountdown = 0.0f;
	
	void Awake()
	{
		m_AudioSource = GetComponent<AudioSource>();
		m_AudioSource.clip = m_AudioClip;
	}
	
	void Start()
	{
		if( m_PlayOnStart )
		{
			AudioManager.GetInstance().Play(this, 0.0f);
		}
	}
	
	void Update()
	{
		// A sound effect waiting for its time to play
		if( m_WaitingToPlay )
		{
			m_PlayCountdown -= GameManager.GetInstance().GetRealDeltaTime();
			if( m_PlayCountdown <= 0.0f )
			{
				m_WaitingToPlay = false;
				m_AudioSource.Play();
			}
		}
	}
	
	public AudioSource GetAudioSource()
	{
		return m_AudioSource;
	}
	
	// Plays the clip after the given seconds. Music and ambiance first fade out
	// the one of their type over those seconds.
	public void PlayOnDemand(float seconds)
	{
		if( m_SoundEffect )
		{
			m_WaitingToPlay = true;
			m_PlayCountdown = seconds;
		}
		else
		{
			AudioManager.GetInstance().Play(this, seconds);
		}
	}
}
