/*
 * Picks an NPC's idle pose once, on the first Update where GameVariables exists. PimpHypnotized
 * takes priority over TVOn, and with neither set the existing animation setup is left alone. The
 * hypnotized setup also disables the stair blocker and moves the NPC to a fixed local position.
 */
using UnityEngine;

public class NPCPimp : MonoBehaviour
{
    public NPCAnimation m_NPCAnimation;
    public GameObject m_BlockStairs;

    private bool m_SetIdle = true;

    void Update()
    {
        if( m_SetIdle == true &&
            GameVariables.GetInstance() != null )
        {
            m_SetIdle = false;
            SetIdleAnimation();
        }
    }

    void SetIdleAnimation()
    {
        if( GameVariables.GetInstance().GetBool( eGameVariable.PimpHypnotized ) == true )
        {
            SetWatchingTVPornIdle();
        }
        else if( GameVariables.GetInstance().GetBool( eGameVariable.TVOn ) == true )
        {
            SetWatchingTVNormalIdle();
        }
    }

    void SetWatchingTVNormalIdle()
    {
        // Index 1 is set to Special and index 6 to Idle at 0.5 before PlayIdleNext.
        m_NPCAnimation.SetAnimationParameters( 1, NPCAnimation.eAnimationType.Special, 0.0f );
        m_NPCAnimation.SetAnimationParameters( 6, NPCAnimation.eAnimationType.Idle, 0.5f );

        m_NPCAnimation.PlayIdleNext();
    }

    void SetWatchingTVPornIdle()
    {
        // Index 6, which the normal TV pose uses, is switched off along with 0, 1 and 8. That
        // leaves index 7 as the idle set here, at weight 1.
        m_NPCAnimation.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Special, 0.0f );
        m_NPCAnimation.SetAnimationParameters( 1, NPCAnimation.eAnimationType.Special, 0.0f );
        m_NPCAnimation.SetAnimationParameters( 6, NPCAnimation.eAnimationType.Special, 0.0f );
        m_NPCAnimation.SetAnimationParameters( 8, NPCAnimation.eAnimationType.Special, 0.0f );

        m_NPCAnimation.SetAnimationParameters( 7, NPCAnimation.eAnimationType.Idle, 1.0f );

        m_BlockStairs.SetActive( false );
        m_NPCAnimation.StopCurrentAnimation();
        m_NPCAnimation.PlayIdleNext();

        //HELPER - pimp in chair for render order issues
        gameObject.transform.localPosition = new Vector3( 10.0f, -8.0f, -15.0f );
    }
}
