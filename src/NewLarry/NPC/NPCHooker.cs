/*
 * Hides the smoke and covers props at Start. On the first Update where GameVariables exists, it
 * switches the NPC to its after-sex idle if HadSexWithHooker is set. SetAfterSexIdleAnimation is
 * public, so the same setup can also be applied directly.
 */
using UnityEngine;

public class NPCHooker : MonoBehaviour
{
    public NPCAnimation m_NPCAnimation;
    public GameObject m_Smoke;
    public GameObject m_Covers;

    /// <summary>
    /// Update retries every frame until GameVariables exists, then clears this so the check runs
    /// only once.
    /// </summary>
    private bool m_SetIdle = true;

    void Start()
    {
        m_Smoke.SetActive( false );
        m_Covers.SetActive( false );
    }

    void Update()
    {
        if( m_SetIdle == true &&
            GameVariables.GetInstance() != null )
        {
            m_SetIdle = false;

            if( GameVariables.GetInstance().GetBool( eGameVariable.HadSexWithHooker ) == true )
            {
                SetAfterSexIdleAnimation();
            }
        }
    }

    public void SetAfterSexIdleAnimation()
    {
        // Indices 0, 1 and 3 become Special with weight 0, and index 4 becomes Phonemes. That
        // leaves index 2 as the only one of these set to Idle, at weight 1.
        m_NPCAnimation.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Special, 0.0f );
        m_NPCAnimation.SetAnimationParameters( 1, NPCAnimation.eAnimationType.Special, 0.0f );
        m_NPCAnimation.SetAnimationParameters( 3, NPCAnimation.eAnimationType.Special, 0.0f );

        m_NPCAnimation.SetAnimationParameters( 2, NPCAnimation.eAnimationType.Idle, 1.0f );
        m_NPCAnimation.SetAnimationParameters( 4, NPCAnimation.eAnimationType.Phonemes, 0.0f );

        m_Smoke.SetActive( true );
        m_Covers.SetActive( true );
        m_NPCAnimation.StopCurrentAnimation();
        m_NPCAnimation.PlayIdle();
    }
}
