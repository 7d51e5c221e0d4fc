/*
 * Controls a whale scene. On the first Update where GameVariables exists, JasmineLocation and
 * ViolatedWhale decide whether the whale starts underwater and whether the ambergris shows. Each
 * frame the ambergris and whale either bob on cosine waves or rise from fixed depths back to their
 * start heights after ShowAmbergris or FloatUp. The class also runs Larry's dive. GoToDive walks
 * him to the dive spot and starts dialogue once he idles. ShowLarry starts a countdown that leads
 * into two dressing animations played one after the other.
 */
using UnityEngine;

public class NPCWhale : MonoBehaviour
{
    public NPCAnimation m_WhaleAnimations;
    public BoxCollider m_WhaleCollider;
    public GameObject m_Whale;
    public GameObject m_Blowhole;
    public GameObject m_DiveSpot;

    public NPCAnimation m_LarryDivingAnimations;
    public GameObject m_HotSauceDialogue;

    public NPCAnimation m_LarryClothes;

    public GameObject m_Ambergris;
    private float m_AmbergrisFloatUpSpeed = 3.0f;
    private Vector3 m_AmbergrisStartPos;
    private Vector3 m_AmbergrisFloatFrom;
    private bool m_ShowAmbergris;

    private bool m_GoingToDive;

    private bool m_SetWhale = true;

    private Vector3 m_WhaleStartPos;
    private Vector3 m_WhaleFloatFrom;
    private float m_WhaleFloatUpSpeed = 2.0f;
    /// <summary>
    /// Defaults to AboveWater, the enum's first value, and Update leaves the whale's position alone
    /// in that state.
    /// </summary>
    private eWhaleState m_WhaleState;

    /// <summary>
    /// Seconds between ShowLarry and the first dressing animation. It is never reloaded, so a
    /// second ShowLarry starts dressing at once.
    /// </summary>
    private float m_ShowLarryCountdown = 4.3333333f;
    private eLarryState m_LarryState;
    private bool m_ShowLarry;

    void Start()
    {
        m_AmbergrisStartPos = m_Ambergris.transform.position;
        m_AmbergrisFloatFrom = m_AmbergrisStartPos;
        // The rise animations begin from these fixed world heights: -15 for the ambergris and -17
        // for the whale.
        m_AmbergrisFloatFrom.y = -15.0f;

        m_WhaleStartPos = m_Whale.transform.position;
        m_WhaleFloatFrom = m_WhaleStartPos;
        m_WhaleFloatFrom.y = -17.0f;
    }

