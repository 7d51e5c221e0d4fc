/*
 * Drives the drop-down panel of verb buttons. Start places the panel off view, attaches slide
 * animations to its bring-in and dismiss transitions, and picks the Walk or Exit button and the
 * trigger event for the input type. Showing the panel pauses the game, and dismissing it resumes
 * play, through the transition start delegate or through Hide. The Select methods turn button
 * presses into PlayerController verb states, while GetVerbIcon and SetSelectedVerbIcon turn a verb
 * state into the icon shown on the custom pointer and the menu toggle. Update forces the panel
 * closed while input is blocked with time stopped, or while any verb override is active.
 */
using UnityEngine;

// this MonoBehavior controls the functionality of the "verb menu" - the menu that displays the various commands Player can perform on objects.

public class VerbMenu: MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; any duplicate destroys its own GameObject.
	/// </summary>
	private static VerbMenu m_Instance;

	public Texture2D m_DoIcon;
	public Texture2D m_LookIcon;
	public Texture2D m_SayIcon;
	public Texture2D m_TasteSmellIcon;
	public Texture2D m_WalkIcon;
	public Texture2D m_ZipperIcon;
	public Texture2D m_HelpIcon;
	public Texture2D m_PickUpIcon;
	public Texture2D m_ExitIcon;

	public GameObject m_WalkButton;
	public GameObject m_ExitButton;

	public UIButton m_InventoryItemImage;
	public UIButton m_TopTrigger;

	public AudioSource m_SFXDrop;	// sound effect that plays when the menu appears
	public AudioSource m_SFXRaise;	// sound effect that plays when the menu is dismissed

	private UIBistateInteractivePanel m_Panel = null;

	//-------------------------------------------------------------------------------------------
	// there can be only one VerbMenu, but have it be accessible to all scripts
	private void Awake()
	{
		if (m_Instance == null)
			m_Instance = this;
		else
		{
			Destroy(this.gameObject);
			Debug.LogWarning("Tried to create another VerbMenu.");
		}
	}

	//-------------------------------------------------------------------------------------------
	// allow others to access the VerbMenu
	public static VerbMenu GetInstance()
	{
		return m_Instance;
	}

	//-------------------------------------------------------------------------------------------
	private void Start()
	{
		// The two heights the panel slides between: 13.5 is where it starts, out of view per the
		// comment below, and 9.75 is its shown position.
		Vector3 pos = new Vector3(0.0f, 9.75f, -45.0f);
		Vector3 destPos = new Vector3(0.0f, 13.5f, -45.0f);

		// start off hidden
		this.gameObject.transform.position = destPos;

		m_Panel = this.gameObject.GetComponent<UIBistateInteractivePanel>();

		// set up the transitions here since their parameters are dynamic.
		// trans 0 == bring in.
		EZTransition tempTrans = m_Panel.Transitions.list[0];

		AnimParams temp = tempTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
		temp.duration = 0.3f;
		temp.easing = EZAnimation.EASING_TYPE.Sinusoidal_Out;
		temp.mode = EZAnimation.ANIM_MODE.By;
		temp.vec = destPos;
		temp.vec2 = pos;

		tempTrans.AddTransitionStartDelegate(TransitionStartDelegate);

		// trans 2 == dismiss
		tempTrans = m_Panel.Transitions.list[2];

		temp = tempTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
		temp.duration = 0.15f;
		temp.easing = EZAnimation.EASING_TYPE.Quadratic_Out;
		temp.mode = EZAnimation.ANIM_MODE.By;
		temp.vec = pos;
		temp.vec2 = destPos;
		// Dismiss slides for 0.15 s after a 0.15 s delay, so both directions take 0.3 s overall.
		temp.delay = 0.15f;

		tempTrans.AddTransitionStartDelegate(TransitionStartDelegate);

		GameManager.GetInstance().SetupButtonTransitions(this.gameObject);
		GameManager.GetInstance().SetupButtonSFX(this.gameObject);

		// set up rest of UI to match selected verb
		SetSelectedVerbIcon(PlayerController.GetInstance().GetVerbState());

		// In a close-up scene the Exit button replaces Walk. Both select the Walk verb, whose icon
		// becomes the exit icon in such scenes.
		if (CloseUpScene.GetInstance() == null)
		{
			m_ExitButton.SetActive(false);
			m_WalkButton.SetActive(true);
		}
		else
		{
			m_ExitButton.SetActive(true);
			m_WalkButton.SetActive(false);
		}
		// On touch input the top trigger fires on tap; otherwise, moving the pointer over it is
		// enough.
		if (GameManager.GetInstance().ForTouchInput())
		{
			m_TopTrigger.whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
		}
		else
		{
			m_TopTrigger.whenToInvoke = POINTER_INFO.INPUT_EVENT.MOVE;
		}
	}

	//-------------------------------------------------------------------------------------------
	// called when transition animation starts
	private void TransitionStartDelegate(EZTransition transition)
	{
		// Transitions are matched by name, so the pause and the sounds depend on these exact
		// names; any other name does nothing.
		if (transition.name == "Bring In Forward")
		{
			PlayerController.GetInstance().PauseGame(true);

			m_SFXDrop.Play();
		}
		else if (transition.name == "Dismiss Forward")
		{
			PlayerController.GetInstance().PauseGame(false);

			m_SFXRaise.Play();
		}
	}

	//-------------------------------------------------------------------------------------------
	private void Update()
	{
		// The panel is closed at once, without animation, whenever input is blocked while time is
		// stopped or any verb override is active, so it cannot stay open in those states.
		if (GameManager.GetInstance().IsBlockInputActive() && Time.timeScale == 0.0f)
			Hide();
		else
		{
			if (PlayerController.GetInstance().VerbOverridesActiveCount() > 0)
				Hide();
		}
	}

	//-------------------------------------------------------------------------------------------
	// hides the panel without a transition out
	public void Hide()
	{
		// Unpauses here directly rather than through the dismiss transition's delegate, and only
		// when the panel was showing.
		if (m_Panel.IsShowing)
		{
			m_Panel.DismissImmediate();
			PlayerController.GetInstance().PauseGame(false);
		}
	}

	//-------------------------------------------------------------------------------------------
	public void TogglePanel()
	{
		if (m_Panel.IsShowing)
			m_Panel.Dismiss();
		else
		{
			// Bringing the panel in is refused while a verb override is active, the same condition
			// under which Update would hide it.
			if (PlayerController.GetInstance().VerbOverridesActiveCount() == 0)
			{
				m_Panel.BringIn();
			}
		}
	}

	//-------------------------------------------------------------------------------------------
	private void SelectWalk()
	{
		PlayerController.GetInstance().SetVerbState(eVerbState.Walk, true);
	}

	//-------------------------------------------------------------------------------------------
	private void SelectExit()
	{
		// Exit maps to the Walk verb; GetVerbIcon shows the exit icon for Walk in close-up scenes.
		PlayerController.GetInstance().SetVerbState(eVerbState.Walk, true);
	}
	//-------------------------------------------------------------------------------------------
	private void SelectLook()
	{
		PlayerController.GetInstance().SetVerbState(eVerbState.Look, true);
	}

	//-------------------------------------------------------------------------------------------
	private void SelectDo()
	{
		PlayerController.GetInstance().SetVerbState(eVerbState.Do, true);
	}

	//-------------------------------------------------------------------------------------------
	private void SelectSay()
	{
		PlayerController.GetInstance().SetVerbState(eVerbState.Say, true);
	}
	//-------------------------------------------------------------------------------------------
	private void SelectTasteSmell()
	{
		PlayerController.GetInstance().SetVerbState(eVerbState.TasteSmell, true);
	}
	//-------------------------------------------------------------------------------------------
	private void SelectZipper()
	{
		PlayerController.GetInstance().SetVerbState(eVerbState.Zipper, true);
	}

	//-------------------------------------------------------------------------------------------
	private void SelectInventoryQuickSlot()
	{
		// With no item selected, the quick slot opens the inventory instead of choosing the
		// inventory verb.
		if (InventoryManager.GetInstance().GetSelectedItem() == null)
		{
			InventoryMenu.GetInstance().Show();
		}
		else
		{
			PlayerController.GetInstance().SetVerbState(eVerbState.InventoryItem, true);
		}
	}

	//-------------------------------------------------------------------------------------------
	private void SelectInventory()
	{
		InventoryMenu.GetInstance().Show();
	}

	//-------------------------------------------------------------------------------------------
	public void SelectGameMenu()
	{
		GameMenu.GetInstance().GetComponent<UIBistateInteractivePanel>().Reveal();
	}

	//-------------------------------------------------------------------------------------------
	public Texture2D GetVerbIcon(eVerbState verbState)
	{
		// Stays null for verbs that have no case below, and for InventoryItem when no item is
		// selected. SetSelectedVerbIcon then leaves the pointer and toggle icons as they were.
		Texture2D verbIcon = null;

		switch (verbState)
		{
			case eVerbState.Walk:
				if (CloseUpScene.GetInstance() == null)
				{
					verbIcon = m_WalkIcon;
				}
				else
				{
					verbIcon = m_ExitIcon;
				}
				break;
			case eVerbState.Look:
				verbIcon = m_LookIcon;
				break;
			case eVerbState.Do:
				verbIcon = m_DoIcon;
				break;
			case eVerbState.Say:
				verbIcon = m_SayIcon;
				break;
			case eVerbState.Zipper:
				verbIcon = m_ZipperIcon;
				break;
			case eVerbState.TasteSmell:
				verbIcon = m_TasteSmellIcon;
				break;
			case eVerbState.InventoryItem:
				{
					if (InventoryManager.GetInstance().GetSelectedItem() != null)
					{
						verbIcon = InventoryManager.GetInstance().GetSelectedItem().itemImage;
					}
					break;
				}
			case eVerbState.PickUp:
				verbIcon = m_PickUpIcon;
				break;
			case eVerbState.Help:
				verbIcon = m_HelpIcon;
				break;
		}

		return verbIcon;
	}

	//-------------------------------------------------------------------------------------------
	// sets everything to use this verb icon
	public void SetSelectedVerbIcon(eVerbState verbState)
	{
		Texture2D verbIcon = GetVerbIcon(verbState);


		if (verbState == eVerbState.InventoryItem && InventoryManager.GetInstance().SetSelectedItemImage() == null)
		{
			PlayerController.GetInstance().SetVerbState(eVerbState.Look, true);
		}

		if (verbIcon != null)
		{
			// The pointer and the toggle may be absent, since VerbMenuToggle destroys itself when
			// input is not touch, so each is checked before use.
			if (CustomPointer.GetInstance() != null)
			{
				CustomPointer.GetInstance().SetPointerIcon(verbIcon);
			}

			if (VerbMenuToggle.GetInstance() != null)
				VerbMenuToggle.GetInstance().SetButtonIcon(verbIcon);
		}

		// When no item is selected, the inventory image is hidden on both this menu and the radial
		// menu.
		if (InventoryManager.GetInstance().GetSelectedItem() == null)
		{
			m_InventoryItemImage.gameObject.SetActive(false);
			RadialMenu.GetInstance().m_InventoryItemImage.gameObject.SetActive(false);
		}


	}

	//-------------------------------------------------------------------------------------------
	public void ResetSelectedVerbIcon()
	{
		SetSelectedVerbIcon(PlayerController.GetInstance().GetVerbState());
	}
}
