using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A container for most of what a verb override needs to manage interactions.
/// </summary>
public class VerbOverrideBase : MonoBehaviour
{
	//Inspector only variables.
	[HideInInspector] public List<VariableCheck> m_CheckVarStatusList = new List<VariableCheck>();
	[HideInInspector] public List<InventoryItemCheck> m_CheckInvItemList = new List<InventoryItemCheck>();
	[HideInInspector] public List<VariableUpdate> m_UpdateAtStartList = new List<VariableUpdate>();
	[HideInInspector] public List<VariableUpdate> m_UpdateAtEndList = new List<VariableUpdate>();
	[HideInInspector] public List<VerbAction> m_VerbActionsList = new List<VerbAction>();
	
	[HideInInspector] public bool m_ShowOverrideGoTo = false;
	[HideInInspector] public bool m_OverrideGoTo = false;
	[HideInInspector] public bool m_GoToAct = false;
	
	[HideInInspector] public bool m_ShowCheckVarStatus = false;
	[HideInInspector] public bool m_ShowInvItemChecks = false;
	[HideInInspector] public bool m_ShowVariableUpdates = false;
	
	//Properties & variables for internal via script management.
	private bool m_IsPersistent = false;
	/// <summary>
	/// True during the start pass and false during the end pass. Update uses it to pick which
	/// animation to wait on and whether to start or end the next element.
	/// </summary>
	private bool m_Starting = false;
	private bool m_ThisIsCurrentActiveVerb = false;
	
	/// <summary>
	/// -1 means idle. Otherwise it holds the element whose completion Update is polling, and
	/// IsRunning reads only this.
	/// </summary>
	private int m_CurrentElementIndex = -1;
	
	/// <summary>
	/// Once set, the end-of-list branch runs the end updates but skips prefab cleanup and keeps
	/// m_ThisIsCurrentActiveVerb true.
	/// </summary>
	private bool m_LoadingScene = false;
	
	/// <summary>
	/// Unity stores enum fields as ints, so add new values after LarryFacing and never reorder
	/// them, or saved actions change type.
	/// </summary>
	public enum eVerbAction
	{
		ShowText,
		AnimationInScene,
		LoadScene,
		SetInventoryItem,
		AnimationFromPrefab,
		ShowMenu,
		AnimationForNPC,
		RunScript, //for running a MonoBehaviour method from a prefab style of interaction.
		LarryFacing
	}
	
	[System.Serializable]
	public class VerbAction
	{
		//These toggles are for the inspector only.
		[HideInInspector] public bool showElement = true;
		
		public eVerbAction interactionType = eVerbAction.ShowText;
		/// <summary>
		/// When true, the next element is started at once rather than after this one finishes.
		/// </summary>
		public bool concurrentWithNext = false;
		
		public string showText = string.Empty;
		public eTextSpeaker textSpeaker;
		public GameObject speakerObject = null;
		
		public SuperSprite startAnimation = null;
		public SuperSprite endAnimation = null;
		public GameObject tempCollision = null;
		
		public string loadScene = string.Empty;
		
		public eInventoryItem itemID = eInventoryItem.None;
		public eInventoryItemState itemState;
		
		//These are for prefab animations.
		public GameObject animationPrefab = null;				//The animation that will be used.
		public SuperSprite animation = null;					//the actual spawned animation.
		public bool stickToLarry = true;						//Should the animation stick to Larry? (true is likely)
		
		public UIBistateInteractivePanel menu = null;
		
		public NPCAnimation npcAnimation = null;
		public int animIndex = 0;
		
		//For RunScript stuff
		public MonoBehaviour mbScript = null;
		public string functionName = string.Empty;
		
		//also setting Larry's facing direction
		public eLarryFacing larryFacing = eLarryFacing.Right;
		
