/*
 * Waits until the payphone-ringing flag is set and the scene is in its normal state, then clears
 * the flag and plays a dialogue sequence. The sequence mixes fixed localized lines with lines
 * filled in from stored MadLibs answers. Update polls the shared GameVariables singleton every
 * frame. It disables the component once the dialogue starts, or as soon as it finds the phone not
 * ringing, so the check happens at most once per activation.
 */
using UnityEngine;

public class PayphoneMadLibs : MonoBehaviour {
	public GameObject m_NPC1SpeakerObject;

	void Update () {
		// Returning here leaves the component enabled, so the check repeats each frame until
		// GameVariables exists.
		if( GameVariables.GetInstance() == null )
			return;

		if( GameVariables.GetInstance().GetBool( eGameVariable.PayphoneRinging ) )
		{
			if( GameManager.GetInstance().GetSceneState() == eSceneState.Normal )
			{
				// The shared flag is cleared before the dialogue is queued, so other scripts that
				// read it no longer see the phone as ringing.
				GameVariables.GetInstance().UpdateBool( eGameVariable.PayphoneRinging, false );
				MakeVerbOverride();
				this.enabled = false;
			}
		}
		else
		{
			this.enabled = false;
		}
	}

	/// <summary>
	/// Adds a new VerbOverrideBase at runtime and queues seven lines in order before starting them.
	/// Each templated line is localized first, then its %-prefixed placeholders are replaced with
	/// the matching MadLibs answer.
	/// </summary>
	private void MakeVerbOverride()
	{
		VerbOverrideBase verbOverrideBase = gameObject.AddComponent<VerbOverrideBase>();
		
		verbOverrideBase.AddShowText( "<stringid:36,64>", eTextSpeaker.Larry, null );
		
		string text = LocalizationManager.LocalizeString( "<stringid:36,65>" );
		// Replace only swaps exact placeholder matches, so a template that lacks a placeholder is
		// left unchanged.
		text = text.Replace( "%LoverName", MadLibs.GetInstance().GetString( eMadLibs.LoverName ) );
		text = text.Replace( "%LoverLocation", MadLibs.GetInstance().GetString( eMadLibs.LoverLocation ) );
		text = text.Replace( "%LarryClothing", MadLibs.GetInstance().GetString( eMadLibs.LarryClothing ) );
		verbOverrideBase.AddShowText( text, eTextSpeaker.OtherNPC, m_NPC1SpeakerObject );
		
		text = LocalizationManager.LocalizeString( "<stringid:36,66>" );
		text = text.Replace( "%LoverClothing", MadLibs.GetInstance().GetString( eMadLibs.LoverClothing ) );
		text = text.Replace( "%LarryVideo", MadLibs.GetInstance().GetString( eMadLibs.LarryVideo ) );
		verbOverrideBase.AddShowText( text, eTextSpeaker.OtherNPC, m_NPC1SpeakerObject );
		
		text = LocalizationManager.LocalizeString( "<stringid:36,67>" );
		text = text.Replace( "%LarryBody", MadLibs.GetInstance().GetString( eMadLibs.LarryBody ) );
		text = text.Replace( "%LoverObject", MadLibs.GetInstance().GetString( eMadLibs.LoverObject ) );
		text = text.Replace( "%LoverBody", MadLibs.GetInstance().GetString( eMadLibs.LoverBody ) );
		verbOverrideBase.AddShowText( text, eTextSpeaker.OtherNPC, m_NPC1SpeakerObject );
		
		text = LocalizationManager.LocalizeString( "<stringid:36,68>" );
		text = text.Replace( "%LoverTogether", MadLibs.GetInstance().GetString( eMadLibs.LoverTogether ) );
		verbOverrideBase.AddShowText( text, eTextSpeaker.OtherNPC, m_NPC1SpeakerObject );

		verbOverrideBase.AddShowText( "<stringid:36,69>", eTextSpeaker.OtherNPC, m_NPC1SpeakerObject );
		
		verbOverrideBase.AddShowText( "<stringid:36,70>", eTextSpeaker.Narrator, null );
		
		verbOverrideBase.StartVerbActions();
	}

}
