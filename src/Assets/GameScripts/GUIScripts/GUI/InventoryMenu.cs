/*
 * Builds the inventory screen as a scrolling list of item buttons and sends each click either to a
 * per-item interaction script or to item selection, depending on the player's current verb. Start
 * places the panel off-screen, adds slide animations to its show and hide transitions, builds the
 * list, then maps interaction scripts found under m_Interactions by item ID. The show transition
 * pauses play and switches to the PickUp verb, and the hide transition or Hide restores play and
 * the last valid verb. m_OtherItemID keeps the item that was already held when a new one is
 * clicked, and GetOtherItemID reads it back.
 */
using UnityEngine;

public class InventoryMenu : MonoBehaviour {

	/// <summary>
	/// Only the first InventoryMenu to wake is kept here; Awake destroys any later copy.
	/// </summary>
	private static InventoryMenu m_Instance;
	
	private UIBistateInteractivePanel m_InventoryPanel;

	public UIScrollList m_List;
	public GameObject m_ListRowPrefab;
	public GameObject m_ListButtonPrefab;

	public GameObject m_Interactions;
	/// <summary>
	/// Indexed by the integer value of an eInventoryItem; an entry stays null when no interaction
	/// script exists for that item.
	/// </summary>
	private InventoryInteraction[] m_InteractionArray;

	public GameObject m_MakePerfume;

	public GameObject m_AnyNPC;

