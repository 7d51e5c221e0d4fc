/*
 * Runs a random mugging sequence. An animation event calls CheckThugTrigger, which starts a chase
 * 80% of the time. Update then steers a NavMeshAgent toward Larry and, once within
 * m_CatchDistance, swaps both characters for a fight cloud. The cloud slides to a target point,
 * and after m_FightTime the thug runs to the exit, then straight down until no sprite is visible.
 * Finally Larry's dying animation and the death dialogue play. Input stays blocked from the catch
 * until that last step, and the thug and cloud are rescaled each frame by position.
 */
using UnityEngine;

public class NPCThug : MonoBehaviour
{
    /// <summary>
    /// Random.value lies in 0 to 1, so a chase starts on about 80% of checks. A value of 0 disables
    /// chases.
    /// </summary>
    private const float m_ThugChance = 0.8f;

    /// <summary>
    /// Also gives the cloud's height above the thug, scaled by the thug's y scale.
    /// </summary>
    private const float m_CatchDistance = 5.0f;
    private const float m_FightTime = 2.0f;
    /// <summary>
    /// Sets the agent speed on the way out, and later the downward speed in units per second once
    /// the agent is off.
    /// </summary>
    private const float m_LeaveSpeed = 10.0f;

    /// <summary>
    /// The slide time is the cloud's distance divided by this speed; a cloud 20 units from its
    /// target slides for 4 s.
    /// </summary>
    private const float m_CloudSpeed = 5.0f;

    public GameObject m_ThugScript;
    public GameObject m_ThugWalkingPrefab;

    public GameObject m_FightCloud;
    public GameObject m_CloudTargetPoint;

    public NavMeshAgent m_NavAgent;

    public GameObject m_SpawnPoint;
    public GameObject m_ExitPoint;
    public GameObject m_FightPoint;

    public GameObject m_DeathDialogue;

    public NPCAnimation m_LarryAnimations;

    public GameObject m_InteractiveObjects;

    private SuperSprite m_ThugWalking;
    private eThugState m_ThugState;

    private Vector3 m_CloudStartPos;
    private Vector3 m_CloudEndPos;

    private float m_CloudMoveTime;
    private float m_CloudMoveCounter;

    private float m_FightCountdown = m_FightTime;

    void Start()
    {
        GameObject thugWalkingObj = Instantiate( m_ThugWalkingPrefab ) as GameObject;
        thugWalkingObj.transform.parent = m_ThugScript.transform;
        m_ThugWalking = thugWalkingObj.GetComponent<SuperSprite>();
        // The agent moves the thug but never rotates it.
        m_NavAgent.updateRotation = false;

        // Toggling the agent after the move makes it take up the spawn position.
        m_NavAgent.transform.position = m_SpawnPoint.transform.position;
        m_NavAgent.enabled = false;
        m_NavAgent.enabled = true;
    }

