/*
 * Runs Fawn's close-up dialogue in four states, each with its own button set and dialogue object.
 * The state setters choose a state and show its menu, and SelectOption passes that state's
 * dialogue object to GameManager after the base handling. CheckGifts sets the dance trigger and
 * loads the disco interior once all three gifts are marked given.
 */
using UnityEngine;

public class FawnCloseUpDialogue : CloseUpDialogue
{
	private enum eMenuState
	{
		FirstMeeting = 0,
		WantsPresents,
		WaitingForPresents,
		AfterDancing
	}
	
	public GameObject m_FirstMeetingDialogue;
	
	public GameObject m_WantsPresentsDialogue;
	
	public GameObject m_WaitingForPresentsDialogue;
	
	public GameObject m_AfterDancingDialogue;

	private eMenuState m_MenuState;

	public override void SelectOption (int optionIndex)
	{
		// The base class handles the pick first; the dialogue object is chosen only by the current
		// state, not by optionIndex.
		base.SelectOption (optionIndex);
		switch (m_MenuState)
		{
		case eMenuState.FirstMeeting:
			GameManager.GetInstance().DoVerbOverrideBase(m_FirstMeetingDialogue);
			break;
		case eMenuState.WantsPresents:
			GameManager.GetInstance().DoVerbOverrideBase(m_WantsPresentsDialogue);
			break;
		case eMenuState.WaitingForPresents:
			GameManager.GetInstance().DoVerbOverrideBase(m_WaitingForPresentsDialogue);
			break;
		case eMenuState.AfterDancing:
			GameManager.GetInstance().DoVerbOverrideBase(m_AfterDancingDialogue);
			break;
		}
	}
	
	private void ShowOptions()
	{
		m_DialogueMenu.Reset();
		switch (m_MenuState)
		{
		case eMenuState.FirstMeeting:
			m_DialogueMenu.SetButton(0, "<stringid:42,6>");
			m_DialogueMenu.SetButton(1, "<stringid:42,10>");
			m_DialogueMenu.SetButton(2, "<stringid:42,14>");
			m_DialogueMenu.SetButton(3, "<stringid:42,21>");
			m_DialogueMenu.SetButton(4, "<stringid:42,25>");
			m_DialogueMenu.SetButton(5, "<stringid:42,31>");
			break;
		case eMenuState.WantsPresents:
			m_DialogueMenu.SetButton(0, "<stringid:42,35>");
			m_DialogueMenu.SetButton(1, "<stringid:42,42>");
			m_DialogueMenu.SetButton(2, "<stringid:42,60>");
			break;
		case eMenuState.WaitingForPresents:
			m_DialogueMenu.SetButton(0, "<stringid:42,65>");
			m_DialogueMenu.SetButton(1, "<stringid:42,73>");
			m_DialogueMenu.SetButton(2, "<stringid:42,80>");
			m_DialogueMenu.SetButton(3, "<stringid:42,86>");
			m_DialogueMenu.SetButton(4, "<stringid:42,94>");
			break;
		case eMenuState.AfterDancing:
			m_DialogueMenu.SetButton(0, "<stringid:42,100>");
			m_DialogueMenu.SetButton(1, "<stringid:42,107>");
			break;
		}
		m_DialogueMenu.Show();
	}
	
	private void FirstMeeting()
	{
		m_MenuState = eMenuState.FirstMeeting;
		ShowOptions();
	}
	
	private void WantsPresents()
	{
		m_MenuState = eMenuState.WantsPresents;
		ShowOptions();
	}
	
	private void WaitingForPresents()
	{
		m_MenuState = eMenuState.WaitingForPresents;
		// No menu is shown here: -1 goes straight to SelectOption, so the waiting dialogue runs
		// without the player picking a button.
		SelectOption(-1);
	}
	
	private void AfterDancing()
	{
		m_MenuState = eMenuState.AfterDancing;
		ShowOptions();
	}
	
	// Check if Fawn has all 3 gifts
	private void CheckGifts()
	{
		// All three flags must be true, and with any gift missing nothing changes; the dance
		// trigger is written before the scene load begins.
		if (GameVariables.GetInstance().GetBool(eGameVariable.GaveCandyToFawn) &&
			GameVariables.GetInstance().GetBool(eGameVariable.GaveRoseToFawn) &&
			GameVariables.GetInstance().GetBool(eGameVariable.GaveRingToFawn))
		{
			GameVariables.GetInstance().UpdateBool(eGameVariable.TriggerDiscoDance, true);
			GameManager.GetInstance().LoadScene("Room610DiscoInterior");
		}
	}
}
