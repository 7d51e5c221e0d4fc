/*
 * Decides which GameObject answers for Larry's InteractiveObjects, with an override taking
 * precedence over m_LarryScript. It also holds the optional phonemes override that LarryBasicAnims
 * forwards lip-sync calls to while Larry is hidden.
 */
using UnityEngine;

public class LarryInteraction : MonoBehaviour
{
    // Our normal Larry object
    public GameObject m_LarryScript;    

    // If there is override it replaces our normal Larry object   
    private GameObject m_LarryScriptOverride;

    private LarryPhonemesOverride m_LarryPhonemesOverride;

    public void SetLarryScriptOverride(GameObject gobj)
    {
        m_LarryScriptOverride = gobj;
    }

	public InteractiveObjects GetLarryInteractiveObjects()
    {
        // The override wins as soon as it is set. Passing null to SetLarryScriptOverride is the
        // only way back to m_LarryScript.
        if(m_LarryScriptOverride == null)
        {
            return m_LarryScript.GetComponent<InteractiveObjects>();
        }

        return m_LarryScriptOverride.GetComponent<InteractiveObjects>();
    }

    public void SetLarryPhonemesOverride(LarryPhonemesOverride lpo)
    {
        m_LarryPhonemesOverride = lpo;
    }

    public LarryPhonemesOverride GetLarryPhonemesOverride()
    {
        return m_LarryPhonemesOverride;
    }
}
