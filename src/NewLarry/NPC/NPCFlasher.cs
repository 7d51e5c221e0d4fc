/*
 * Drives an NPC that, while the scene is in its Normal state, plays animation 0 once Larry is
 * close along x and has a greater z, enables a collider during that animation, and sets
 * BeenFlashed when it ends. Update runs a three-state machine over m_FlasherState, which starts at
 * CheckToFlash as the enum's first value. The reset plays animation 1 and returns to CheckToFlash
 * once Larry moves away or to a lower z. CheckToCallOver is separate: it logs the distance and
 * starts the call-over dialogue only when Larry is farther than m_CallOverDistance.
 */
using UnityEngine;

public class NPCFlasher : MonoBehaviour
{
    /// <summary>
    /// Read only by CheckToCallOver; the flash trigger and its reset use m_FlashDistance.
    /// </summary>
    private const float m_CallOverDistance = 10.0f;
    /// <summary>
    /// The trigger compares only the x gap against this, while the reset needs the full 3D distance
    /// above this plus 1. At a distance of 5.5 with Larry still at a greater z, JustFlashed
    /// therefore holds.
    /// </summary>
    private const float m_FlashDistance = 5.0f;

    public NPCAnimation m_NPCAnimation;
    public GameObject m_CallOverDialogue;
    public BoxCollider m_FlashingCollider;

    private eFlasherState m_FlasherState;

    void Start()
    {
        // The collider starts off. Only the switch to Flashing turns it on, and only the reset
        // turns it off.
        m_FlashingCollider.enabled = false;
    }

    void Update()
    {
        // No state changes happen until game variables exist and the scene is Normal, so the
        // sequence pauses in any other scene state.
        if( GameVariables.GetInstance() == null ||
            GameManager.GetInstance().GetSceneState() != eSceneState.Normal )
        {
            return;
        }

        switch( m_FlasherState )
        {	
        case eFlasherState.CheckToFlash:
            // Waits until neither animation 0 nor animation 1 is playing, so a new flash can't
            // start over the closing animation.
            if( m_NPCAnimation.IsAnimatingAtIndex( 0 ) == false &&
                m_NPCAnimation.IsAnimatingAtIndex( 1 ) == false )
            {
                Vector3 larryPos = PlayerController.GetInstance().GetLarryObject().transform.position;
                Vector3 npcPos = gameObject.transform.position;
                float xDiff = Mathf.Abs( larryPos.x - npcPos.x );
                if( xDiff < m_FlashDistance && larryPos.z > npcPos.z )
                {
                    m_FlasherState = eFlasherState.Flashing;
                    m_NPCAnimation.PlayAnimationAtIndex( 0, false );
                    m_FlashingCollider.enabled = true;
                }
            }
            break;
            
        case eFlasherState.Flashing:
            if( m_NPCAnimation.IsAnimatingAtIndex( 0 ) == false )
            {
                m_FlasherState = eFlasherState.JustFlashed;
                GameVariables.GetInstance().UpdateBool( eGameVariable.BeenFlashed, true );
            }
            break;

        case eFlasherState.JustFlashed:
            {
                Vector3 larryPos = PlayerController.GetInstance().GetLarryObject().transform.position;
                Vector3 npcPos = gameObject.transform.position;
                // This is a full distance, not just x. The reset fires when the distance is over 6
                // or when Larry's z drops below the NPC's.
                float dist = Vector3.Distance( larryPos, npcPos );
                if( dist > m_FlashDistance + 1.0f ||
                    larryPos.z < npcPos.z )
                {
                    m_NPCAnimation.PlayAnimationAtIndex( 1, false );
                    m_FlasherState = eFlasherState.CheckToFlash;
                    m_FlashingCollider.enabled = false;
                }
            }
            break;
        }
    }

    void CheckToCallOver()
    {
        Vector3 npcPos = gameObject.transform.position;
        Vector3 larryPos = PlayerController.GetInstance().GetLarryObject().transform.position;
        float dist = Vector3.Distance( npcPos, larryPos );
        Debug.Log( "Flasher distance " + dist );
        if( dist > m_CallOverDistance )
        {
            GameManager.GetInstance().DoVerbOverrideBase( m_CallOverDialogue );
        }
    }

    private enum eFlasherState
    {
        CheckToFlash,
        Flashing,
        JustFlashed
    }
}
