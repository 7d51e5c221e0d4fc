// The start: loads the first scene as Unity's engine does, runs frames, and plays the mouse's part for the player,
// one line of standard input at a time: the name of a button on the screen clicks it, "click" (or "click x y")
// clicks the screen where no button is (to go on from a text), "type <text>" types into the text field that has the
// focus (the keyboard's part), "quit" ends. After each line the game runs until it settles, then the scene's name,
// the texts on the screen and its buttons are printed (the log goes out as it comes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
	// The game settles when nothing on the screen has changed for this long (the age quiz shows a stamp for 2 s)
	const float QuietSeconds = 2.5f;

	// It never runs longer than this for one line (the splash and the menu's transition take about 11 s)
	const float MaxSeconds = 20.0f;

	// The scene the log last told of
	static string s_LoggedScene;

	public static int Main(string[] args)
	{
		Scenes.RegisterAll();
		Application.LoadLevel("Startup");
		Settle();
		Console.Write(Describe());

		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == string.Empty)
			{
				continue;
			}

			Console.WriteLine("> " + line);
			if (line == "quit")
			{
				break;
			}

			if (line == "click" || line.StartsWith("click "))
			{
				Vector3 position = new Vector3(Screen.width / 2, Screen.height / 2, 0.0f);
				string[] parts = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				float x;
				float y;
				if (parts.Length == 3 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) &&
					float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				{
					position = new Vector3(x, y, 0.0f);
				}
				MouseClick(position);
			}
			else if (line.StartsWith("type "))
			{
				if (!Type(line.Substring(5)))
				{
					Console.WriteLine("No text field has the focus.");
					continue;
				}
			}
			else if (!Click(line))
			{
				Console.WriteLine("There is no button \"" + line + "\" on the screen.");
				continue;
			}

			Settle();
			Console.Write(Describe());
		}

		return 0;
	}

	// Clicks the shown EZ GUI control of that name (see ButtonName), as EZ GUI's input passes
	// the pointer on: a TAP, or a MOVE for a control fired by the pointer moving onto it. False if none is shown.
	public static bool Click(string name)
	{
		AutoSpriteControlBase control = FindShownControl(name);
		if (control == null)
		{
			return false;
		}

		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = (control.whenToInvoke == POINTER_INFO.INPUT_EVENT.MOVE) ? POINTER_INFO.INPUT_EVENT.MOVE : POINTER_INFO.INPUT_EVENT.TAP;
		control.OnInput(ref ptr);
		return true;
	}

	// Types into the text field that has the focus (a click on a field gives it the focus). False if none has it.
	public static bool Type(string text)
	{
		UITextField field = (UIManager.instance != null) ? UIManager.instance.FocusObject as UITextField : null;
		if (field == null)
		{
			return false;
		}

		field.Type(text);
		return true;
	}

	public static AutoSpriteControlBase FindShownControl(string name)
	{
		foreach (AutoSpriteControlBase control in ShownControls())
		{
			if (ButtonName(control) == name)
			{
				return control;
			}
		}

		return null;
	}

	// A control's name is its object's name (the method it calls); in a list, a saved game is its name and an
	// inventory item its item's name
	public static string ButtonName(AutoSpriteControlBase control)
	{
		InventoryManager.InventoryItem inventoryItem = control.Data as InventoryManager.InventoryItem;
		if (inventoryItem != null)
		{
			return inventoryItem.itemID.ToString();
		}

		UIListItemContainer listItem = ListItemOf(control);
		if (listItem != null)
		{
			return (control is UIRadioBtn) ? listItem.Text : null;
		}

		return control.name;
	}

	// A press and release of the left mouse button at a screen position
	public static void MouseClick(Vector3 position)
	{
		EngineHost.SetMouse(position, true);
		EngineHost.Frame();
		EngineHost.SetMouse(position, false);
		EngineHost.Frame();
	}

	// Runs frames until no scene transition is in progress, no panel is transitioning and the screen has stayed
	// the same for a while; the Startup scene's splash always goes on to the main menu by itself
	public static void Settle()
	{
		NoteScene();
		int quietFrames = (int)(QuietSeconds * 30.0f);
		int maxFrames = (int)(MaxSeconds * 30.0f);
		string last = null;
		int quiet = 0;

		for (int i = 0; i < maxFrames && !EngineHost.QuitRequested; i++)
		{
			EngineHost.Frame();
			NoteScene();

			string now = Describe();
			if (IsBusy() || now != last)
			{
				quiet = 0;
			}
			else
			{
				quiet++;
			}
			last = now;

			if (quiet >= quietFrames)
			{
				return;
			}
		}
	}

	// The log tells when another scene has been loaded
	static void NoteScene()
	{
		if (Application.loadedLevelName != s_LoggedScene)
		{
			s_LoggedScene = Application.loadedLevelName;
			Console.WriteLine("Loaded scene " + s_LoggedScene);
		}
	}

	static bool IsBusy()
	{
		if (Application.loadedLevelName == "Startup")
		{
			return true;
		}

		GameManager gameManager = GameManager.GetInstance();
		if (gameManager != null && gameManager.GetSceneState() != eSceneState.Normal)
		{
			return true;
		}

		// The credits' logo rises before the names roll
		CreditsPanel credits = (CreditsPanel)UnityEngine.Object.FindObjectOfType(typeof(CreditsPanel));
		if (credits != null && credits.m_Logo != null)
		{
			return true;
		}

		foreach (UIPanelBase panel in UnityEngine.Object.FindObjectsOfType(typeof(UIPanelBase)))
		{
			if (panel.IsTransitioning)
			{
				return true;
			}
		}

		return false;
	}

	// The screen: the scene's name, the texts shown, Larry and the verb in a game scene, and the buttons
	public static string Describe()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendLine("-- " + Application.loadedLevelName + " --");

		foreach (SpriteText text in UnityEngine.Object.FindObjectsOfType(typeof(SpriteText)))
		{
			if (text.Text != string.Empty && !text.IsHidden() && IsShown(text) && !IsLabel(text))
			{
				screen.AppendLine("  " + Localized(text.Text).Replace("\n", "\n  "));
			}
		}

		PlayerController playerController = PlayerController.GetInstance();
		if (playerController != null && playerController.GetLarryObject() != null)
		{
			screen.AppendLine("  Larry is at " + playerController.GetLarryObject().transform.position + ", verb " + playerController.GetVerbState());
		}

		List<string> buttons = new List<string>();
		foreach (AutoSpriteControlBase control in ShownControls())
		{
			string button = ButtonName(control);
			if (button == null)
			{
				continue;
			}

			string label = (button == control.name) ? Localized(control.Text) : string.Empty;
			UIStateToggleBtn toggle = control as UIStateToggleBtn;
			if (toggle != null && toggle.stateNames.Length > 0)
			{
				label = (label == string.Empty ? "" : label + ": ") + toggle.StateName;
			}
			if (label != string.Empty)
			{
				button += " (" + label + ")";
			}
			if (!control.controlIsEnabled)
			{
				button += " [disabled]";
			}
			buttons.Add(button);
		}

		screen.AppendLine(buttons.Count > 0 ? "  Buttons: " + string.Join(", ", buttons) : "  Buttons: none (\"click\" clicks the screen)");
		return screen.ToString();
	}

	static List<AutoSpriteControlBase> ShownControls()
	{
		List<AutoSpriteControlBase> shown = new List<AutoSpriteControlBase>();
		foreach (AutoSpriteControlBase control in UnityEngine.Object.FindObjectsOfType(typeof(AutoSpriteControlBase)))
		{
			if (!control.IsHidden() && IsShown(control))
			{
				shown.Add(control);
			}
		}
		return shown;
	}

	// Active, and not inside a dismissed panel
	static bool IsShown(Component component)
	{
		if (!component.gameObject.activeInHierarchy)
		{
			return false;
		}

		for (Transform t = component.transform; t != null; t = t.parent)
		{
			UIPanelBase panel = t.GetComponent<UIPanelBase>();
			if (panel != null && !panel.IsShowing)
			{
				return false;
			}
		}

		return true;
	}

	// A control's own label is listed with the control, a list item's with its button
	static bool IsLabel(SpriteText text)
	{
		Transform parent = text.transform.parent;
		if (parent == null)
		{
			return false;
		}

		AutoSpriteControlBase control = parent.GetComponent<AutoSpriteControlBase>();
		if (control != null && control.spriteText == text)
		{
			return true;
		}

		UIListItemContainer listItem = parent.GetComponent<UIListItemContainer>();
		return listItem != null && listItem.spriteText == text;
	}

	static UIListItemContainer ListItemOf(Component component)
	{
		Transform parent = component.transform.parent;
		return (parent != null) ? parent.GetComponent<UIListItemContainer>() : null;
	}

	// What the text shows: its "<stringid:T,N>" strings in the current language
	static string Localized(string text)
	{
		return text.Contains("<stringid:") ? LocalizationManager.LocalizeString(text) : text;
	}
}
