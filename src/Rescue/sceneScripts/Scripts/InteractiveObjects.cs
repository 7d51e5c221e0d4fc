/*
 * Decides, for a clicked scene object, whether the player walks to it before a verb runs and
 * where, then runs that verb. GoToInteract picks the target position and asks the first valid
 * verb-override component of the verb's type whether to walk there, falling back to the per-verb
 * m_GoTo flags. For Walk it also stores the answer in m_GoToWalk, which Walk() reads later, so
 * GoToInteract must run before StartInteraction. StartInteraction sends each verb to its own
 * handler, which may idle the player, then lets override components act and otherwise falls back
 * to a player script or a log line. EndInteraction tells every override component to end its
 * actions.
 */
using UnityEngine;

public class InteractiveObjects : MonoBehaviour
{
	/// <summary>
	/// Scene that Walk loads when no walk override is valid; when it is empty, Walk loads nothing
	/// and may idle the player instead.
	/// </summary>
	public string m_LoadSceneName;
	public string m_HotspotName;
	
	//Legacy
	public bool m_GoToLook;
	/// <summary>
	/// Per-verb flags, m_GoToLook included. GoToInteract reads one only when a valid override of
	/// that verb declines to decide, and the matching verb handler idles the player when it is set.
	/// </summary>
	public bool m_GoToDo;
	public bool m_GoToSay;
	public bool m_GoToZipper;
	public bool m_GoToTasteSmell;
	public bool m_GoToInventoryItem;
	
	//Destination & Speaker Objects
	public GameObject m_DestinationObject;
	public GameObject m_SpeakerObject;
	
	/// <summary>
	/// Result of the last Walk check in GoToInteract; it starts true, so Walk() can idle the player
	/// even if GoToInteract never ran.
	/// </summary>
	private bool m_GoToWalk = true;
	public bool m_FallThroughDefault;
	public InGamePointsManager.eGamePoints[] pp;
	public int[] points;
	
	
	void showPoints()
	{
		
		InGamePointsManager.instance.AddPoints(pp[0],points[0]);
		
	}
	
	void showPoints1()
	{
		
		InGamePointsManager.instance.AddPoints(pp[1],points[1]);
		
	}
	
	
	/// <summary>
	/// Returns whether the player should walk to this object before the verb runs, and sets
	/// interactPos to the spot to walk to.
	/// </summary>
	public bool GoToInteract( eVerbState verbState, Vector3 hitPos, out Vector3 interactPos )
	{
		// In case the raycast hit while PlayerController was destroying itself
		if (PlayerController.GetInstance().GetLarryObject() == null)
		{
			interactPos = Vector3.zero;
			return false;
		}

		bool goTo = false;

		// Target is m_DestinationObject when set; otherwise it is the clicked point for Walk, or
		// this object's own position for every other verb.
		if (m_DestinationObject == null)
		{
			if (verbState == eVerbState.Walk)
				interactPos = hitPos;
			else
				interactPos = gameObject.transform.position;
		}
		else
		{
			interactPos = m_DestinationObject.transform.position;
		}

		switch (verbState)
		{
		case eVerbState.Walk:
		{
			// Special-case: if no WalkOverride present, use toggle, else use this behavior
			if (gameObject.tag == "Larry")
			{
				// Objects tagged Larry never walk on the Walk verb.
				goTo = false;
			}
			else
			{
				VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideWalk>();

				bool overrideValid;
				bool overrideAct;
				// A valid override that declines to decide still walks, and so does having no
				// valid override at all; only a deciding override can cancel the walk.
				if (HasValidOverride(overrideList, out overrideValid, out overrideAct))
				{
					if (!overrideValid)
						goTo = true;
					else
						goTo = overrideAct;
				}
				else
				{
					goTo = true;
				}
			}

			// Saved for Walk(), which runs later through StartInteraction and idles the player
			// only when this is true.
			m_GoToWalk = goTo;
			break;
		}
		case eVerbState.Look:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideLook>();

			bool overrideValid;
			bool overrideAct;
			// For the verbs from here on, goTo stays false when no override is valid; the m_GoTo
			// flag is read only when a valid override returns false from OverrideGoTo.
			if (HasValidOverride(overrideList, out overrideValid, out overrideAct))
			{
				if (!overrideValid)
					goTo = m_GoToLook;
				else
					goTo = overrideAct;
			}
			break;
		}
		case eVerbState.Do:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideDo>();

			bool overrideValid;
			bool overrideAct;
			if (HasValidOverride(overrideList, out overrideValid, out overrideAct))
			{
				if (!overrideValid)
					goTo = m_GoToDo;
				else
					goTo = overrideAct;
			}
			break;
		}
		case eVerbState.Say:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideSay>();

