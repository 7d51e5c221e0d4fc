/*
 * Controls Larry's bungee in the bar alley. On the first frame it restores the animation and
 * window from game variables. Each frame it keeps the cord and the tied-Larry collision matching
 * AttachedBungeeType. While a bungee is attached, BungeeBlockInput decides whether a click is
 * blocked. ConfirmCancelBungeeSequence then asks through the shared confirmation box or plays the
 * cancel dialogue directly, and stores the click as a NextAction. Update reads the box's answer,
 * and CancelBungeeSequence resets the bungee and replays the stored click.
 */
using UnityEngine;

public class BarAlleyBungee : MonoBehaviour
{
	/// <summary>
	/// Only the first instance is kept; later ones destroy their own game object in Awake.
	/// </summary>
	private static BarAlleyBungee m_Instance;
	
	public GameObject m_BungeeDialogue;
	public GameObject m_LarryTiedCollision;
	public GameObject m_BungeeCord;
	public GameObject m_CancelDialogue;
	public NPCAnimation m_LarryBungeeAnimation;
	private ConfirmationBox m_ConfirmationBox;

	public GameObject m_Window;
	public GameObject m_BrokenWindow;
	private NextAction m_NextAction;
	private bool m_CheckResponse = false;
	/// <summary>
	/// Restoring from saved variables runs once, on the first frame GameVariables exists.
	/// </summary>
	private bool m_SetScene = true;
	
