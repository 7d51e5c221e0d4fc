/*
 * Builds a scripted conversation on demand and hands it to the game manager to run.
 * ShowOlgaDialogue first calls MakeOlgaDialogue, which attaches a VerbOverrideBase to the dialogue
 * object and adds its text lines one after another, each tagged with a narrator, this-NPC or Larry
 * speaker. It then passes that same object to DoVerbOverrideBase.
 */
using UnityEngine;

public class NPCAdam : MonoBehaviour
{

	public GameObject m_OlgaDialogue;

	void ShowOlgaDialogue() {
		MakeOlgaDialogue();
		GameManager.GetInstance().DoVerbOverrideBase(m_OlgaDialogue);
	}

	void MakeOlgaDialogue() {
		// AddComponent always attaches a new component, so each call to ShowOlgaDialogue puts
		// another VerbOverrideBase on the same object.
		VerbOverrideBase aDialogue = m_OlgaDialogue.AddComponent<VerbOverrideBase>();

		aDialogue.AddShowText("<stringid:41,337>", eTextSpeaker.Narrator, null);
		aDialogue.AddShowText("<stringid:41,338>", eTextSpeaker.ThisNPC, null);
		aDialogue.AddShowText("<stringid:41,339>", eTextSpeaker.ThisNPC, null);
		aDialogue.AddShowText("<stringid:41,340>", eTextSpeaker.ThisNPC, null);
		aDialogue.AddShowText("<stringid:41,341>", eTextSpeaker.ThisNPC, null);

		// The narrator line is included only while the AdamSayCount game variable is still zero.
		if (GameVariables.GetInstance().GetInt(eGameVariable.AdamSayCount) == 0)
			aDialogue.AddShowText("<stringid:41,342>", eTextSpeaker.Narrator, null);

		aDialogue.AddShowText("<stringid:41,343>", eTextSpeaker.ThisNPC, null);
		aDialogue.AddShowText("<stringid:41,344>", eTextSpeaker.Larry, null);
		aDialogue.AddShowText("<stringid:41,345>", eTextSpeaker.ThisNPC, null);
		
		aDialogue.AddShowText("<stringid:41,346>", eTextSpeaker.ThisNPC, null);
		
		aDialogue.AddShowText("<stringid:41,347>", eTextSpeaker.ThisNPC, null);
		aDialogue.AddShowText("<stringid:41,348>", eTextSpeaker.ThisNPC, null);
		aDialogue.AddShowText("<stringid:41,349>", eTextSpeaker.ThisNPC, null);
		aDialogue.AddShowText("<stringid:41,350>", eTextSpeaker.ThisNPC, null);
		aDialogue.AddShowText("<stringid:41,351>", eTextSpeaker.Larry, null);
		aDialogue.AddShowText("<stringid:41,352>", eTextSpeaker.Narrator, null);
		aDialogue.AddShowText("<stringid:41,353>", eTextSpeaker.Larry, null);
    }
}
