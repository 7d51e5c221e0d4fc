// Plain stand-in for EZ GUI's UITextField (AnBSoft), members this game calls: a text box the player types into.
public class UITextField : AutoSpriteControlBase
{
	// Called when the field gets the focus.
	public delegate void FocusDelegate(UITextField field);

	// Called with the text typed; returns the text the field keeps.
	public delegate string ValidationDelegate(UITextField field, string text, ref int insertionPoint);

	private FocusDelegate m_FocusDelegate;

	private ValidationDelegate m_ValidationDelegate;

	public void SetFocusDelegate(FocusDelegate del)
	{
		m_FocusDelegate = del;
	}

	public void SetValidationDelegate(ValidationDelegate del)
	{
		m_ValidationDelegate = del;
	}

	// The field gets the focus (UIManager.FocusObject).
	public void GotFocus()
	{
		if (m_FocusDelegate != null)
		{
			m_FocusDelegate(this);
		}
	}

	// Typing: the text goes through the validation delegate, then the field shows what it returns.
	public void Type(string typed)
	{
		string newText = Text + typed;
		int insertionPoint = newText.Length;
		if (m_ValidationDelegate != null)
		{
			newText = m_ValidationDelegate(this, newText, ref insertionPoint);
		}

		Text = newText;
	}

	// Clicking the field gives it the focus.
	protected override void OnFired()
	{
		UIManager manager = UIManager.instance;
		if (manager != null)
		{
			manager.FocusObject = this;
		}
		else
		{
			GotFocus();
		}
	}
}