	void Awake()
	{
		if( m_Instance == null )
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another " + typeof(BarAlleyBungee) + ".");
		}
	}
	public static BarAlleyBungee GetInstance()
	{
		return m_Instance;
	}
	
	void Start()
	{
		m_ConfirmationBox = GameManager.GetInstance().GetConfirmationBox();
	}
	
	void Update()
	{
		if( GameVariables.GetInstance() == null )
		{
			return;
		}
		
		if( m_SetScene == true )
		{
			m_SetScene = false;
			
			if( GameVariables.GetInstance().GetInt(eGameVariable.AttachedBungeeType) > 0 )
			{
				if( GameVariables.GetInstance().GetBool(eGameVariable.LarryTiedToBungee) )
				{
					// Index 1 when Larry is tied, 0 when the bungee is only attached.
					m_LarryBungeeAnimation.PlayAnimationAtIndex(1, true);
				}
				else
				{
					m_LarryBungeeAnimation.PlayAnimationAtIndex(0, true);
				}
			}
			
			if (GameVariables.GetInstance().GetBool(eGameVariable.WindowBroken) == false)
			{
				m_Window.SetActive(true);
				m_BrokenWindow.SetActive(false);
			}
			else
			{
				m_Window.SetActive(false);
				m_BrokenWindow.SetActive(true);
			}
		}
									      
		if( GameVariables.GetInstance().GetInt(eGameVariable.AttachedBungeeType) > 0 ) // if any bungee type is attached
		{
			m_LarryTiedCollision.SetActive(true);
			m_BungeeCord.SetActive(true);
		}
		else
		{
			m_LarryTiedCollision.SetActive(false);
			m_BungeeCord.SetActive(false);
		}
		
		// A response of 0 means no answer yet; 1 is yes and any other positive value is treated as
		// no.
		if( m_CheckResponse == true && m_ConfirmationBox.GetResponse() > 0 )
		{
			if( m_ConfirmationBox.GetResponse() == 1 ) // yes
			{
				// Yes plays the cancel dialogue and keeps the stored NextAction so it can be
				// replayed afterwards.
				GameManager.GetInstance().DoVerbOverrideBase(m_CancelDialogue);
			}
			else // no
			{
				// No drops the stored click, so nothing else happens.
				m_NextAction = null;
			}
			m_CheckResponse = false;
			// Cleared so the same answer is not read again on the next frame.
			m_ConfirmationBox.ResetResponse();
		}
	}
	
	private void UseBungeeOnFireEscape()
	{
		PlayerController.GetInstance().GoToInteractWithObject(m_BungeeDialogue);
	}
	
	private void SetIdle()
	{
		m_LarryBungeeAnimation.SetAnimationParameters(15, NPCAnimation.eAnimationType.Idle, 1f);
		m_LarryBungeeAnimation.PlayIdle();
	}
	
	private void ResetBungee()
	{
		if( GameVariables.GetInstance().GetInt(eGameVariable.AttachedBungeeType) > 0 )
		{
			// Walks the enum values from BungeeComboAll to BungeeComboAB; only the first item
			// found in the scene returns to the inventory.
			for( int i = (int)eInventoryItem.BungeeComboAll; i <= (int)eInventoryItem.BungeeComboAB; i++ )
			{
				eInventoryItem invItem = (eInventoryItem)i;
				if( InventoryManager.GetInstance().IsItemState(invItem, eInventoryItemState.InScene) )
				{
					InventoryManager.GetInstance().SetItemState(invItem, eInventoryItemState.InInventory);
					break;
				}
			}
			GameVariables.GetInstance().UpdateBool(eGameVariable.LarryTiedToBungee, false);
			GameVariables.GetInstance().UpdateInt(eGameVariable.AttachedBungeeType, 0);
		}
		m_LarryBungeeAnimation.SetAnimationParameters(15, NPCAnimation.eAnimationType.Special, 0f);
	}
	
	private void CancelBungeeSequence()
	{
		ResetBungee();
		m_LarryBungeeAnimation.StopCurrentAnimation();
		PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
		if( m_NextAction != null )
		{
			PlayerController.GetInstance().DoNextAction(m_NextAction);
			m_NextAction = null;
		}
	}
	
	private void ResurrectLarry()
	{
		GameVariables.GetInstance().UpdateBool(eGameVariable.DeathByFireEscape, true);
		ResetBungee();
		GameManager.GetInstance().LoadScene("Room900LarryFactory");
	}
	
	private void GotPills()
	{
		// Every item from BungeeA to BungeeComboAB is set to Nowhere, unlike ResetBungee, which
		// returns one item to the inventory.
		for (int i=(int)eInventoryItem.BungeeA; i<=(int)eInventoryItem.BungeeComboAB; i++)
		{
			eInventoryItem invItem = (eInventoryItem) i;
			InventoryManager.GetInstance().SetItemState(invItem, eInventoryItemState.Nowhere);
		}
		GameVariables.GetInstance().UpdateBool(eGameVariable.LarryTiedToBungee, false);
		GameVariables.GetInstance().UpdateInt(eGameVariable.AttachedBungeeType, 0);
		
		m_LarryBungeeAnimation.SetAnimationParameters(15, NPCAnimation.eAnimationType.Special, 0f);
		m_LarryBungeeAnimation.StopCurrentAnimation();
		PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
	}
	
	
	public bool BungeeBlockInput(GameObject hitObject, eVerbState verbState, Vector3 worldPosition)
	{
		if( GameVariables.GetInstance().GetInt(eGameVariable.AttachedBungeeType) > 0 )
		{
			// Clicks on the window, fire escape, cord or Larry pass through, except a walk onto
			// the fire escape below.
			if ( hitObject.name != "LowerWindow" && 
				hitObject.name != "FireEscape" && 
				hitObject.name != "BungeeCord" && 
				hitObject.tag != "Larry" )
			{
				// See if the object is an interactive object
				InteractiveObjects interactiveObj = hitObject.GetComponent<InteractiveObjects>();
				if( interactiveObj != null )
				{
					Vector3 interactPosition = Vector3.zero;
					
					// if the object has interactions, ask to reset bungee, go to interaction if yes, block if no
					if( interactiveObj.GoToInteract(verbState, worldPosition, out interactPosition) == true ) // if interaction is true, block input
					{
						ConfirmCancelBungeeSequence(hitObject, interactPosition, verbState);
						return true;
					}
					else
					{
						// Objects with no interaction for this verb are not blocked.
						return false;
					}
					
				}
				else
				{
					// if it's a walkable object, ask to reset bungee, walk if yes, block if no
					if( verbState == eVerbState.Walk )
					{
						ConfirmCancelBungeeSequence(hitObject, worldPosition, verbState);
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			else if ( hitObject.name == "FireEscape" )
			{
				// See if that object is the fire escape and it is a walk
				if( verbState == eVerbState.Walk )
				{
					ConfirmCancelBungeeSequence(hitObject, worldPosition, verbState);
					return true;
				}
			}
			// Any other click on the listed objects is let through.
			return false;
		}
		else
		{
			return false;
		}
	}
	
	private void ConfirmCancelBungeeSequence(GameObject hitObject, Vector3 interactPosition, eVerbState verbState)
	{
		// If Larry is tied he gets a yes/no question; if he is untied the cancel dialogue plays at
		// once.
		if( GameVariables.GetInstance().GetBool(eGameVariable.LarryTiedToBungee) )
		{
			m_ConfirmationBox.SetQuestionText("<stringid:11,237>");
			m_ConfirmationBox.SetButton1Text("<stringid:11,238>");
			m_ConfirmationBox.SetButton2Text("<stringid:11,239>");
			m_ConfirmationBox.Show();
			m_CheckResponse = true;
		}
		else
		{
			GameManager.GetInstance().DoVerbOverrideBase(m_CancelDialogue);
		}
		// Stored in both branches and replaces any earlier pending action.
		m_NextAction = new NextAction();
		m_NextAction.hitObject = hitObject;
		m_NextAction.worldPosition = interactPosition;
		m_NextAction.verbState = verbState;
	}

	private void BreakWindow ()
	{
		m_Window.SetActive(false);
		m_BrokenWindow.SetActive(true);
	}
}
