using UnityEngine;
using System;
using System.Collections.Generic;

// Plays the background music and the ambiance of the scenes, one player of each type at a time,
// fades them out and keeps the music on or off. Kept across scenes.
public class AudioManager : MonoBehaviour
{
	private static AudioManager m_Instance;
	
	// A sound fading out: its volume falls to nothing over the fade time, then it stops
	private class FadingSound
	{
		public AudioSource audioSource;
		public float startVolume;
		public float fadeTime;
		public float countdown;
	}
	
	// The player of each audio type (indexed by eAudioType) and the seconds it waits before it starts
	private AudioPlayer[] m_Players = new AudioPlayer[Enum.GetValues(typeof(eAudioType)).Length];
	private bool[] m_WaitingToPlay = new bool[Enum.GetValues(typeof(eAudioType)).Length];
	private float[] m_PlayCountdowns = new float[Enum.GetValues(typeof(eAudioType)).Length];
	private float[] m_Volumes = new float[] { 1.0f, 1.0f };
	private bool m_MusicOn = true;
	
	private List<FadingSound> m_FadingSounds = new List<FadingSound>();
	
	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another AudioManager.");
		}
	}
	
	public static AudioManager GetInstance()
	{
		return m_Instance;
	}
	
	void Update()
	{
		// Lower the sounds fading out, and stop them once silent
		for (int i = m_FadingSounds.Count - 1; i >= 0; i--)
		{
			FadingSound fade = m_FadingSounds[i];
			if (fade.audioSource == null)
			{
				// Gone with its scene
				m_FadingSounds.RemoveAt(i);
				continue;
			}
			
			fade.countdown -= GameManager.GetInstance().GetRealDeltaTime();
			if (fade.countdown > 0.0f)
			{
				fade.audioSource.volume = fade.startVolume * fade.countdown / fade.fadeTime;
			}
			else
			{
				fade.audioSource.Stop();
				m_FadingSounds.RemoveAt(i);
			}
		}
		
		// Start the players whose time has come, and keep each at the volume of its type
		for (int type = 0; type < m_Players.Length; type++)
		{
			if (m_Players[type] == null)
			{
				continue;
			}
			
			if (m_WaitingToPlay[type])
			{
				m_PlayCountdowns[type] -= GameManager.GetInstance().GetRealDeltaTime();
				if (m_PlayCountdowns[type] > 0.0f)
				{
					continue;
				}
				StartPlayer(type);
			}
			
			m_Players[type].GetAudioSource().volume = GetVolume((eAudioType)type);
		}
	}
	
	// Makes the player the one of its type: the one playing fades out over the seconds given,
	// then the new one starts
	public void Play(AudioPlayer player, float seconds)
	{
		int type = (int)player.m_AudioType;
		
		FadeOutOnDemand(player.m_AudioType, seconds);
		
		m_Players[type] = player;
		m_WaitingToPlay[type] = true;
		m_PlayCountdowns[type] = seconds;
		
		if (seconds <= 0.0f)
		{
			StartPlayer(type);
		}
	}
	
	private void StartPlayer(int type)
	{
		AudioSource audioSource = m_Players[type].GetAudioSource();
		
		// The same sound may still be fading out from before
		m_FadingSounds.RemoveAll(fade => fade.audioSource == audioSource);
		
		m_WaitingToPlay[type] = false;
		audioSource.volume = GetVolume((eAudioType)type);
		audioSource.Play();
	}
	
	// On a scene change: the scene's music and ambiance fade out with the transition.
	// The next scene's players start its own when it loads.
	public void FadeOut(string nextScene)
	{
		FadeOutAll();
	}
	
	// On a new game, a load or a quit: every music and ambiance fades out with the transition
	public void FadeOutAll()
	{
		foreach (eAudioType type in Enum.GetValues(typeof(eAudioType)))
		{
			FadeOutOnDemand(type, GameManager.m_TransitionTime);
		}
	}
	
	// Fades out the music or the ambiance over the seconds given; nothing of that type plays afterwards
	public void FadeOutOnDemand(eAudioType type, float seconds)
	{
		AudioPlayer player = m_Players[(int)type];
		if (player != null)
		{
			FadeOutSound(player.GetAudioSource(), seconds);
		}
		
		m_Players[(int)type] = null;
		m_WaitingToPlay[(int)type] = false;
	}
	
	private void FadeOutSound(AudioSource audioSource, float seconds)
	{
		if (!audioSource.isPlaying || m_FadingSounds.Exists(fade => fade.audioSource == audioSource))
		{
			return;
		}
		
		if (seconds <= 0.0f)
		{
			audioSource.Stop();
			return;
		}
		
		FadingSound newFade = new FadingSound();
		newFade.audioSource = audioSource;
		newFade.startVolume = audioSource.volume;
		newFade.fadeTime = seconds;
		newFade.countdown = seconds;
		m_FadingSounds.Add(newFade);
	}
	
	// With the music off the background music plays silently; ambiance and sound effects still sound
	public void SetMusicOn(bool musicOn)
	{
		m_MusicOn = musicOn;
	}
	
	public void SetVolume(eAudioType type, float volume)
	{
		m_Volumes[(int)type] = volume;
	}
	
	private float GetVolume(eAudioType type)
	{
		if (type == eAudioType.BackgroundMusic && !m_MusicOn)
		{
			return 0.0f;
		}
		
		return m_Volumes[(int)type];
	}
	
	// True while the scene's background music plays or waits to start
	public bool IsBackgroundMusicPlaying()
	{
		int type = (int)eAudioType.BackgroundMusic;
		if (m_Players[type] == null)
		{
			return false;
		}
		
		return m_WaitingToPlay[type] || m_Players[type].GetAudioSource().isPlaying;
	}
}
