/*
 * A two-button question panel that slides in and out and records which button was clicked. Callers
 * set the question and button texts, call Show, and then poll Showing and GetResponse.
 * ResetResponse sets the answer back to 0 before the panel is reused. In game scenes the player is
 * paused while the panel is on screen, and each button's collider widens to fit a long label.
 */
using UnityEngine;

public class ConfirmationBox : MonoBehaviour
{
	private UIBistateInteractivePanel m_Panel;

	public GameObject m_Buttons;

	public SpriteText m_Question;

	public UIButton m_Button1;

	public UIButton m_Button2;

	private BoxCollider m_Button1Collider;

	private BoxCollider m_Button2Collider;

	/// <summary>
	/// Taken from button 1's collider in Start and used as the minimum size for both buttons.
	/// </summary>
	private Vector3 m_MinButtonSize;

	private int m_Response;

	private void Awake()
	{
		FontManager.m_instance.setChildren(base.gameObject);
	}

	private void Start()
	{
		this.m_Button1Collider = this.m_Button1.GetComponent<BoxCollider>();
		this.m_Button2Collider = this.m_Button2.GetComponent<BoxCollider>();
		// The SetButton text methods use these colliders and this minimum size, so they must not
		// be called before Start.
		this.m_MinButtonSize = this.m_Button1Collider.size;
		Vector3 onscreenPosition = new Vector3(0f, 0f, -47f);
		// The offscreen z is -46 and the onscreen z is -47, so the panel also shifts in depth as
		// it slides.
		Vector3 offscreenPosition = new Vector3(0f, -30f, -46f);
		base.gameObject.transform.position = offscreenPosition;
		this.m_Panel = base.gameObject.GetComponent<UIBistateInteractivePanel>();
		EZTransition transition = this.m_Panel.Transitions.list[0];
		AnimParams animParams = transition.AddElement(EZAnimation.ANIM_TYPE.Translate);
		animParams.easing = EZAnimation.EASING_TYPE.Linear;
		animParams.mode = EZAnimation.ANIM_MODE.FromTo;
		animParams.vec = offscreenPosition;
		animParams.vec2 = onscreenPosition;
		transition.AddTransitionStartDelegate(new EZTransition.OnTransitionStartDelegate(this.TransitionStartDelegate));
		transition = this.m_Panel.Transitions.list[2];
		animParams = transition.AddElement(EZAnimation.ANIM_TYPE.Translate);
		animParams.easing = EZAnimation.EASING_TYPE.Linear;
		animParams.mode = EZAnimation.ANIM_MODE.FromTo;
		animParams.vec = onscreenPosition;
		animParams.vec2 = offscreenPosition;
		transition.AddTransitionEndDelegate(new EZTransition.OnTransitionEndDelegate(this.TransitionEndDelegate));
		GameManager.GetInstance().SetupButtonTransitions(base.gameObject);
		GameManager.GetInstance().SetupButtonSFX(base.gameObject);
	}

	private void TransitionStartDelegate(EZTransition transition)
	{
		// The pause starts when the slide-in begins and ends when the slide-out finishes, and only
		// in game scenes.
		if (GameManager.GetInstance().IsCurrentSceneInGame())
		{
			PlayerController.GetInstance().PauseGame(true);
			GameManager.GetInstance().ShowDefaultPointer(true);
		}
	}

	private void TransitionEndDelegate(EZTransition transition)
	{
		if (GameManager.GetInstance().IsCurrentSceneInGame())
		{
			GameManager.GetInstance().ShowDefaultPointer(false);
			PlayerController.GetInstance().PauseGame(false);
		}
	}

	public void Show()
	{
		this.m_Panel.Reveal();
	}

	public bool Showing()
	{
		// True from the reveal until the hide finishes, both transitions included; false until
		// Start has found the panel.
		return this.m_Panel != null && (this.m_Panel.IsShowing || this.m_Panel.IsTransitioning);
	}

	private void Button1()
	{
		Debug.Log("Clicked Button1");
		// The response is stored before hiding, so callers can read it as soon as the panel starts
		// to leave.
		this.m_Response = 1;
		this.m_Panel.Hide();
	}

	private void Button2()
	{
		Debug.Log("Clicked Button2");
		this.m_Response = 2;
		this.m_Panel.Hide();
	}

	public int GetResponse()
	{
		return this.m_Response;
	}

	public void ResetResponse()
	{
		this.m_Response = 0;
	}

	public void SetQuestionText(string text)
	{
		this.m_Question.Text = text;
	}

	public void SetButton1Text(string text)
	{
		this.m_Button1.Text = text;
		float totalWidth = this.m_Button1.spriteText.TotalWidth;
		// Example: with a minimum width of 2, a label 3.5 wide makes the collider 3.5 wide and
		// keeps the minimum height and depth, while a label 1.5 wide keeps the minimum size.
		if (totalWidth <= this.m_MinButtonSize.x)
		{
			this.m_Button1Collider.size = this.m_MinButtonSize;
		}
		else
		{
			this.m_Button1Collider.size = new Vector3(totalWidth, this.m_MinButtonSize.y, this.m_MinButtonSize.z);
		}
	}

	public void SetButton2Text(string text)
	{
		this.m_Button2.Text = text;
		float totalWidth = this.m_Button2.spriteText.TotalWidth;
		if (totalWidth <= this.m_MinButtonSize.x)
		{
			this.m_Button2Collider.size = this.m_MinButtonSize;
		}
		else
		{
			this.m_Button2Collider.size = new Vector3(totalWidth, this.m_MinButtonSize.y, this.m_MinButtonSize.z);
		}
	}
}
