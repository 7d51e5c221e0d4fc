// Plain stand-in for EZ GUI's UIPanelBase (AnBSoft): what its panels share (brought in or dismissed, with transitions).
using System.Collections.Generic;
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	// Whether the panel shows before it is first brought in or dismissed.
	public bool initiallyShowing = true;

	private bool m_ShowSet;

	private bool m_Showing;

	private bool m_Transitioning;

	// Objects the panel's transitions move along with it.
	private List<GameObject> m_Subjects = new List<GameObject>();

	// Its four transitions, by index: 0 "Bring In Forward", 1 "Bring In Back", 2 "Dismiss Forward", 3 "Dismiss Back".
	private EZTransitionList m_Transitions = new EZTransitionList(new EZTransition[]
	{
		new EZTransition("Bring In Forward"),
		new EZTransition("Bring In Back"),
		new EZTransition("Dismiss Forward"),
		new EZTransition("Dismiss Back")
	});

	public EZTransitionList Transitions
	{
		get { return m_Transitions; }
	}

	// Whether the panel is brought in (showing) rather than dismissed. A dismissed panel's object stays active,
	// as in EZ GUI, where its transition only moves it away.
	public bool IsShowing
	{
		get { return m_ShowSet ? m_Showing : initiallyShowing; }
	}

	// True only while a transition's delegates run: nothing is drawn, so transitions end at once.
	public bool IsTransitioning
	{
		get { return m_Transitioning; }
	}

	// Shows the panel (activating its object) and runs "Bring In Forward".
	public void BringIn()
	{
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}

		SetShowing(true);
		RunTransition(0);
	}

	// Hides the panel and runs "Dismiss Forward".
	public void Dismiss()
	{
		SetShowing(false);
		RunTransition(2);
	}

	// Transitions end at once here, so this is Dismiss.
	public void DismissImmediate()
	{
		Dismiss();
	}

	public void AddSubject(GameObject subject)
	{
		m_Subjects.Add(subject);
	}

	private void SetShowing(bool showing)
	{
		m_Showing = showing;
		m_ShowSet = true;
	}

	private void RunTransition(int index)
	{
		m_Transitioning = true;
		m_Transitions.list[index].MainSubject = gameObject;
		m_Transitions.list[index].Start();
		m_Transitioning = false;
	}
}
