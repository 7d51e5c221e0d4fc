/*
 * Drives a close-up dialogue with two menus, one per Larry state. The state setters pick a menu,
 * ShowOptions fills its buttons from string ids, and SelectOption passes that state's dialogue
 * object to GameManager. Update sets the bubbles or nipples visibility a single time.
 */
using UnityEngine;

public class EveCloseUpDialogue : CloseUpDialogue
{
	private enum eMenuState
	{
		LarryClothed = 0,
		LarryInTub
	}

	public GameObject m_LarryClothedDialogue;
	public GameObject m_LarryInTubDialogue;
	
	public GameObject m_Nipples;
	public GameObject m_Bubbles;
	
	private eMenuState m_MenuState;
	
	private bool m_SetBubbles = true;
	
	public override void Update ()
	{
		base.Update();
		// Runs once, but the flag is cleared only after GameVariables exists, so earlier frames
		// retry.
		if (m_SetBubbles && GameVariables.GetInstance() != null)
		{
			m_SetBubbles = false;
			// Below 10 valve uses the bubbles show, otherwise the nipples: 9 gives bubbles, 12
			// gives nipples.
			if (GameVariables.GetInstance().GetInt(eGameVariable.ValveUseCount) < 10)
			{
				m_Bubbles.SetActive(true);
				m_Nipples.SetActive(false);
			}
			else
			{
				m_Bubbles.SetActive(false);
				m_Nipples.SetActive(true);
			}
		}
	}
	
	public override void SelectOption (int optionIndex)
	{
		base.SelectOption (optionIndex);
		switch (m_MenuState)
		{
		case eMenuState.LarryClothed:
			GameManager.GetInstance().DoVerbOverrideBase(m_LarryClothedDialogue);
			break;
		case eMenuState.LarryInTub:
			GameManager.GetInstance().DoVerbOverrideBase(m_LarryInTubDialogue);
			break;
		}
	}
	
	private void ShowOptions()
	{
		m_DialogueMenu.Reset();
		switch (m_MenuState)
		{
		case eMenuState.LarryClothed:
			m_DialogueMenu.SetButton(0, "<stringid:32,10>");
			m_DialogueMenu.SetButton(1, "<stringid:32,16>");
			m_DialogueMenu.SetButton(2, "<stringid:32,22>");
			m_DialogueMenu.SetButton(3, "<stringid:32,31>");
			m_DialogueMenu.SetButton(4, "<stringid:32,34>");
			break;
		case eMenuState.LarryInTub:
			// Only exactly 10 swaps the first tub option, so a count of 12 shows nipples but the
			// usual first option.
			if (GameVariables.GetInstance().GetInt(eGameVariable.ValveUseCount) == 10)
			{
				m_DialogueMenu.SetButton(0, "<stringid:32,186>");
			}
			else
			{
				m_DialogueMenu.SetButton(0, "<stringid:32,39>");
			}
			m_DialogueMenu.SetButton(1, "<stringid:32,43>");
			m_DialogueMenu.SetButton(2, "<stringid:32,48>");
			m_DialogueMenu.SetButton(3, "<stringid:32,55>");
			m_DialogueMenu.SetButton(4, "<stringid:32,58>");
			break;
		}
		m_DialogueMenu.Show();
	}
	
	private void LarryClothed()
	{
		m_MenuState = eMenuState.LarryClothed;
		ShowOptions();
	}
	
	private void LarryInTub()
	{
		m_MenuState = eMenuState.LarryInTub;
		ShowOptions();
	}
}
