// Plain stand-in for Unity's engine API: Animation (a named clip plays for its length, default 0) and ParticleSystem.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Loop = 2,
		PingPong = 4
	}

	// A clip holds no curves here; its playing length is its Animation's state length.
	public sealed class AnimationClip : Object
	{
	}

	// One named clip of an Animation: its length and when it last started.
	[Serializable]
	public sealed class AnimationState
	{
		[SerializeField] internal string m_Name = "";
		[SerializeField] internal float m_Length;
		[SerializeField] internal WrapMode m_WrapMode;
		internal bool m_Playing;
		internal float m_Start;

		public float time
		{
			get { return m_Playing ? Time.time - m_Start : 0f; }
			set { m_Start = Time.time - value; }
		}

		public float normalizedTime
		{
			get { return m_Length > 0f ? time / m_Length : 0f; }
			set { time = value * m_Length; }
		}

		// Playing until its length has passed in game time (so a clip of length 0 ends in the next frame).
		internal bool IsPlaying
		{
			get
			{
				if (m_Playing && m_WrapMode != WrapMode.Loop && m_WrapMode != WrapMode.PingPong && Time.time > m_Start + m_Length)
					m_Playing = false;
				return m_Playing;
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] internal AnimationClip m_Clip;
		[SerializeField] internal bool m_PlayAutomatically = true;
		[SerializeField] internal WrapMode m_WrapMode;
		[SerializeField] internal List<AnimationState> m_States = new List<AnimationState>();

		// The state of that name; any name asked for becomes a clip of length 0.
		public AnimationState this[string name] { get { return State(name); } }

		internal AnimationState State(string name)
		{
			foreach (AnimationState s in m_States)
			{
				if (s.m_Name == name)
					return s;
			}
			AnimationState state = new AnimationState { m_Name = name, m_WrapMode = m_WrapMode };
			m_States.Add(state);
			return state;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States)
				{
					if (s.IsPlaying)
						return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in m_States)
			{
				if (s.m_Name == name)
					return s.IsPlaying;
			}
			return false;
		}

		// Play() plays the default clip, or the first named one.
		public bool Play()
		{
			if (m_Clip != null)
				return Play(m_Clip.name);
			return m_States.Count > 0 && Play(m_States[0].m_Name);
		}

		public bool Play(string animation)
		{
			foreach (AnimationState s in m_States)
				s.m_Playing = false;
			AnimationState state = State(animation);
			state.m_Playing = true;
			state.m_Start = Time.time;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States)
				s.m_Playing = false;
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		internal override void EngineEnable()
		{
			if (m_PlayAutomatically && m_Clip != null)
				Play();
		}

		internal override void EngineDisable() { Stop(); }
	}

	public sealed class ParticleSystem : Component
	{
		[SerializeField] internal bool m_PlayOnAwake = true;
		[SerializeField] internal bool m_EnableEmission = true;

		public bool enableEmission { get { return m_EnableEmission; } set { m_EnableEmission = value; } }

		public void Play() { }

		internal override void EngineAwake()
		{
			if (m_PlayOnAwake)
				Play();
		}
	}
}
