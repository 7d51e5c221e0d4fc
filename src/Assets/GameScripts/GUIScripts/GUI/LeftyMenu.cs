/*
 * Runs the drink menu at the bar: each drink button stores its drink name in a game variable,
 * hides the panel and starts the select-drink dialogue set through SetDialogue. Nothing only hides
 * the panel. Opening the menu pauses the game, shows the default pointer and plays a trigger
 * sound; closing it undoes the pause and pointer.
 */
using UnityEngine;

public class LeftyMenu : MonoBehaviour {

	private static LeftyMenu m_Instance;

	public AudioSource m_SFXTrigger;

	/// <summary>
	/// Set through SetDialogue; it must be assigned before a drink is chosen.
	/// </summary>
	private GameObject m_SelectDrinkDialogue;

	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another LeftyMenu.");
		}

		FontManager.m_instance.setChildren(this.gameObject);
	}
	
	public static LeftyMenu GetInstance()
	{
		return m_Instance;
	}


	// 	CONFIGURATION
	// -------------------------------------
	void Start()
	{
		// Position it offscreen
		Vector3 offscreenPosition = new Vector3(0.0f, -30.0f, -46.0f);
		Vector3 onscreenPosition = new Vector3(0.0f, 0.0f, -46.0f);
		
		// Start the menu off-screen
		gameObject.transform.position = offscreenPosition;
		UIBistateInteractivePanel panel = gameObject.GetComponent<UIBistateInteractivePanel>();
		
		// Setup the onscreen to offscreen transition
		EZTransition anim = panel.Transitions.list[0];
		AnimParams param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
		param.easing = EZAnimation.EASING_TYPE.Linear;
		param.mode = EZAnimation.ANIM_MODE.From;
		param.vec = offscreenPosition;
		param.vec2 = onscreenPosition;
		anim.AddTransitionStartDelegate(TransitionStartDelegate);
		
		// Setup the offscreen to onscreen transition
		anim = panel.Transitions.list[2];
		param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
		param.easing = EZAnimation.EASING_TYPE.Linear;
		param.mode = EZAnimation.ANIM_MODE.From;
		param.vec = onscreenPosition;
		param.vec2 = offscreenPosition;
		anim.AddTransitionStartDelegate(TransitionStartDelegate);
		
		// Setup the standard transition SFX
		GameManager.GetInstance().SetupButtonTransitions(this.gameObject);
		GameManager.GetInstance().SetupButtonSFX(this.gameObject);
	}

	private void TransitionStartDelegate(EZTransition transition)
	{
		// System
		if (transition.name == "Bring In Forward")
		{
			PlayerController.GetInstance().PauseGame(true);
			GameManager.GetInstance().ShowDefaultPointer(true);
			// The trigger sound plays only when the menu opens, not when it closes.
			m_SFXTrigger.Play();
		}
		else if (transition.name == "Dismiss Forward")
		{
			PlayerController.GetInstance().PauseGame(false);
			GameManager.GetInstance().ShowDefaultPointer(false);
		}
	}
	
	// 	SET UP
	// -------------------------------------
	public void SetDialogue(GameObject selectDrink)
	{
		m_SelectDrinkDialogue = selectDrink;
	}

	// 	SELECT OPTIONS
	// -------------------------------------
	private void ARound()
	{
		// Each drink name is a fixed string written to DrinkChoiceName for the dialogue to read.
		ShowSelectDrinkDialogue("ARound");
	}

	private void Champagne()
	{
		ShowSelectDrinkDialogue("Champagne");
	}

	private void Wine()
	{
		ShowSelectDrinkDialogue("Wine");
	}

	private void LightBeer()
	{
		ShowSelectDrinkDialogue("LightBeer");
	}

	private void Vodka()
	{
		ShowSelectDrinkDialogue("Vodka");
	}

	private void Beer()
	{
		ShowSelectDrinkDialogue("Beer");
	}

	private void Whiskey()
	{
		ShowSelectDrinkDialogue("Whiskey");
	}

	private void Nothing()
	{
		gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
	}

	private void ShowSelectDrinkDialogue(string drinkName)
	{
		// The name is stored before the dialogue starts, and the panel is hidden before the
		// override runs.
		GameVariables.GetInstance().UpdateString(eGameVariable.DrinkChoiceName, drinkName);
		gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
		GameManager.GetInstance().DoVerbOverrideBase(m_SelectDrinkDialogue);
	}
}
