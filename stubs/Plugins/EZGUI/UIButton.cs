// Plain stand-in for EZ GUI's UIButton (AnBSoft), members this game calls: a button with its state and transitions.
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
	// The button's state; PRESSED is this game's name for ACTIVE (held down).
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED,
		PRESSED = ACTIVE
	}

	// Played when the pointer moves over the button, and when it fires.
	public AudioSource soundOnOver;

	public AudioSource soundOnClick;

	private CONTROL_STATE m_State = CONTROL_STATE.NORMAL;

	// One list per state (NORMAL, OVER, ACTIVE, DISABLED), each holding the transitions into that state.
	private EZTransitionList[] m_Transitions = new EZTransitionList[]
	{
		new EZTransitionList(new EZTransition[] { new EZTransition("From Over"), new EZTransition("From Active"), new EZTransition("From Disabled") }),
		new EZTransitionList(new EZTransition[] { new EZTransition("From Normal"), new EZTransition("From Active") }),
		new EZTransitionList(new EZTransition[] { new EZTransition("From Normal"), new EZTransition("From Over") }),
		new EZTransitionList(new EZTransition[] { new EZTransition("From Normal"), new EZTransition("From Over"), new EZTransition("From Active") })
	};

	// DISABLED while the control is disabled.
	public CONTROL_STATE controlState
	{
		get { return controlIsEnabled ? m_State : CONTROL_STATE.DISABLED; }
	}

	public EZTransitionList[] Transitions
	{
		get { return m_Transitions; }
	}

	// Enabled again, the button is back to NORMAL.
	public override bool controlIsEnabled
	{
		get { return base.controlIsEnabled; }
		set
		{
			base.controlIsEnabled = value;
			m_State = CONTROL_STATE.NORMAL;
		}
	}

	// Pressed or dragged: ACTIVE; moved over: OVER; tapped, released or moved off: NORMAL (the host has no hover).
	protected override void SetInputState(POINTER_INFO.INPUT_EVENT evt)
	{
		switch (evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
			case POINTER_INFO.INPUT_EVENT.DRAG:
				m_State = CONTROL_STATE.ACTIVE;
				break;
			case POINTER_INFO.INPUT_EVENT.MOVE:
				m_State = CONTROL_STATE.OVER;
				if (soundOnOver != null)
				{
					soundOnOver.PlayOneShot(soundOnOver.clip);
				}
				break;
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
				m_State = CONTROL_STATE.NORMAL;
				break;
		}
	}

	protected override void OnFired()
	{
		if (soundOnClick != null)
		{
			soundOnClick.PlayOneShot(soundOnClick.clip);
		}
	}
}
