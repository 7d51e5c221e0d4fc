/*
 * Runs the in-game pause menu with save, load, restart, options, quit and resume. Restart and quit
 * first hide the menu and show GameManager's shared confirmation box, recording which question was
 * asked in m_ConfirmationState. Update then polls the box each frame until it has an answer, acts
 * on the first button, and resets both the box and the state. Showing the menu pauses the game and
 * shows the default pointer; hiding it undoes both.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {

	/// <summary>
	/// Records which question the shared confirmation box is showing, so Update knows what to do
	/// with the answer.
	/// </summary>
	enum eConfirmationState
	{
		None,
		ConfirmRestart,
		ConfirmQuit
	}

	private static GameMenu m_Instance;

	/// <summary>
	/// Assigned in Start rather than through the inspector.
	/// </summary>
	[HideInInspector]
	public UIBistateInteractivePanel m_Panel;
	private ConfirmationBox m_ConfirmationBox;
	private eConfirmationState m_ConfirmationState;

	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another GameMenu");
		}

		FontManager.m_instance.setChildren(this.gameObject);
	}
	
	public static GameMenu GetInstance()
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

		m_Panel = gameObject.GetComponent<UIBistateInteractivePanel>();
		
		// Setup the onscreen to offscreen transition
		EZTransition anim = m_Panel.Transitions.list[0];
		AnimParams param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
		param.easing = EZAnimation.EASING_TYPE.Linear;
		param.mode = EZAnimation.ANIM_MODE.From;
		param.vec = offscreenPosition;
		param.vec2 = onscreenPosition;
		anim.AddTransitionStartDelegate(TransitionStartDelegate);
		
		// Setup the offscreen to onscreen transition
		anim = m_Panel.Transitions.list[2];
		param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
		param.easing = EZAnimation.EASING_TYPE.Linear;
		param.mode = EZAnimation.ANIM_MODE.From;
		param.vec = onscreenPosition;
		param.vec2 = offscreenPosition;
		anim.AddTransitionStartDelegate(TransitionStartDelegate);
		
		// Setup the standard transition SFX
		GameManager.GetInstance().SetupButtonTransitions(this.gameObject);
		GameManager.GetInstance().SetupButtonSFX(this.gameObject);

		// The box comes from GameManager and is shared, so its response must be reset after each
		// question.
		m_ConfirmationBox = GameManager.GetInstance().GetConfirmationBox();
	}

	private void TransitionStartDelegate(EZTransition transition)
	{
		// System
		if (transition.name == "Bring In Forward")
		{
			PlayerController.GetInstance().PauseGame(true);
			GameManager.GetInstance().ShowDefaultPointer(true);
		}
		else if (transition.name == "Dismiss Forward")
		{
			PlayerController.GetInstance().PauseGame(false);
			GameManager.GetInstance().ShowDefaultPointer(false);
		}
	}


	// 	CONTROLS
	// -------------------------------------
	void Update()
	{
		// A response of 0 means no answer yet; anything above 0 ends the question, and only 1
		// carries out the action.
		if (m_ConfirmationState == eConfirmationState.ConfirmRestart)
		{
			if (m_ConfirmationBox.GetResponse() > 0)
			{
				// Yes
				if (m_ConfirmationBox.GetResponse() == 1)
				{
					Restart();
				}

				// The box and state are reset for any answer, so declining simply closes the
				// question.
				m_ConfirmationBox.ResetResponse();
				m_ConfirmationState = eConfirmationState.None;
			}
		}
		else if (m_ConfirmationState == eConfirmationState.ConfirmQuit)
		{
			if (m_ConfirmationBox.GetResponse() > 0)
			{
				// Yes
				if (m_ConfirmationBox.GetResponse() == 1)
				{
					Quit();
				}

				m_ConfirmationBox.ResetResponse();
				m_ConfirmationState = eConfirmationState.None;
			}
		}
	}


	// 	SELECT OPTIONS
	// -------------------------------------
	private void Save()
	{
		// The menu hides itself, reveals the save/load panel and puts it in save mode; Load below
		// does the same in load mode.
		gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
		SaveLoadMenu.GetInstance().gameObject.GetComponent<UIBistateInteractivePanel>().Reveal();
		SaveLoadMenu.GetInstance().ShowForSave();
	}

	private void Load()
	{
		gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
		SaveLoadMenu.GetInstance().gameObject.GetComponent<UIBistateInteractivePanel>().Reveal();
		SaveLoadMenu.GetInstance().ShowForLoad();
	}

	private void ConfirmRestart()
	{
		gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
		// The texts are passed as string id tokens.
		m_ConfirmationBox.SetQuestionText("<stringid:1,27>");
		m_ConfirmationBox.SetButton1Text("<stringid:1,24>");
		m_ConfirmationBox.SetButton2Text("<stringid:1,25>");
		m_ConfirmationBox.Show();
		// The state is set last, after the box is shown, so Update starts polling on the next
		// frame.
		m_ConfirmationState = eConfirmationState.ConfirmRestart;
	}

	private void Restart()
	{
		GameManager.GetInstance().StartNewGame();
	}

	private void Options()
	{
		gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
		OptionsMenu.GetInstance().gameObject.GetComponent<UIBistateInteractivePanel>().Reveal();
	}

	/// <summary>
	/// Public, so this can be triggered from outside the menu as well as by its own button.
	/// </summary>
	public void ConfirmQuit()
	{
		gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
		m_ConfirmationBox.SetQuestionText("<stringid:1,28>");
		m_ConfirmationBox.SetButton1Text("<stringid:1,24>");
		m_ConfirmationBox.SetButton2Text("<stringid:1,25>");
		m_ConfirmationBox.Show();
		m_ConfirmationState = eConfirmationState.ConfirmQuit;
	}

	private void Quit()
	{
		// All audio fades out before the main menu scene is loaded.
		AudioManager.GetInstance().FadeOutAll();
		GameManager.GetInstance().LoadScene("MainMenu");
	}

	private void Resume()
	{
		gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
	}

}
