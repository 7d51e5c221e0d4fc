// Plain stand-in for EZ GUI's UIStateToggleBtn (AnBSoft), members this game calls: a button that steps through named states.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	// The names of its states, in order, as the scene gives them (e.g. "On", "Off").
	public string[] stateNames = new string[0];

	// The state it starts in.
	public int defaultState;

	private int m_StateIndex = -1;

	public string StateName
	{
		get
		{
			int index = StateNum;
			return index < stateNames.Length ? stateNames[index] : "";
		}
	}

	public int StateNum
	{
		get
		{
			if (m_StateIndex < 0)
			{
				m_StateIndex = defaultState;
			}

			return m_StateIndex;
		}
	}

	// Index of the state with that name, or -1.
	public int GetStateIndex(string stateName)
	{
		return System.Array.IndexOf(stateNames, stateName);
	}

	// Sets the state by index, counted round the states (so one before the first is the last).
	public void SetToggleState(int s)
	{
		int count = stateNames.Length;
		m_StateIndex = count > 0 ? ((s % count) + count) % count : 0;
	}

	// Sets the state by name; a name it does not have changes nothing.
	public void SetToggleState(string stateName)
	{
		int index = GetStateIndex(stateName);
		if (index >= 0)
		{
			SetToggleState(index);
		}
	}

	// Firing steps to the next state.
	protected override void OnFired()
	{
		SetToggleState(StateNum + 1);
	}
}
