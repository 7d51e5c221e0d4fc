/*
 * Polls in Update until PlayerController has a Larry object, then registers this GameObject once
 * as Larry's script override and does nothing afterwards.
 */
using UnityEngine;

public class LarryScriptOverride : MonoBehaviour
{
    private bool m_SetOverride = true;

    void Update()
    {
        // Set our override here, now that PlayerController is setup
        if(m_SetOverride == true && PlayerController.GetInstance() != null && PlayerController.GetInstance().GetLarryObject() != null)
        {
            PlayerController.GetInstance().GetLarryObject().GetComponent<LarryInteraction>().SetLarryScriptOverride(gameObject);
            m_SetOverride = false;
        }
    }
}
