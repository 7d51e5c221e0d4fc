// Plain stand-in for Unity's engine API: Animation (a named clip has no length here: it ends in the next frame) and ParticleSystem.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// One named clip of an Animation and when it last started.
	[Serializable]
	public sealed class AnimationState
	{
		[SerializeField] internal string m_Name = "";
		internal bool m_Playing;
		internal float m_Start;

		// A clip of no length is always at its start
		public float normalizedTime
		{
			get { return 0f; }
			set { m_Start = Time.time; }
		}

		// Playing until game time has moved on (a clip of no length ends in the next frame).
		internal bool IsPlaying
		{
			get
			{
				if (m_Playing && Time.time > m_Start)
					m_Playing = false;
				return m_Playing;
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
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
			AnimationState state = new AnimationState { m_Name = name };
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

		// Play() plays the first named clip.
		public bool Play()
		{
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
