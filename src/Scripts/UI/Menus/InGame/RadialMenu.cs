/*
 * Implements a press-and-hold context menu. When the player holds a touch or the left mouse button
 * still over a scene hit, a panel of verb buttons scales in near that point. Update feeds input to
 * StartHolding and Holding, which move the state from None to Holding to Active. The Select
 * methods record a verb and set TriggerAction, and TransitionEndDelegate runs that verb with the
 * original press position once the dismiss transition ends. The two transitions also pause and
 * resume the game through PlayerController.
 */
using UnityEngine;

public class RadialMenu : MonoBehaviour 
{
	/// <summary>
	/// None is idle, Holding is counting hold time, Active means the panel was shown, and
	/// TriggerAction means a verb is picked and waits for the dismiss transition to finish.
	/// </summary>
	enum eRadialMenuState
	{
		None,
		Holding,
		Active,
		TriggerAction
	}

	/// <summary>
	/// Maximum drift in screen pixels, checked on each axis separately; a move of 5 or more on x or
	/// y cancels the hold.
	/// </summary>
	private const float m_HoldVariance = 5.0f;
	/// <summary>
	/// Seconds of accumulated Time.deltaTime before the menu opens, about 18 frames at 60 frames
	/// per second.
	/// </summary>
	private const float m_HoldDownTime = 0.3f;
	private const float m_UpScale = 1.5f;

	private eRadialMenuState m_RadialMenuState = eRadialMenuState.None;
	private float m_HoldDownTimer;
	private Vector3 m_HoldMousePosition;
	private Vector3 m_HoldWorldPosition;
	/// <summary>
	/// Margin in world units kept between the panel centre and the screen edge in Show; it becomes
	/// 7.125 on small devices.
	/// </summary>
	private float m_PanelSize = 4.75f;
	
	private eVerbState m_SelectedVerbState;

	private static RadialMenu m_Instance;

	public UIBistateInteractivePanel m_Panel;
	public GameObject m_Buttons;

	public GameObject m_WalkButton;
	public GameObject m_ExitButton;
	public UIButton m_InventoryItemImage;

	public GameObject m_BlockInput;
	public AudioSource m_AudioOpenRadial;

	/// <summary>
	/// Keeps the first instance as the singleton, and any later copy destroys its own GameObject.
	/// </summary>
	void Awake() 
	{
		if(m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another RadialMenu.");
		}
	}

	public static RadialMenu GetInstance()
	{
		return m_Instance;
	}

	// Use this for initialization
	void Start () 
	{
		//position offscreen until used
		Vector3 off = new Vector3(0, -30, -45.6f);
		// Parks the menu below the view until the first Show moves it.
		gameObject.transform.position = off;

		EZTransition transition;
		AnimParams param;

		//Bring In Forward	
		transition = m_Panel.Transitions.list[0];				
		// Transition 0 is the one named Bring In Forward; it scales the panel from zero to full
		// size in 0.15 seconds.
		param = transition.AddElement(EZAnimation.ANIM_TYPE.Scale);
		param.duration = 0.15f;
		param.easing = EZAnimation.EASING_TYPE.QuinticOut;
		param.mode = EZAnimation.ANIM_MODE.FromTo;
		param.vec = Vector3.zero;
		param.vec2 = Vector3.one;
		transition.AddTransitionStartDelegate(TransitionStartDelegate);
		transition.AddTransitionEndDelegate(TransitionEndDelegate);
		
		//Dismiss Forward
		transition = m_Panel.Transitions.list[2];				
		// Transition 2 is Dismiss Forward; it shrinks the panel after a 0.15 second delay, so its
		// end delegate fires about 0.25 seconds after it starts.
		param = transition.AddElement(EZAnimation.ANIM_TYPE.Scale);
		param.duration = 0.10f;
		param.easing = EZAnimation.EASING_TYPE.Linear;
		param.mode = EZAnimation.ANIM_MODE.FromTo;
		param.vec = Vector3.one;
		param.vec2 = Vector3.zero;
		param.delay = 0.15f;
		transition.AddTransitionStartDelegate(TransitionStartDelegate);
		transition.AddTransitionEndDelegate(TransitionEndDelegate);

		if (GameManager.GetInstance().IsSmallDevice ())
		{
			// The x scale is multiplied by 1.5 and copied into y, so a scale of (1,1) becomes
			// (1.5,1.5) and any earlier difference between x and y is lost.
			Vector3 theScale = m_Buttons.transform.localScale;
			theScale.x *= m_UpScale;
			theScale.y = theScale.x;
			m_Buttons.transform.localScale = theScale;
			m_PanelSize *= m_UpScale;
		}
		
		GameManager.GetInstance().SetupButtonTransitions(m_Buttons);

		// Inside a close-up scene the Exit button replaces Walk.
		if(CloseUpScene.GetInstance() == null)
		{
			m_ExitButton.SetActive(false);
			m_WalkButton.SetActive(true);
		}
		else
		{
			m_ExitButton.SetActive(true);
			m_WalkButton.SetActive(false);
		}
	}