	/// <summary>
	/// Set on every item click, before the click is acted on, so code reached from that click can
	/// ask which item was held before it.
	/// </summary>
	private eInventoryItem m_OtherItemID;


	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another InventoryMenu.");
		}
	}

	public static InventoryMenu GetInstance()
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
		
		// This is the only place the panel is assigned, so IsShowing, Show and Hide depend on
		// Start having already run.
		m_InventoryPanel = gameObject.GetComponent<UIBistateInteractivePanel>();		
		
		// Setup the onscreen to offscreen transition
		EZTransition anim = m_InventoryPanel.Transitions.list[0];
		AnimParams param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
		param.easing = EZAnimation.EASING_TYPE.Linear;
		param.mode = EZAnimation.ANIM_MODE.From;
		param.vec = offscreenPosition;
		param.vec2 = onscreenPosition;
		// The same delegate is added to both transitions and tells them apart by transition name.
		anim.AddTransitionStartDelegate(TransitionStartDelegate);
		
		// Setup the offscreen to onscreen transition
		anim = m_InventoryPanel.Transitions.list[2];
		param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
		param.easing = EZAnimation.EASING_TYPE.Linear;
		param.mode = EZAnimation.ANIM_MODE.From;
		param.vec = onscreenPosition;
		param.vec2 = offscreenPosition;
		anim.AddTransitionStartDelegate(TransitionStartDelegate);
		
		// Setup the standard transition SFX
		GameManager.GetInstance().SetupButtonTransitions(this.gameObject);
		GameManager.GetInstance().SetupButtonSFX(this.gameObject);


		// The list is built before the interaction array exists; building it only attaches click
		// delegates, and clicks read the array later.
		ShowInventory();


		// The array is sized from the inventory manager's full item list, so every eInventoryItem
		// value used as an index below must be smaller than that count.
		int numItems = InventoryManager.GetInstance().GetInventoryItemsList().Count;
		m_InteractionArray = new InventoryInteraction[numItems];

		for (int i = 0; i < numItems; ++i)
		{
			m_InteractionArray[i] = null;
		}

		InventoryInteraction[] interactionScripts = m_Interactions.GetComponentsInChildren<InventoryInteraction>();
		foreach (InventoryInteraction item in interactionScripts)
		{
			int iteminventoryIndex = (int)item.m_ItemID;

			m_InteractionArray[iteminventoryIndex] = item;
		}
	}

	/// <summary>
	/// Opening the menu pauses the game and forces the PickUp verb, so a click selects an item
	/// unless the verb is changed while the menu is up.
	/// </summary>
	private void TransitionStartDelegate(EZTransition transition)
	{
		// System
		if (transition.name == "Bring In Forward")
		{
			PlayerController.GetInstance().PauseGame(true);
			PlayerController.GetInstance().SetVerbState(eVerbState.PickUp, false);
		}
		else if (transition.name == "Dismiss Forward")
		{
			PlayerController.GetInstance().PauseGame(false);
			PlayerController.GetInstance().SetToLastValidVerbState();
		}
	}

	public bool IsShowing()
	{
		return m_InventoryPanel.IsShowing;
	}


	// 	SELECT OPTIONS
	// -------------------------------------
	private void SelectLook()
	{
		PlayerController.GetInstance().SetVerbState(eVerbState.Look, false);
	}

	private void SelectDo()
	{
		PlayerController.GetInstance().SetVerbState(eVerbState.Do, false);
	}

	private void SelectPickup()
	{
		PlayerController.GetInstance().SetVerbState(eVerbState.PickUp, false);
	}

	private void SelectOK()
	{
		Hide();
	}

	public void Show()
	{
		m_InventoryPanel.Reveal();
	}

	public void Hide()
	{
		m_InventoryPanel.Hide();

		// Hide restores the verb itself, so the OK button and any other caller get the same reset.
		PlayerController.GetInstance().SetToLastValidVerbState();
	}


	// 	INVENTORY 
	// -------------------------------------
	private void ShowInventory()
	{
		if (InventoryManager.GetInstance() == null)
		{
			return;
		}

		// Stays null until the first item in inventory opens a row.
		GameObject newItemRow = null;
		// Buttons fill rows of five: with seven items in inventory, the first row holds items 0 to
		// 4 and a second row holds the other two at x = 0 and x = one button width.
		int numPerRow = 5;
		int itemCount = 0;
		
		foreach (InventoryManager.InventoryItem item in InventoryManager.GetInstance().GetInventoryItemsList())
		{
			// Items in any other state are skipped and take no slot in a row.
			if (item.itemState == eInventoryItemState.InInventory)
			{
				if (itemCount == 0)
				{
					newItemRow = Instantiate(m_ListRowPrefab) as GameObject;
				}
				
				GameObject newItemObject = Instantiate(m_ListButtonPrefab) as GameObject;
				UIListButton newItemButton = newItemObject.GetComponent<UIListButton>();


				if (item.itemImage != null)
				{
					newItemButton.renderer.material.mainTexture = item.itemImage;
				}
				// The item itself is stored on the button so SelectItemInInventory can recover it
				// from the clicked control.
				newItemButton.Data = item;
				newItemButton.AddValueChangedDelegate(SelectItemInInventory);
				Vector3 newPosition = new Vector3(itemCount * newItemButton.width, 0.0f, 0.0f);

				newItemRow.GetComponent<UIListItemContainer>().MakeChild(newItemObject);
				newItemObject.transform.localPosition = newPosition;
				newItemObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				// A row is added to the scroll list once, when its first button is placed.
				if (itemCount == 0)
				{
                    m_List.AddItem(newItemRow);
				}

				itemCount++;
				
				// Resetting to zero makes the next item start a new row.
				if (itemCount == numPerRow)
				{
					itemCount = 0;
				}
			}
		}
		
		// Runs after the buttons are created so the new buttons get the standard transitions and
		// sound effects too.
		GameManager.GetInstance().SetupButtonTransitions(m_List.gameObject);
		GameManager.GetInstance().SetupButtonSFX(m_List.gameObject);
	}


	public void RefreshInventory()
	{
		// The list is emptied before rebuilding so no item appears twice.
		m_List.ClearList(true);
		ShowInventory();
	}


	public eInventoryItem GetOtherItemID()
	{
		return m_OtherItemID;
	}

	// 	CLICKING ITEMS
	// -------------------------------------
	private void SelectItemInInventory(IUIObject item)
	{
		// The clicked control is read through IEZDragDrop to reach the Data value set in
		// ShowInventory.
		InventoryManager.InventoryItem selectedInventoryObject = ((IEZDragDrop)item).Data as InventoryManager.InventoryItem;

		// Check if we were already holding another item
		if (InventoryManager.GetInstance().GetSelectedItem() != null)
		{
			m_OtherItemID = InventoryManager.GetInstance().GetSelectedItem().itemID;
		}
		else
		{
			m_OtherItemID = eInventoryItem.None;
		}

		eVerbState playerVerbState = PlayerController.GetInstance().GetVerbState();
		// Look, Do and InventoryItem start the item's own interaction, PickUp makes it the held
		// item, and any other verb ignores the click.
		switch (playerVerbState)
		{
			case eVerbState.Look:
			case eVerbState.Do:
			case eVerbState.InventoryItem:
				DoInventoryInteraction(selectedInventoryObject.itemID);
				break;
			case eVerbState.PickUp:
				// Select object
				InventoryManager.GetInstance().SelectItem(selectedInventoryObject);
				break;
			default:
				break;
		}
	}

	private void DoInventoryInteraction(eInventoryItem itemID)
	{
		int itemIndex = (int)itemID;

		// Items with no interaction script do nothing when clicked.
		if (m_InteractionArray[itemIndex] != null)
		{
			m_InteractionArray[itemIndex].StartInventoryInteraction();
		}
	}

	public string GetItemName(eInventoryItem itemID)
	{
		int itemIndex = (int)itemID;

		// The name comes from the interaction script registered for that item in Start.
		return m_InteractionArray[itemIndex].m_ItemName;
	}

	public void MakePerfume()
	{
		// The perfume interaction runs through GameManager's verb override on the object set in
		// the inspector.
		GameManager.GetInstance().DoVerbOverrideBase(m_MakePerfume);
	}

	public bool AnyNPCGeneric()
	{
		// Returns true and starts the generic NPC's InventoryItem interaction only when that
		// object has a valid override for the verb; otherwise nothing runs and the caller gets
		// false.
		InteractiveObjects anyNPC = m_AnyNPC.GetComponent<InteractiveObjects>();
		if (anyNPC.HasValidOverride(eVerbState.InventoryItem))
		{
			anyNPC.StartInteraction(eVerbState.InventoryItem);
			return true;
		}		
		return false;
	}
}