		/// <summary>
		/// Resets the fields the current interactionType does not use, so stale inspector
		/// references are dropped. A speaker object survives only for ShowText with OtherNPC.
		/// </summary>
		public void CleanUp()
		{
			//Handle clean up based on set type
			if (interactionType != eVerbAction.ShowText)
			{
				//clear unused stuff
				showText = string.Empty;
				textSpeaker = eTextSpeaker.Narrator;
				speakerObject = null;
			}
			else if ( textSpeaker != eTextSpeaker.OtherNPC )
				speakerObject = null;
			
			if (interactionType != eVerbAction.AnimationInScene)
			{
				startAnimation = null;
				endAnimation = null;
				tempCollision = null;
			}
			
			if (interactionType != eVerbAction.LoadScene)
				loadScene = string.Empty;
			
			if (interactionType != eVerbAction.SetInventoryItem)
			{
				itemID = eInventoryItem.None;
				itemState = eInventoryItemState.Nowhere;
			}
			
			if (interactionType != eVerbAction.AnimationFromPrefab)
			{
				animationPrefab = null;
				animation = null;
				stickToLarry = true;
			}
			
			if (interactionType != eVerbAction.ShowMenu)
				menu = null;
			
			if (interactionType != eVerbAction.AnimationForNPC)
			{
				npcAnimation = null;
				animIndex = 0;
			}
			
			if (interactionType != eVerbAction.RunScript)
			{
				mbScript = null;
				functionName = string.Empty;
			}
		}
	}
	
	
	/// <summary>
	/// Polls the current element each frame. Each case sets nextElement once that element counts as
	/// finished.
	/// </summary>
	void Update ()
	{
		//if tasklist is greater than -1 then it's running a task element (ie. awaiting the completion of something)
		if ( m_CurrentElementIndex >= 0 )
		{
			bool nextElement = false;
			VerbAction elementToRun = m_VerbActionsList[m_CurrentElementIndex];
			switch (elementToRun.interactionType)
			{
				case eVerbAction.ShowText:
					if ( TextDisplay.GetInstance().IsActive() == false )
					{
						nextElement = true;
					}
				break;
				
				case eVerbAction.AnimationInScene:
					if ( m_Starting )
					{
						if ( elementToRun.startAnimation == null )
						{
							nextElement = true;
						}
						else
						{
							if (elementToRun.startAnimation.IsAnimating() == false)
								nextElement = true;
						}
					}
					else if ( m_Starting == false )
					{
						//Play the End animation then.
						if ( elementToRun.endAnimation == null )
						{
							nextElement = true;
						}
						else
						{
							if (elementToRun.endAnimation.IsAnimating() == false)
							{
								elementToRun.endAnimation.Hide(true);
								nextElement = true;
							}
						}
					}
					
					// Matches the BlockInput(true) issued when the animation was played.
					if (nextElement )
					{
						//unblock input
						GameManager.GetInstance().BlockInput(false);
					}
				break;
				
				case eVerbAction.LoadScene:
					nextElement = true;
					// Scene loads finish at once. The flag changes what happens after the last
					// element.
					m_LoadingScene = true;
				break;
				
				case eVerbAction.SetInventoryItem:
					nextElement = true;
				break;
				
				case eVerbAction.AnimationFromPrefab:
					if ( elementToRun.animation == null )
					{
						nextElement = true;
					}
					else
					{
						if (elementToRun.animation.IsAnimating() == false)
							nextElement = true;
					}
					
					if (nextElement )
					{
						//unblock input
						GameManager.GetInstance().BlockInput(false);
					}
				break;
				
				case eVerbAction.ShowMenu:
						nextElement = true;
				break;
				
				case eVerbAction.AnimationForNPC:
					if (elementToRun.npcAnimation == null)
					{
						nextElement = true;
					}
					else
					{
						if (!elementToRun.npcAnimation.IsAnimatingAtIndex(elementToRun.animIndex))
							nextElement = true;
					}
					
					if (nextElement)
					{
						//unblock input
						GameManager.GetInstance().BlockInput(false);
					}
				break;
				
				case eVerbAction.RunScript:
						nextElement = true;
				break;
				
				case eVerbAction.LarryFacing:
						nextElement = true;
				break;
			}
			
			if (nextElement)
			{
				//go to the next element
				m_CurrentElementIndex++;
				
				//check if last element
				if (m_CurrentElementIndex < m_VerbActionsList.Count)
				{
					//unless the previous action was flagged as concurrent.
					if ( !elementToRun.concurrentWithNext && elementToRun.interactionType != eVerbAction.RunScript)
					{
						//start or end the next verb action element
						if (m_Starting)
							StartVerbActionElement(m_CurrentElementIndex);
						else
							EndVerbActionElement(m_CurrentElementIndex);
					}
				}
				else
				{
					// Cleared before the end handling so IsRunning already reports false.
					m_CurrentElementIndex = -1;
					//done final element
					if (!m_Starting || !m_IsPersistent || m_LoadingScene)
					{
						//Perform any end variable changes.
						foreach (VariableUpdate varUpdate in m_UpdateAtEndList)
						{
							GameVariables.GetInstance().UpdateVariableStatus(varUpdate);
						}
						
						//clean up prefab interaction if this happens to be the case
						if ( !m_LoadingScene )
						{
							foreach (VerbAction action in m_VerbActionsList)
							{
								//if this is a prefab type
								if (action.interactionType == eVerbAction.AnimationFromPrefab )
								{
									//check the prefab still exists
									if ( action.animation != null)
									{
										//hide the existing animation.
										action.animation.StopAnim();
										action.animation.Hide(true);
									}
								}
								else if (action.interactionType == eVerbAction.AnimationForNPC && action.npcAnimation != null)
								{
									//Play the idle-next animation.
									action.npcAnimation.PlayIdleNext();
								}
							}
							
							m_ThisIsCurrentActiveVerb = false;
							
							// Only persistent verbs entered the player's verb action state in
							// StartVerbActions.
							if ( m_IsPersistent )
								PlayerController.GetInstance().EndVerbActionState();
						}
					}
				}
			}
		}
	}
	