			bool overrideValid;
			bool overrideAct;
			if (HasValidOverride(overrideList, out overrideValid, out overrideAct))
			{
				if (!overrideValid)
					goTo = m_GoToSay;
				else
					goTo = overrideAct;
			}
			break;
		}
		case eVerbState.Zipper:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideZipper>();

			bool overrideValid;
			bool overrideAct;
			if (HasValidOverride(overrideList, out overrideValid, out overrideAct))
			{
				if (!overrideValid)
					goTo = m_GoToZipper;
				else
					goTo = overrideAct;
			}
			break;
		}
		case eVerbState.TasteSmell:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideTasteSmell>();

			bool overrideValid;
			bool overrideAct;
			if (HasValidOverride(overrideList, out overrideValid, out overrideAct))
			{
				if (!overrideValid)
					goTo = m_GoToTasteSmell;
				else
					goTo = overrideAct;
			}
			break;
		}
		case eVerbState.InventoryItem:
		{
			// Inventory overrides use their own array type and helper but follow the same rules as
			// the cases above.
			VerbOverrideInventoryItem[] overrideList = gameObject.GetComponents<VerbOverrideInventoryItem>();

			bool overrideValid;
			bool overrideAct;
			if (HasValidInventoryOverride(overrideList, out overrideValid, out overrideAct))
			{
				if (!overrideValid)
					goTo = m_GoToInventoryItem;
				else
					goTo = overrideAct;
			}
			break;
		}
		}

		return goTo;
	}

	/// <summary>
	/// Asks only the first override whose IsValid is true. overrideGoto is its OverrideGoTo result,
	/// meaning whether it decides, and goToAct is its decision. With none valid, and also for an
	/// empty array, both outs are false and it returns false.
	/// </summary>
	public bool HasValidOverride(VerbOverrideBase[] verbList, out bool overrideGoto, out bool goToAct)
	{
		foreach (VerbOverrideBase verb in verbList)
		{
			if (verb.IsValid())
			{
				overrideGoto = verb.OverrideGoTo(out goToAct);
				return true;
			}
		}
		
		overrideGoto = false;
		goToAct = false;
		return false;
	}

	/// <summary>
	/// Same rules as the VerbOverrideBase overload, typed for inventory-item overrides.
	/// </summary>
	bool HasValidInventoryOverride(VerbOverrideInventoryItem[] verbList, out bool overrideGoto, out bool goToAct)
	{
		foreach (VerbOverrideInventoryItem verb in verbList)
		{
			if (verb.IsValid())
			{
				overrideGoto = verb.OverrideGoTo(out goToAct);
				return true;
			}
		}
		
		overrideGoto = false;
		goToAct = false;
		return false;
	}

	/// <summary>
	/// True when any override in the list is valid; nothing is started.
	/// </summary>
	public bool HasValidOverride(VerbOverrideBase[] verbList)
	{
		foreach (VerbOverrideBase verb in verbList)
		{
			if (verb.IsValid())
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Checks whether this object has a valid override for the verb without running it; verbs
	/// outside the seven handled return false.
	/// </summary>
	public bool HasValidOverride(eVerbState vs)
	{
		switch (vs)
		{
		case eVerbState.Walk:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideWalk>();
			return HasValidOverride(overrideList);
		}
		case eVerbState.Look:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideLook>();
			return HasValidOverride(overrideList);
		}
		case eVerbState.Do:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideDo>();
			return HasValidOverride(overrideList);
		}
		case eVerbState.Say:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideSay>();
			return HasValidOverride(overrideList);
		}
		case eVerbState.Zipper:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideZipper>();
			return HasValidOverride(overrideList);
		}
		case eVerbState.TasteSmell:
		{
			VerbOverrideBase[] overrideList = gameObject.GetComponents<VerbOverrideTasteSmell>();
			return HasValidOverride(overrideList);
		}
		case eVerbState.InventoryItem:
		{
			VerbOverrideInventoryItem[] overrideList = gameObject.GetComponents<VerbOverrideInventoryItem>();
			foreach (VerbOverrideInventoryItem verb in overrideList)
			{
				if (verb.IsValid())
				{
					return true;
				}
			}
			return false;
		}
		default:
			return false;
		}
	}
	
	
	/// <summary>
	/// Runs the handler for the verb; verbs not listed do nothing.
	/// </summary>
	public void StartInteraction( eVerbState vs )
	{
		switch (vs)
		{
		case eVerbState.Walk:
			Walk();
			break;
		case eVerbState.Look:
			Look();
			break;
		case eVerbState.Do:
			Do();
			break;
		case eVerbState.Say:
			Say();
			break;
		case eVerbState.Zipper:
			Zipper();
			break;
		case eVerbState.TasteSmell:
			TasteSmell();
			break;
		case eVerbState.InventoryItem:
			InventoryItem();
			break;
		}
	}

	/// <summary>
	/// Ends actions on every override component on this object, whatever its verb, so the caller
	/// does not need to know which verb started.
	/// </summary>
	public void EndInteraction()
	{
		VerbOverrideBase[] elements = gameObject.GetComponents<VerbOverrideBase>();
		
		foreach ( VerbOverrideBase element in elements )
			element.EndVerbActions();
	}
	
	/// <summary>
	/// Starts overrides in component order and stops at the first whose StartVerbActions returns
	/// true. It returns false if none does, including for an empty list.
	/// </summary>
	bool RunVerbInteraction( VerbOverrideBase[] verbList )
	{
		foreach ( VerbOverrideBase verb in verbList )
		{
			if ( verb.StartVerbActions() )
				return true;
		}
		
		return false;
	}
	
	void Walk()
	{
		VerbOverrideWalk[] verbList = gameObject.GetComponents<VerbOverrideWalk>();
		
		// The player is idled only when it walked here and no scene change follows.
		if (m_GoToWalk && m_LoadSceneName == string.Empty)
			PlayerController.GetInstance().SetToIdle();

		// A valid walk override takes priority, so the scene is not loaded even if m_LoadSceneName
		// is set.
		if ( verbList.Length > 0 && HasValidOverride(verbList) )
		{
			RunVerbInteraction( verbList );
		}
		else if ( m_LoadSceneName != string.Empty )
		{
			GameManager.GetInstance().LoadScene(m_LoadSceneName);
			
			if (m_LoadSceneName == "Room170MuggersAlley")
			{
				// Only an exit that also carries a StickToEdge records a side; without one,
				// MuggersAlleyLeft is left unchanged.
				StickToEdge stickToEdge = gameObject.GetComponent<StickToEdge>();
				if (stickToEdge != null)
				{
					// GameManager.SetScene is called later, so this is basically just what it does, but early
					if (stickToEdge.m_EdgePosition == StickToEdge.eEdgePosition.Left)
						GameVariables.GetInstance().UpdateBool(eGameVariable.MuggersAlleyLeft, false);
					else // Right
						GameVariables.GetInstance().UpdateBool(eGameVariable.MuggersAlleyLeft, true);
				}
			}
		}
	}

	void Look()
	{
		if (m_GoToLook)
			PlayerController.GetInstance().SetToIdle();
		
		// Check for verb overrides first
		VerbOverrideLook[] verbList = gameObject.GetComponents<VerbOverrideLook>();
		
		// An override that starts its actions ends the verb here. If there is none, or none
		// starts, the Larry-script fallback or a log line follows. Do, Say, Zipper, TasteSmell and
		// InventoryItem below follow the same pattern.
		if ( verbList.Length > 0 && RunVerbInteraction( verbList ) )
			return;

		if ( !CheckForLarry() )
			Debug.Log(gameObject.name + " missing Look line.");
	}
	
	void Do()
	{
		if (m_GoToDo)
			PlayerController.GetInstance().SetToIdle();
		
		// Check for verb overrides first
		VerbOverrideDo[] verbList = gameObject.GetComponents<VerbOverrideDo>();
		
		if ( verbList.Length > 0 && RunVerbInteraction( verbList ) )
			return;

		if ( !CheckForLarry())
			Debug.Log(gameObject.name + " missing Do line.");
	}
	
	void Say()
	{
		if (m_GoToSay)
			PlayerController.GetInstance().SetToIdle();
		
		// Check for verb overrides first
		VerbOverrideSay[] verbList = gameObject.GetComponents<VerbOverrideSay>();
		
		if ( verbList.Length > 0 && RunVerbInteraction( verbList ) )
			return;

		if ( !CheckForLarry() )
			Debug.Log(gameObject.name + " missing Say line.");
	}
	
	void Zipper()
	{
		if (m_GoToZipper)
			PlayerController.GetInstance().SetToIdle();
		
		// Check for verb overrides first
		VerbOverrideZipper[] verbList = gameObject.GetComponents<VerbOverrideZipper>();
		
		if ( verbList.Length > 0 && RunVerbInteraction( verbList ) )
			return;

		if ( !CheckForLarry() )
			Debug.Log(gameObject.name + " missing Zipper line.");
	}
	
	void TasteSmell()
	{
		if (m_GoToTasteSmell)
			PlayerController.GetInstance().SetToIdle();
		
		// Check for verb overrides first
		VerbOverrideTasteSmell[] verbList = gameObject.GetComponents<VerbOverrideTasteSmell>();
		
		if ( verbList.Length > 0 && RunVerbInteraction( verbList ) )
			return;

		if ( !CheckForLarry() )
			Debug.Log( gameObject.name + " missing Taste/Smell line." );
	}
	
	void InventoryItem()
	{
		if (m_GoToInventoryItem)
			PlayerController.GetInstance().SetToIdle();
		
		// Check for verb overrides first
		VerbOverrideInventoryItem[] verbList = gameObject.GetComponents<VerbOverrideInventoryItem>();
		
		if ( verbList.Length > 0 && RunVerbInteraction( verbList ) )
			return;
		
		if ( !CheckForLarry() )
			Debug.Log( gameObject.name + " missing Inventory Item line." );
	}

	/// <summary>
	/// An object tagged Larry, other than the one named LarryScript, hands the verb to
	/// PlayerController.DoLarryScript and counts as handled. Any other object returns false, so the
	/// caller logs the missing line.
	/// </summary>
	bool CheckForLarry()
	{
		if (gameObject.tag == "Larry" && gameObject.name != "LarryScript")
		{
			PlayerController.GetInstance().DoLarryScript();
			return true;
		}
		
		
		return false;
	}
}