    void Update()
    {
        // Scale thug
        if( LarryScalingManager.GetInstance() != null )
        {
            float scaleVal = LarryScalingManager.GetInstance().GetScale( m_NavAgent.transform.position );
            m_NavAgent.transform.localScale = new Vector3( scaleVal, scaleVal, 1.0f );

            // The cloud is 1.65 times the thug's scale, so a thug at 0.8 gets a cloud of about
            // 1.32.
            scaleVal *= 1.65f;
            m_FightCloud.transform.localScale = new Vector3( scaleVal, scaleVal, 1.0f );
        }

        switch( m_ThugState )
        {
        case eThugState.Chase:
            // A catch waits for a finished path and a Normal scene state. Until then, the
            // destination is refreshed to Larry's position every frame.
            if( m_NavAgent.pathPending == false &&
                m_NavAgent.remainingDistance < m_CatchDistance &&
                GameManager.GetInstance().GetSceneState() == eSceneState.Normal )
            {
                m_ThugState = eThugState.Fight;
                PlayerController.GetInstance().CancelInteraction();
                GameManager.GetInstance().BlockInput( true );
                m_ThugWalking.StopAnim();
                m_ThugWalking.Hide( true );
                PlayerController.GetInstance().HideNormalLarry( true );

                Vector3 cloudObjPos = m_NavAgent.transform.position;
                cloudObjPos.y += m_CatchDistance * m_NavAgent.transform.localScale.y;
                m_FightCloud.transform.position = cloudObjPos;
                m_FightCloud.GetComponent<FightCloud>().StartFight();

                m_CloudStartPos = m_FightCloud.transform.position;
                m_CloudEndPos = m_CloudTargetPoint.transform.position;
                // The Fight state divides elapsed time by this to get a 0 to 1 lerp factor.
                m_CloudMoveTime = Vector3.Distance( m_CloudStartPos, m_CloudEndPos ) / m_CloudSpeed;

                TextDisplay.GetInstance().DismissText();	//HELPER - case 49332 - stop Larry talking or it gets in the way
            }
            else
            {
                m_NavAgent.SetDestination( PlayerController.GetInstance().GetLarryObject().transform.position );
            }
            break;

        case eThugState.Fight:
            // Fight has three phases: the cloud slide, the m_FightCountdown wait, and the switch
            // to Leave. If the cloud already sits on its target, m_CloudMoveTime is 0 and the
            // slide is skipped without a division.
            if( m_CloudMoveCounter < m_CloudMoveTime )
            {
                float cloudT = m_CloudMoveCounter / m_CloudMoveTime;
                if( cloudT > 1.0f )
                {
                    cloudT = 1.0f;
                }
                m_FightCloud.transform.position = Vector3.Lerp( m_CloudStartPos, m_CloudEndPos, cloudT );
                m_CloudMoveCounter += Time.deltaTime;
            }
            else if( m_FightCountdown > 0.0f )
            {
                m_FightCountdown -= Time.deltaTime;
            }
            else
            {
                m_ThugState = eThugState.Leave;
                m_ThugWalking.PlayAnim( 0 );
                // The thug reappears at the fight point rather than where it caught Larry.
                // DeathByMugger is set here, before the dying animation plays.
                m_NavAgent.transform.position = m_FightPoint.transform.position;
                m_NavAgent.speed = m_LeaveSpeed;
                m_NavAgent.SetDestination( m_ExitPoint.transform.position );

                GameVariables.GetInstance().UpdateBool( eGameVariable.DeathByMugger, true );
            }
            break;

        case eThugState.Leave:
            // Once the path is used up, the agent is disabled so the code below can move the
            // transform directly. The thug then drops m_LeaveSpeed units per second until
            // IsThugOnScreen is false.
            if( m_NavAgent.enabled == true )
            {
                if( m_NavAgent.pathPending == false &&
                    m_NavAgent.remainingDistance == 0.0f )
                {
                    m_NavAgent.enabled = false;
                }
            }
            else
            {
                if( IsThugOnScreen() == true )
                {
                    float x = m_NavAgent.transform.position.x;
                    float y = m_NavAgent.transform.position.y - ( m_LeaveSpeed * Time.deltaTime );
                    float z = m_NavAgent.transform.position.z;
                    m_NavAgent.transform.position = new Vector3( x, y, z );
                }
                else
                {
                    m_ThugState = eThugState.Gone;
                    m_ThugWalking.StopAnim();
                    m_ThugWalking.Hide( true );
                    m_FightCloud.GetComponent<FightCloud>().StopFight();
                    // Only here, after the cloud stops and the dying animation starts, is input
                    // unblocked again.
                    m_LarryAnimations.PlayAnimationAtIndex( 0, false );	// Larry dying
                    GameManager.GetInstance().BlockInput( false );
                    GameManager.GetInstance().DoVerbOverrideBase( m_DeathDialogue );
                }
            }
            break;
        }
    }

    // Called by events on the animation
    void CheckThugTrigger()
    {
        float randVal = Random.value;
        Debug.Log( "ThugChance random value " + randVal );
        if( randVal < m_ThugChance )
        {
            StartChase();
        }
    }

    void StartChase()
    {
        m_ThugState = eThugState.Chase;
        // Nothing in this class turns the interactive objects back on.
        m_InteractiveObjects.SetActive( false );

        m_ThugWalking.PlayAnim( 0 );
        m_NavAgent.GetComponent<UIBistateInteractivePanel>().Reveal();
        m_NavAgent.SetDestination( PlayerController.GetInstance().GetLarryObject().transform.position );
    }

    /// <summary>
    /// Returns true if any PackedSprite renderer under the walking sprite is visible to a camera.
    /// With no such sprites it returns false, which ends Leave at once.
    /// </summary>
    bool IsThugOnScreen()
    {
        PackedSprite[] spriteArray = m_ThugWalking.GetComponentsInChildren<PackedSprite>();
        foreach( PackedSprite sprite in spriteArray )
        {
            if( sprite.renderer.isVisible == true )
            {
                return true;
            }
        }

        return false;
    }

    private enum eThugState
    {
        None,
        Chase,
        Fight,
        Leave,
        Gone
    }
}
