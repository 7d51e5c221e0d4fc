// Plain stand-in for EZ GUI's EZTransition (AnBSoft), members this game calls: a named transition whose elements end at once.
using System.Collections.Generic;
using UnityEngine;

public class EZTransition
{
	public delegate void OnTransitionStartDelegate(EZTransition transition);

	public delegate void OnTransitionEndDelegate(EZTransition transition);

	// The transition's name, e.g. "Bring In Forward".
	public string name;

	// The animation elements added to it.
	public List<AnimParams> animParams = new List<AnimParams>();

	// The object its elements animate (its panel or control).
	public GameObject MainSubject;

	private OnTransitionStartDelegate m_StartDelegates;

	private OnTransitionEndDelegate m_EndDelegates;

	public EZTransition(string name)
	{
		this.name = name;
	}

	public AnimParams AddElement(EZAnimation.ANIM_TYPE type)
	{
		AnimParams element = new AnimParams(type);
		animParams.Add(element);
		return element;
	}

	public void AddTransitionStartDelegate(OnTransitionStartDelegate del)
	{
		m_StartDelegates += del;
	}

	public void AddTransitionEndDelegate(OnTransitionEndDelegate del)
	{
		m_EndDelegates += del;
	}

	// Runs the transition: nothing is drawn, so its elements end at once (a scale from one value to another ends
	// at the second); start delegates, then end delegates.
	public void Start()
	{
		if (m_StartDelegates != null)
		{
			m_StartDelegates(this);
		}

		foreach (AnimParams element in animParams)
		{
			if (element.type == EZAnimation.ANIM_TYPE.Scale && element.mode == EZAnimation.ANIM_MODE.FromTo)
			{
				MainSubject.transform.localScale = element.vec2;
			}
		}

		if (m_EndDelegates != null)
		{
			m_EndDelegates(this);
		}
	}
}
