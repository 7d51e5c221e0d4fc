/*
 * Lets a scene animation speak for a hidden Larry. It registers itself with Larry's
 * LarryInteraction on the first frame PlayerController has a Larry object. LarryBasicAnims then
 * forwards play and stop calls here and on to one or two NPCAnimation components.
 */
using UnityEngine;

public class LarryPhonemesOverride : MonoBehaviour
{
    public NPCAnimation m_NPCAnimation;
    public NPCAnimation m_NPCAnimation2;

    /// <summary>
    /// -1 means no fixed phoneme animation: play the default one, falling back to the second
    /// animation.
    /// </summary>
    public int m_AnimIndex = -1;

    bool m_SetOverride = true;

    void Update()
    {
        // Set our override here, now that PlayerController is setup
        if(m_SetOverride == true && PlayerController.GetInstance() != null && PlayerController.GetInstance().GetLarryObject() != null)
        {
            PlayerController.GetInstance().GetLarryObject().GetComponent<LarryInteraction>().SetLarryPhonemesOverride(this);
            m_SetOverride = false;
        }
    }

    public void PlayPhonemes()
    {
        if(m_AnimIndex == -1)
        {
            // The second animation is tried only when the first reports it could not play
            // phonemes.
            if(m_NPCAnimation.PlayPhonemes() == false && m_NPCAnimation2 != null)
            {
                m_NPCAnimation2.PlayPhonemes();
            }
        }
        else
        {
            m_NPCAnimation.PlayPhonemesAtIndex(m_AnimIndex);
        }
    }

    public void StopPhonemes()
    {
        // Both animations are stopped whichever one was playing.
        m_NPCAnimation.StopPhonemes();
        
        if(m_NPCAnimation2 != null)
        {
            m_NPCAnimation2.StopPhonemes();
        }
    }
}
