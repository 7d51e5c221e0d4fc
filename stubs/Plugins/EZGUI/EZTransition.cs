// Plain stand-in for EZ GUI's EZTransition (AnBSoft), members this game calls: a named transition whose elements end at once.
using System.Collections.Generic;

public class EZTransition
{
	public delegate void OnTransitionStartDelegate(EZTransition transition);

	public delegate void OnTransitionEndDelegate(EZTransition transition);

	// The transition's name, e.g. "Bring In Forward".
	public string name;

	// The animation elements added to it.
	public List<AnimParams> animParams = new List<AnimParams>();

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

	// Runs the transition: nothing is drawn, so its elements end at once; start delegates, then end delegates.
	public void Start()
	{
		if (m_StartDelegates != null)
		{
			m_StartDelegates(this);
		}

		if (m_EndDelegates != null)
		{
			m_EndDelegates(this);
		}
	}
}
