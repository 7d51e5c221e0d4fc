// Plain stand-in for Unity's engine API: AudioClip, AudioSource and AudioListener (nothing is heard; playing lasts the clip's length in real time).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float m_Length;

		internal AudioClip() { }

		// A blank clip has length 0 unless the host sets one (EngineHost.SetClipLength).
		public float length { get { return m_Length; } }
		public int frequency { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.channels = channels;
			clip.frequency = frequency;
			clip.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] internal AudioClip m_Clip;
		[SerializeField] internal float m_Volume = 1f;
		[SerializeField] internal bool m_Loop;
		[SerializeField] internal bool m_PlayOnAwake = true;

		bool m_Playing;
		bool m_Paused;
		float m_Start;          // real time at which position 0 plays (later than now during a delay)
		float m_PausedAt;
		float m_OneShotEnd = float.NegativeInfinity;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

		static float Now { get { return Time.realtimeSinceStartup; } }
		float ClipLength { get { return m_Clip != null ? m_Clip.length : 0f; } }

		// Playing from Play (through any delay) until the clip's length has passed; a looping source keeps playing.
		bool MainPlaying
		{
			get
			{
				if (m_Playing && !m_Loop && Now > m_Start + ClipLength)
					m_Playing = false;
				return m_Playing;
			}
		}

		public bool isPlaying { get { return MainPlaying || Now <= m_OneShotEnd; } }

		// The playback position; back to 0 once the clip has ended or the source is stopped.
		public float time
		{
			get
			{
				if (m_Paused)
					return m_PausedAt;
				if (!MainPlaying)
					return 0f;
				float t = Math.Max(0f, Now - m_Start);
				return m_Loop && ClipLength > 0f ? t % ClipLength : Math.Min(t, ClipLength);
			}
			set
			{
				if (m_Paused)
					m_PausedAt = value;
				else if (MainPlaying)
					m_Start = Now - value;
			}
		}

		public void Play()
		{
			if (m_Paused)
			{
				UnPause();
				return;
			}
			PlayDelayed(0f);
		}

		public void PlayDelayed(float delay)
		{
			m_Paused = false;
			m_Playing = true;
			m_Start = Now + delay;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
				m_OneShotEnd = Math.Max(m_OneShotEnd, Now + clip.length);
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_OneShotEnd = float.NegativeInfinity;
		}

		public void Pause()
		{
			if (!MainPlaying)
				return;
			m_PausedAt = time;
			m_Paused = true;
			m_Playing = false;
		}

		public void UnPause()
		{
			if (!m_Paused)
				return;
			m_Paused = false;
			m_Playing = true;
			m_Start = Now - m_PausedAt;
		}

		internal override void EngineEnable()
		{
			if (m_PlayOnAwake && m_Clip != null)
				Play();
		}

		internal override void EngineDisable() { Stop(); }
	}

	public sealed class AudioListener : Behaviour
	{
		static float s_Volume = 1f;

		public static float volume { get { return s_Volume; } set { s_Volume = value; } }
		public static bool pause { get; set; }

		internal static void Reset()
		{
			s_Volume = 1f;
			pause = false;
		}
	}
}