	public bool OverrideGoTo(out bool goToAct)
	{
		goToAct = m_GoToAct;
		return m_OverrideGoTo;
	}
	
	public bool IsRunning()
	{
		if (m_CurrentElementIndex == -1) return false;
		return true;
	}
	
	/// <summary>
	/// Needs at least one action. Every variable check and inventory check must pass, and
	/// checkIfFalse inverts an inventory check. Empty check lists pass.
	/// </summary>
	public virtual bool IsValid()
	{
		//make sure there are verb actions
		if (m_VerbActionsList.Count > 0)
		{
			//if there are variable checks do them now
			if ( m_CheckVarStatusList.Count > 0)
			{
				foreach (VariableCheck varCheck in m_CheckVarStatusList)
				{
					if (!GameVariables.GetInstance().CheckVariableStatus(varCheck))
					{
						return false;
					}
				}
			}
			
			//if there are inventory checks do them now
			if ( m_CheckInvItemList.Count > 0 )
			{
				foreach (InventoryItemCheck invCheck in m_CheckInvItemList)
				{
					if (!invCheck.checkIfFalse)
					{
						if (!InventoryManager.GetInstance().IsItemState( invCheck.itemID, invCheck.itemState))
						{
							return false;
						}
					}
					else
					{
						//should this state NOT be the item state?
						if (InventoryManager.GetInstance().IsItemState( invCheck.itemID, invCheck.itemState))
						{
							return false;
						}
					}
				}
			}
			
			return true;
		}
	
		return false;		
	}
	
