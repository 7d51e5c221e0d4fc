/*
 * Runs a close-up dialogue with a main menu and a knows-name menu, where options unlock as the
 * player picks the right ones. Main-menu progress is kept in the FaithMainAttemptNum game
 * variable, while the knows-name unlock count and the second-attempt pick live only on this
 * component. SelectOption updates progress before handing the state's dialogue object to
 * GameManager, and ShowOptions reads it to decide which buttons appear.
 */
using UnityEngine;

public class FaithCloseUpDialogue : CloseUpDialogue
{
	private enum eMenuState
	{
		Main = 0,
		KnowsName
	}

	public GameObject m_MainDialogue;
	
	public GameObject m_KnowsNameDialogue;
	
	private eMenuState m_MenuState;
	
	// Keep track of which explanation option was chosen first in second attempt
	private int m_SecondAttemptSelected = 0;
	// Unlock explanation/sabotage options for knows name dialogue
	private int m_KnowsNameUnlockNum = 2;
	
	public override void SelectOption (int optionIndex)
	{
		base.SelectOption (optionIndex);
		switch (m_MenuState)
		{
		case eMenuState.Main:
			// Update attempt number based on option selected
			switch (GameVariables.GetInstance().GetInt(eGameVariable.FaithMainAttemptNum))
			{
			case 1:
				if (optionIndex == 0)
				{
					// Get rejected
					GameVariables.GetInstance().UpdateInt(eGameVariable.FaithMainAttemptNum, 2);
				}
				break;
			case 2:
				if (optionIndex == 1 || optionIndex == 2)
				{
					// Get rejected if select same answer
					if (m_SecondAttemptSelected == 0)
					{
						// The first of option 1 or 2 is remembered and attempt 3 needs the other
						// one next: 2 then 1 advances, 2 then 2 does not.
						m_SecondAttemptSelected = optionIndex;
					}
					else if (m_SecondAttemptSelected != optionIndex)
					{
						GameVariables.GetInstance().UpdateInt(eGameVariable.FaithMainAttemptNum, 3);
					}
				}
				break;
			case 3:
				if (optionIndex == 3)
				{
					// Answer satisfactory
					GameVariables.GetInstance().UpdateInt(eGameVariable.FaithMainAttemptNum, 4);
				}
				break;
			}
			GameManager.GetInstance().DoVerbOverrideBase(m_MainDialogue);
			break;
		case eMenuState.KnowsName:
			// Picking the newest unlocked option unlocks the next, so picking 2 shows button 3,
			// then picking 3 shows button 4.
			if (m_KnowsNameUnlockNum == optionIndex)
			{
				// Unlock locked option
				m_KnowsNameUnlockNum++;
			}
			GameManager.GetInstance().DoVerbOverrideBase(m_KnowsNameDialogue);
			break;
		}
	}
	
	private void ShowOptions()
	{
		m_DialogueMenu.Reset();
		switch (m_MenuState)
		{
		case eMenuState.Main:
			m_DialogueMenu.SetButton(0, "<stringid:27,10>");
			int attempt = GameVariables.GetInstance().GetInt(eGameVariable.FaithMainAttemptNum);
			// Buttons accumulate: attempt 1 shows only buttons 0 and 5, while attempt 4 or more
			// shows all six.
			if (attempt > 1)
			{
				m_DialogueMenu.SetButton(1, "<stringid:27,16>");
				m_DialogueMenu.SetButton(2, "<stringid:27,24>");
			}
			if (attempt > 2)
			{
				m_DialogueMenu.SetButton(3, "<stringid:27,35>");
			}
			if (attempt > 3)
			{
				m_DialogueMenu.SetButton(4, "<stringid:27,49>");
			}
			m_DialogueMenu.SetButton(5, "<stringid:27,53>");
			break;
		case eMenuState.KnowsName:
			m_DialogueMenu.SetButton(0, "<stringid:27,56>");
			m_DialogueMenu.SetButton(1, "<stringid:27,60>");
			m_DialogueMenu.SetButton(2, "<stringid:27,63>");
			if (m_KnowsNameUnlockNum > 2)
			{
				m_DialogueMenu.SetButton(3, "<stringid:27,67>");
			}
			if (m_KnowsNameUnlockNum > 3)
			{
				m_DialogueMenu.SetButton(4, "<stringid:27,71>");
			}
			break;
		}
		m_DialogueMenu.Show();
	}
	
	private void MainDialogue()
	{
		m_MenuState = eMenuState.Main;
		ShowOptions();
	}
	
	private void KnowsName()
	{
		m_MenuState = eMenuState.KnowsName;
		if (GameVariables.GetInstance().GetBool(eGameVariable.KnowFaithName))
		{
			// Knowing the name shows buttons 3 and 4 at once; otherwise the current unlock count
			// is kept.
			m_KnowsNameUnlockNum = 4;
		}
		ShowOptions();
	}
}
