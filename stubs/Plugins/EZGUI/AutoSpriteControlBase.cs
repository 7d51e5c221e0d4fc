// Plain stand-in for EZ GUI's AutoSpriteControlBase (AnBSoft): what its controls share (text, enabled, the method a click calls).
using System;
using System.Reflection;
using UnityEngine;

public class AutoSpriteControlBase : SpriteRoot, IUIObject
{
	// The text the control shows (kept here and given to spriteText).
	public string text = "";

	// The label that shows the control's text.
	public SpriteText spriteText;

	// The script, and its method by name, that the control calls when it fires.
	public MonoBehaviour scriptWithMethodToInvoke;

	public string methodToInvoke = "";

	// The pointer event that fires the control.
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;

	// Seconds to wait before the method is called; 0 calls it at once.
	public float delay;

	// Any data the code attaches to the control.
	public object data;

	[SerializeField]
	private bool m_ControlIsEnabled = true;

	private EZValueChangedDelegate m_ChangeDelegate;

	public virtual string Text
	{
		get { return spriteText != null ? spriteText.Text : text; }
		set
		{
			text = value;
			if (spriteText != null)
			{
				spriteText.Text = value;
			}
		}
	}

	public object Data
	{
		get { return data; }
		set { data = value; }
	}

	// A disabled control takes no input.
	public virtual bool controlIsEnabled
	{
		get { return m_ControlIsEnabled; }
		set { m_ControlIsEnabled = value; }
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		m_ChangeDelegate += del;
	}

	// Hiding the control hides its label too.
	public override void Hide(bool tf)
	{
		base.Hide(tf);
		if (spriteText != null)
		{
			spriteText.Hide(tf);
		}
	}

	// The pointer's event reaches the control, as EZ GUI's input passes it on. A disabled, hidden or inactive
	// control takes none, nor does any while the UIManager's input is locked. The event that fires the control
	// (whenToInvoke; a TAP is a press and a release, so it also fires PRESS and RELEASE) sets the control's state,
	// calls the value-changed delegates, then calls methodToInvoke on scriptWithMethodToInvoke.
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!TakesInput())
		{
			return;
		}

		SetInputState(ptr.evt);

		if (IsFiredBy(ptr.evt))
		{
			OnFired();

			if (m_ChangeDelegate != null)
			{
				m_ChangeDelegate(this);
			}

			InvokeMethod();

			// A panel set to close when one of its controls is clicked
			UIBistateInteractivePanel panel = GetComponentInParent<UIBistateInteractivePanel>();
			if (panel != null && panel.dismissOnChildClick && panel.IsShowing)
			{
				panel.Dismiss();
			}
		}
	}

	protected bool TakesInput()
	{
		if (!controlIsEnabled || IsHidden() || !gameObject.activeInHierarchy)
		{
			return false;
		}

		UIManager manager = UIManager.instance;
		return manager == null || !manager.IsInputLocked();
	}

	protected bool IsFiredBy(POINTER_INFO.INPUT_EVENT evt)
	{
		if (evt == whenToInvoke)
		{
			return true;
		}

		return evt == POINTER_INFO.INPUT_EVENT.TAP
			&& (whenToInvoke == POINTER_INFO.INPUT_EVENT.PRESS || whenToInvoke == POINTER_INFO.INPUT_EVENT.RELEASE);
	}

	// The state the pointer's event leaves the control in (buttons).
	protected virtual void SetInputState(POINTER_INFO.INPUT_EVENT evt)
	{
	}

	// What firing does to the control's own value (toggle, radio, text field).
	protected virtual void OnFired()
	{
	}

	// Calls methodToInvoke by name on scriptWithMethodToInvoke, private and inherited methods included.
	private void InvokeMethod()
	{
		if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke))
		{
			return;
		}

		if (delay > 0.0f)
		{
			scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
			return;
		}

		MethodInfo method = null;
		for (Type type = scriptWithMethodToInvoke.GetType(); type != null && method == null; type = type.BaseType)
		{
			method = type.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		}

		if (method == null)
		{
			Debug.LogWarning("Trying to Invoke method: " + scriptWithMethodToInvoke.GetType().Name + "." + methodToInvoke + " couldn't be called.");
			return;
		}

		method.Invoke(scriptWithMethodToInvoke, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}