	public virtual bool StartVerbActions()
	{
		if (IsValid() == true)
		{
			//Something is gonna start-up.. tell Larry not to move.
			PlayerController.GetInstance().IncrementVerbOverrideCounter();
			
			//make the start variable updates
			//if there are start variable update lists run them now
			foreach (VariableUpdate varUpdate in m_UpdateAtStartList)
			{
				GameVariables.GetInstance().UpdateVariableStatus(varUpdate);
			}
			
			//pick through the action steps and set them up now.
			foreach (VerbAction action in m_VerbActionsList)
			{
				if (action.interactionType == eVerbAction.AnimationInScene)
				{
					//if end animation is enabled then set persistence.
					if (action.endAnimation != null)
						m_IsPersistent = true;
				}
				
				//spawn it and instantiate it.
				if (action.animationPrefab != null && action.animation == null)
				{
					bool alreadyExists = false;
					//if its attached to Larry, see if its attached to Larry.
					if ( action.stickToLarry )
					{
						//check the childeren of larry to make sure one doesn't already exist;
						SuperSprite[] childSuperSprites;
						childSuperSprites = PlayerController.GetInstance().GetLarryBasicAnims().gameObject.GetComponentsInChildren<SuperSprite>();
						foreach ( SuperSprite child in childSuperSprites )
						{
							if ( child.gameObject.name == action.animationPrefab.name )
							{
								alreadyExists = true;
								action.animation = child;
								break;
							}
						}
						
						if ( !alreadyExists )
						{
							//instantiate it here.
							GameObject newAnim = Instantiate(action.animationPrefab) as GameObject;
							// Instantiate appends "(Clone)" to the name. Restoring the prefab name
							// lets the lookup above match next time.
							newAnim.name = action.animationPrefab.name;
							action.animation = newAnim.GetComponent<SuperSprite>();
							newAnim.transform.parent = PlayerController.GetInstance().GetLarryBasicAnims().gameObject.transform;
							newAnim.transform.localPosition = Vector3.zero;
							newAnim.transform.localScale = new Vector3(1,1,1);
						}
					}
					else
					{
						// A leading "/" makes GameObject.Find look only at root objects, where
						// unattached spawns stay.
						string animName = "/"+action.animationPrefab.name;
						GameObject findGameObj = GameObject.Find(animName);
						if ( findGameObj == null || findGameObj.GetComponent<SuperSprite>() == null)
						{
							//instantiate the object
							findGameObj = Instantiate(action.animationPrefab) as GameObject;
							findGameObj.name = action.animationPrefab.name;
						}
						
						action.animation = findGameObj.GetComponent<SuperSprite>();
					}
				}
			}
			
			//if persistent tell the player controller.
			if (m_IsPersistent)
				PlayerController.GetInstance().StartVerbActionState(gameObject.GetComponent<InteractiveObjects>());
			
			//start the first element
			m_Starting = true;
			// Set before starting, since StartVerbActionElement can recurse through later
			// elements.
			m_CurrentElementIndex = 0;
			m_ThisIsCurrentActiveVerb = true;
			StartVerbActionElement(m_CurrentElementIndex);
			return true;
		}
		
		return false;
	}
	
	private void StartVerbActionElement(int elementIndex)
	{
		VerbAction element = m_VerbActionsList[elementIndex];
		
	
		switch (element.interactionType)
		{
			case eVerbAction.ShowText:
			// Tells TextDisplay this text runs alongside the previous element.
			bool concurrentWithLast = false;
			if ( elementIndex > 0 )
			{
				//check the last element was concurrent.
				if (m_VerbActionsList[elementIndex-1].concurrentWithNext )
				{
					concurrentWithLast = true;
				}
			}
				if ( element.textSpeaker == eTextSpeaker.ThisNPC )
				{
				//get the speakerObject
				InteractiveObjects thisIO = this.gameObject.GetComponent<InteractiveObjects>();
				GameObject speaker = null;
				if ( thisIO != null )
				{
					speaker = thisIO.m_SpeakerObject;
				}
				
					TextDisplay.GetInstance().ShowSpeakerText(element.showText, element.textSpeaker, speaker, concurrentWithLast);
				}
				else if ( element.textSpeaker == eTextSpeaker.OtherNPC )
				{
					TextDisplay.GetInstance().ShowSpeakerText(element.showText, element.textSpeaker, element.speakerObject, concurrentWithLast);
				}
				else
				{
					TextDisplay.GetInstance().ShowSpeakerText(element.showText, element.textSpeaker, null, concurrentWithLast);
				}
			break;
			
			case eVerbAction.AnimationInScene:
				//initiate the animation if there is one
				if ( element.startAnimation != null)
				{
					GameManager.GetInstance().BlockInput(true);
					element.startAnimation.PlayAnim(0);
					
					//if there is a temp collision let it go
					if ( element.tempCollision != null )
					{
						// Enabled for the start pass and disabled again in EndVerbActionElement.
						element.tempCollision.GetComponent<Collider>().enabled = true;
					}
				}
			break;
			
			case eVerbAction.LoadScene:
				GameManager.GetInstance().LoadScene(element.loadScene);
			break;
			
			case eVerbAction.SetInventoryItem:
				if ( element.itemID != eInventoryItem.None )
				{
					InventoryManager.GetInstance().SetItemState(element.itemID, element.itemState);
				}
			break;
			
			case eVerbAction.AnimationFromPrefab:
				//We want to set the animation and animate it, then after X time do the next element.
				if ( element.animation != null)
				{
					GameManager.GetInstance().BlockInput(true);
					element.animation.PlayAnim(0);
				}
			break;
			
			case eVerbAction.ShowMenu:
				if ( element.menu != null )
				{
					element.menu.Reveal();
				}
			break;
			
			case eVerbAction.AnimationForNPC:
				if ( element.npcAnimation != null )
				{
					GameManager.GetInstance().BlockInput(true);
					element.npcAnimation.PlayAnimationAtIndex(element.animIndex, false);
				}
			break;
			
			case eVerbAction.RunScript:
				if (element.mbScript != null && element.functionName != string.Empty)
				{
					// The method is looked up by name on mbScript, so renaming it breaks this
					// element.
					element.mbScript.Invoke(element.functionName, 0f);
				}
			break;
			
			case eVerbAction.LarryFacing:
				// Stops the walk so the facing set below isn't overridden by movement.
				PlayerController.GetInstance().GetLarryObject().gameObject.GetComponent<NavMeshAgent>().Stop();
				if ( element.larryFacing == eLarryFacing.Right)
				{
					PlayerController.GetInstance().GetLarryBasicAnims().FaceRight();
				}
				else if ( element.larryFacing == eLarryFacing.Left)
				{
					PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
				}
			break;
		}
		
		//if this is the last element of the action on starting the verb is no longer considered overriden.
		if ( elementIndex == m_VerbActionsList.Count - 1 )
		{
			// The string must match the private method's name. The 0.1 second delay applies only
			// on the last element.
			Invoke("DecrementVerbOverrideCounter",0.1f);
		}
		
		//Kick the next element too if the current is concurrent with next - or if its a "run script" element..
		if (element.concurrentWithNext || element.interactionType == eVerbAction.RunScript)
		{
			// Advances only the local index. m_CurrentElementIndex stays on the first element of
			// the chain, and Update then skips starting the chained ones.
			if ((elementIndex += 1) < m_VerbActionsList.Count )
			{
				StartVerbActionElement(elementIndex);
			}
		}
	}
	