	/// <summary>
	/// Both transitions share this delegate, so it branches on the transition name to pause on
	/// opening and resume on dismissing.
	/// </summary>
	private void TransitionStartDelegate(EZTransition transition)
	{
		if(transition.name == "Bring In Forward")
		{
			PlayerController.GetInstance().PauseGame(true);
		}
		else if(transition.name == "Dismiss Forward")
		{
			PlayerController.GetInstance().PauseGame(false);
		}
	}

	private void TransitionEndDelegate(EZTransition transition)
	{
		if(transition.name == "Bring In Forward")
		{
			m_BlockInput.transform.position = new Vector3(0, 0, -45.6f);
		}
		else if(transition.name == "Dismiss Forward")
		{
			m_BlockInput.transform.localPosition = Vector3.one;

			// A verb runs only after the panel has fully shrunk, and the state returns to None
			// whether or not a verb was chosen.
			if(m_RadialMenuState == eRadialMenuState.TriggerAction)
			{
				DoVerbAction();
			}
			m_RadialMenuState = eRadialMenuState.None;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// This cancels the hold but does not return, so the branches below still run; StartHolding
		// checks the same conditions, so no new hold can begin.
		if(TextDisplay.GetInstance().IsActive() || GameManager.GetInstance().IsBlockInputActive())
		{
			ResetHolding();
		}

		//if we're in other menus
		if(PlayerController.GetInstance().VerbOverridesActiveCount() > 0)
		{
			// While other verb-overriding menus are open, the hold is cleared and a showing panel
			// is dismissed.
			ResetHolding();

			if(m_Panel.IsShowing)
			{
				m_Panel.Dismiss();
			}
		}
		else if(GameManager.GetInstance().ForTouchInput())
		{
			//if touches
			foreach(Touch t in Input.touches)
			{
				// All touches share one hold state, so a later touch in the array can restart or
				// cancel a hold begun by an earlier one.
				if(t.phase == TouchPhase.Began)
				{
					StartHolding(t.position);
				}
				else if((t.phase == TouchPhase.Stationary )|| (t.phase == TouchPhase.Moved))
				{
					Holding(t.position);
				}
			}
		}
		else
		{
			//if mouse
			if(Input.GetMouseButtonDown(0))
			{
				StartHolding(Input.mousePosition);
			}
			else if(Input.GetMouseButton(0))
			{
				Holding(Input.mousePosition);
			}
		}
	}

	/// <summary>
	/// Starts a hold only when the hit object is not tagged MenuObject. It stores the screen
	/// position, used for drift checks and the final verb, and the world hit point, used to place
	/// the panel.
	/// </summary>
	private void StartHolding(Vector3 position)
	{
		//if we're not in text
		if(!TextDisplay.GetInstance().IsActive() && !GameManager.GetInstance().IsBlockInputActive())
		{
			Vector3 temp;
			GameObject go = PlayerController.GetInstance().GetHitGameObject(position, out temp, eVerbState.Walk);
			if(go != null && go.tag != "MenuObject")
			{
				m_RadialMenuState = eRadialMenuState.Holding;
				m_HoldDownTimer = 0;

				m_HoldMousePosition = position;
				m_HoldWorldPosition = temp;
			}
		}
	}

	private void ResetHolding()
	{
		m_RadialMenuState = eRadialMenuState.None;
		m_HoldDownTimer = 0;
		
		if (m_Panel.IsShowing)
		{
			m_Panel.Hide();
		}
	}

	private void Holding(Vector3 position)
	{
		// Acts only in Holding, so once the panel opens the state is Active and further held
		// frames do nothing. For a press at (100,200), a move to (103,204) keeps counting, while a
		// move to (106,200) drops the state to None.
		if(m_RadialMenuState == eRadialMenuState.Holding)
		{
			float dx = Mathf.Abs(m_HoldMousePosition.x - position.x);
			float dy = Mathf.Abs(m_HoldMousePosition.y - position.y);

			if(dx < m_HoldVariance && dy < m_HoldVariance)
			{
				m_HoldDownTimer += Time.deltaTime;
				if(m_HoldDownTimer >= m_HoldDownTime)
				{
					RadialMenu.GetInstance().Show(m_HoldWorldPosition);
					m_RadialMenuState = eRadialMenuState.Active;
				}
			}
			else
			{
				m_RadialMenuState = eRadialMenuState.None;
			}
		}
	}

	/// <summary>
	/// Clamps the point symmetrically around the world origin, taking the top-right screen corner
	/// as the positive bound. With a corner y of 10 and a margin of 4.75, y is held between -5.25
	/// and 5.25, so 7 becomes 5.25.
	/// </summary>
	private void Show(Vector3 position)
	{
		// Colliders stay on until DoVerbAction turns them off.
		EnableColliders(true);

		Camera cam = Camera.main;
		float width = Screen.width;
		float height = Screen.height;
		Vector3 nextPosition = new Vector3(width, height, 0);
		Vector3 size = cam.ScreenToWorldPoint(nextPosition);

		float y = size.y - m_PanelSize;
		if(position.y > y)
		{
			position.y = y;
		}
		else if(position.y < -y)
		{
			position.y = -y;
		}

		float x = size.x - m_PanelSize;
		if(position.x > x)
		{
			position.x = x;
		}
		else if(position.x < -x)
		{
			position.x = -x;
		}

		position.z = -45.6f;

		gameObject.transform.position = position;

		m_Panel.Reveal();
		m_AudioOpenRadial.Play();
	}

	public bool IsActive()
	{
		return m_Panel.IsShowing;
	}

	/// <summary>
	/// Each Select method only records the verb and sets TriggerAction; the action itself waits for
	/// the dismiss transition's end.
	/// </summary>
	private void SelectWalk()
	{
		m_SelectedVerbState = eVerbState.Walk;
		m_RadialMenuState = eRadialMenuState.TriggerAction;
	}

	private void SelectExit()
	{
		m_SelectedVerbState = eVerbState.Walk;
		m_RadialMenuState = eRadialMenuState.TriggerAction;
	}

	private void SelectLook()
	{
		m_SelectedVerbState = eVerbState.Look;
		m_RadialMenuState = eRadialMenuState.TriggerAction;
	}

	private void SelectDo()
	{
		m_SelectedVerbState = eVerbState.Do;
		m_RadialMenuState = eRadialMenuState.TriggerAction;
	}

	private void SelectSay()
	{
		m_SelectedVerbState = eVerbState.Say;
		m_RadialMenuState = eRadialMenuState.TriggerAction;
	}

	private void SelectTasteSmell()
	{
		m_SelectedVerbState = eVerbState.TasteSmell;
		m_RadialMenuState = eRadialMenuState.TriggerAction;
	}
	
	private void SelectZipper()
	{
		m_SelectedVerbState = eVerbState.Zipper;
		m_RadialMenuState = eRadialMenuState.TriggerAction;
	}

	/// <summary>
	/// With no selected item this opens the inventory and leaves the state unchanged, so no verb
	/// runs when the panel closes.
	/// </summary>
	private void SelectInventoryQuickSlot()
	{
		//if item is nothing open inventory
		if(InventoryManager.GetInstance().GetSelectedItem() == null)
		{
			InventoryMenu.GetInstance().Show();
		}
		//else use the item
		else
		{
			m_SelectedVerbState = eVerbState.InventoryItem;
			m_RadialMenuState = eRadialMenuState.TriggerAction;
		}
	}
	
	/// <summary>
	/// Uses the original press position rather than the button location, so the verb applies to the
	/// spot the player held.
	/// </summary>
	private void DoVerbAction()
	{
		EnableColliders(false);

		GameManager.GetInstance().ShowPulsePointer(m_HoldMousePosition, true, VerbMenu.GetInstance().GetVerbIcon(m_SelectedVerbState));
		PlayerController.GetInstance().GeneralInputUpdate(m_HoldMousePosition, m_SelectedVerbState);
	}

	/// <summary>
	/// GetComponentsInChildren without arguments skips inactive children, so only colliders on
	/// active objects are toggled.
	/// </summary>
	void EnableColliders(bool enabled)
	{
		BoxCollider[] bc = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider parent in bc)
		{
			parent.enabled = enabled;
		}
	}
}