    void Update()
    {
        if( m_SetWhale == true &&
            GameVariables.GetInstance() != null )
        {
            m_SetWhale = false;
            // With JasmineLocation 1 and ViolatedWhale false, the whale keeps its default setup
            // and the ambergris is hidden. Any other location, or ViolatedWhale being set, puts
            // the whale underwater.
            if( GameVariables.GetInstance().GetInt( eGameVariable.JasmineLocation ) != 1 || 
                GameVariables.GetInstance().GetBool( eGameVariable.ViolatedWhale ) == true )
            {
                Underwater();

                // If Larry's got the ambergris, don't show it
                if( GameVariables.GetInstance().GetBool( eGameVariable.ViolatedWhale ) == true &&
                    InventoryManager.GetInstance().IsItemState( eInventoryItem.Ambergris, eInventoryItemState.InScene ) == true )
                {
                    m_Ambergris.SetActive( true );
                }
                else
                {
                    m_Ambergris.SetActive( false );
                }
            }
            else
            {
                m_Ambergris.SetActive( false );
            }
        }

        if( m_Ambergris.activeSelf == true )
        {
            if( m_ShowAmbergris == false )
            {
                // The ambergris bobs ±0.05 around its start height. Because the offset uses time
                // since level load, the position is computed fresh each frame and can't drift.
                float val = Mathf.Cos( Time.timeSinceLevelLoad * 3.0f ) * 0.05f;
                Vector3 objPos = m_AmbergrisStartPos;
                objPos.y += val;
                m_Ambergris.transform.position = objPos;
            }
            else
            {
                Vector3 objPos = m_Ambergris.transform.position;
                // Rises at 3 units per second and snaps to the start height once it reaches it,
                // after which the bob takes over. From -15 to a start height of 0, the rise takes
                // 5 s.
                objPos.y += ( Time.deltaTime * m_AmbergrisFloatUpSpeed );
                if( objPos.y >= m_AmbergrisStartPos.y )
                {
                    m_ShowAmbergris = false;
                    m_Ambergris.transform.position = m_AmbergrisStartPos;
                }
                else
                {
                    m_Ambergris.transform.position = objPos;
                }
            }
        }

        // A pending dive walk takes priority; the dressing sequence only advances on frames where
        // none is pending.
        if( m_GoingToDive == true )
        {
            if( PlayerController.GetInstance().IsIdling() == true )
            {
                m_GoingToDive = false;
                GameManager.GetInstance().DoVerbOverrideBase( m_HotSauceDialogue );
            }
        }
        else if( m_ShowLarry == true )
        {
            switch( m_LarryState )
            {
            case eLarryState.NotApplicable:
                // After the countdown, the clothes animations stop and animations 5 and 6 play in
                // turn, each waiting for the previous one to end. The sequence finishes by
                // stopping all diving animations and clearing m_ShowLarry.
                if( m_ShowLarryCountdown > 0.0f )
                {
                    m_ShowLarryCountdown -= Time.deltaTime;
                }
                else
                {
                    m_LarryClothes.StopAll();
                    m_LarryState = eLarryState.Dress1;
                    m_LarryDivingAnimations.PlayAnimationAtIndex( 5, false );
                }
                break;

            case eLarryState.Dress1:
                if( m_LarryDivingAnimations.IsAnimatingAtIndex( 5 ) == false )
                {
                    m_LarryState = eLarryState.Dress2;
                    m_LarryDivingAnimations.PlayAnimationAtIndex( 6, false );
                }
                break;

            case eLarryState.Dress2:
                if( m_LarryDivingAnimations.IsAnimatingAtIndex( 6 ) == false )
                {
                    m_LarryState = eLarryState.NotApplicable;
                    m_LarryDivingAnimations.StopAll();
                    m_ShowLarry = false;
                }
                break;
            }
        }


        if( m_WhaleState == eWhaleState.Underwater )
        {
            // The whale bobs ±0.25 units at 1.75 radians per second, a cycle of about 3.6 s.
            float val = Mathf.Cos( Time.timeSinceLevelLoad * 1.75f ) * 0.25f;
            Vector3 objPos = m_WhaleStartPos;
            objPos.y += val;
            m_Whale.transform.position = objPos;
        }
        else if( m_WhaleState == eWhaleState.FloatUp )
        {
            Vector3 objPos = m_Whale.transform.position;
            objPos.y += ( Time.deltaTime * m_WhaleFloatUpSpeed );
            if( objPos.y >= m_WhaleStartPos.y )
            {
                m_WhaleState = eWhaleState.Underwater;
                m_Whale.transform.position = m_WhaleStartPos;
            }
            else
            {
                m_Whale.transform.position = objPos;
            }
        }
    }

    void FloatUp()
    {
        // Underwater first resets the animations, blowhole and collider. The state then becomes
        // FloatUp and the whale moves to its rise point; finishing the rise sets Underwater again.
        Underwater();

        m_WhaleState = eWhaleState.FloatUp;
        m_Whale.transform.position = m_WhaleFloatFrom;
    }

    void Underwater()
    {
        m_WhaleState = eWhaleState.Underwater;
        m_WhaleAnimations.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Special, 0.0f );
        m_WhaleAnimations.PlayAnimationAtIndex( 2, false );
        m_Blowhole.SetActive( false );

        // This box is 20 by 11, centred 11 units down, so it spans local y from -16.5 to -5.5.
        m_WhaleCollider.size = new Vector3( 20.0f, 11.0f, 0.0f );
        m_WhaleCollider.center = new Vector3( 0.0f, -11.0f, 0.0f );
    }

    void GoToDive()
    {
        m_GoingToDive = true;
        PlayerController.GetInstance().WalkToDestinationObject( m_DiveSpot );
    }

    void HideLarry()
    {
        m_LarryDivingAnimations.StopCurrentAnimation();
        // Stops only the current diving animation and hides the normal Larry; nothing in this
        // class shows him again.
        PlayerController.GetInstance().HideNormalLarry( true );
    }

    void ShowLarry()
    {
        m_ShowLarry = true;
    }

    void ShowAmbergris()
    {
        m_ShowAmbergris = true;
        // The flag is set before activation, so the ambergris rises from its float point instead
        // of bobbing.
        m_Ambergris.transform.position = m_AmbergrisFloatFrom;
        m_Ambergris.SetActive( true );
    }

    enum eLarryState
    {
        NotApplicable,
        Dress1,
        Dress2
    }

    enum eWhaleState
    {
        AboveWater,
        FloatUp,
        Underwater
    }
}