	/// <summary>
	/// Only the verb that last started runs an end pass. It walks the list again from 0 with
	/// m_Starting false, and Update waits on each element.
	/// </summary>
	public void EndVerbActions()
	{
		if (m_ThisIsCurrentActiveVerb == false ) return;
	
		if (m_VerbActionsList.Count > 0)
		{
			m_Starting = false;
			m_CurrentElementIndex = 0;
			
			EndVerbActionElement(m_CurrentElementIndex);
		}
	}
	
	/// <summary>
	/// Only AnimationInScene has end behaviour. Other types do nothing here.
	/// </summary>
	private void EndVerbActionElement(int elementIndex)
	{
		VerbAction element = m_VerbActionsList[elementIndex];
		
		eVerbAction interactionType = element.interactionType;
		
		switch (interactionType)
		{
			case eVerbAction.AnimationInScene:
				//Remove the animation if there is one
				if ( element.startAnimation != null)
				{
					element.startAnimation.Hide(true);
				}
		
				//Show the other animation if there is one
				if (element.endAnimation != null)
				{
					GameManager.GetInstance().BlockInput(true);
					element.endAnimation.PlayAnim(0);
				}
				//if there is a temp collision let it go
				if ( element.tempCollision != null )
				{
					element.tempCollision.GetComponent<Collider>().enabled = false;
				}
			break;
		}
	}
	
	public void AddShowText(string showText, eTextSpeaker textSpeaker, GameObject speakerObject = null)
	{
		//create the verb action
		VerbAction showTextAction = new VerbAction();
		// concurrentWithNext keeps its default false, so this text waits for the previous element.
		showTextAction.interactionType = eVerbAction.ShowText;
		showTextAction.showText = showText;
		showTextAction.textSpeaker = textSpeaker;
		showTextAction.speakerObject = speakerObject;
		
		//add it to the actions list
		m_VerbActionsList.Add(showTextAction);
	}
	
	private void DecrementVerbOverrideCounter()
	{
		PlayerController.GetInstance().DecrementVerbOverrideCounter();
	}
}
