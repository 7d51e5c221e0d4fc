using UnityEngine;

/// <summary>
/// Places Jasmine and Creel from JasmineLocation, and drives Larry's two-step walk off to the next
/// scene.
/// </summary>
public class NPCJasmine : MonoBehaviour
{
    public GameObject m_Jasmine;
    public GameObject m_StrikeOutDialogue;

    public GameObject m_LarryWalkTarget;
    public GameObject m_ExitDestinationObject;

    public GameObject m_Creel;

    private eLarryExitState m_LarryExitState;

    private bool m_SetJasmine = true;

    void Update()
    {
        // One-time setup that waits until both GameVariables and InventoryManager exist.
        if( m_SetJasmine == true &&
            GameVariables.GetInstance() != null &&
            InventoryManager.GetInstance() != null )
        {
            m_SetJasmine = false;

            // Make sure the perfume is not on Larry
            if( InventoryManager.GetInstance().IsItemState( eInventoryItem.Perfume, eInventoryItemState.InInventory ) == true )
            {
                // Holding the perfume forces the location back to 0, overriding any saved value.
                GameVariables.GetInstance().UpdateInt( eGameVariable.JasmineLocation, 0 );
            }


            // Jasmine set to state 0 in hotel without Larry (which is the default state), or she got the perfume first before Larry perfumed Creel
            if( GameVariables.GetInstance().GetInt( eGameVariable.JasmineLocation ) == 0 )
            {
                m_Jasmine.SetActive( true );
            }
            else
            {
                m_Jasmine.SetActive( false );
                // Location 2 also hides Creel; any other non-zero location hides only Jasmine.
                if( GameVariables.GetInstance().GetInt( eGameVariable.JasmineLocation ) == 2 )
                {
                    m_Creel.SetActive( false );
                }
            }
        }

        // Wait for Larry to stop moving, then show dialogue. After that, walk off screen
        if( m_LarryExitState == eLarryExitState.Start )
        {
            if( PlayerController.GetInstance().IsIdling() == true )
            {
                m_LarryExitState = eLarryExitState.Pause;
                GameManager.GetInstance().BlockInput( false );	// Allows player to interrupt dialogue by clicking; used for all sorts of hole jumping
                // RandomNumber 1 selects the branch of the strike-out dialogue that follows the
                // walk; StartStrikeOut uses 0.
                GameVariables.GetInstance().UpdateInt( eGameVariable.RandomNumber, 1 );
                GameManager.GetInstance().DoVerbOverrideBase( m_StrikeOutDialogue );
            }
        }
        else if( m_LarryExitState == eLarryExitState.End )
        {
            if( PlayerController.GetInstance().IsIdling() == true )
            {
                // Leaving End before loading means the scene load is requested only once.
                m_LarryExitState = eLarryExitState.NotApplicable;
                GameManager.GetInstance().LoadScene( "Room3402ndFloor" );
            }
        }
    }

    /// <summary>
    /// Only moves location 0 to 1; any other location is left unchanged.
    /// </summary>
    void SetLocation()
    {
        // If player has second set of hotel rooms, Creel was perfumed, and player has not yet given Jasmine the perfume, Jasmines leaves to hotel
        if( GameVariables.GetInstance().GetBool( eGameVariable.JasmineSecondSetUnlocked ) == true &&
            GameVariables.GetInstance().GetInt( eGameVariable.JasmineLocation ) == 0 &&
            InventoryManager.GetInstance().IsItemState( eInventoryItem.Perfume, eInventoryItemState.InInventory ) == false )
        {
            GameVariables.GetInstance().UpdateInt( eGameVariable.JasmineLocation, 1 );
        }
    }

    void StartStrikeOut()
    {
        // See if Larry really got perfumed
        GameVariables.GetInstance().UpdateInt( eGameVariable.RandomNumber, 0 );
        GameManager.GetInstance().DoVerbOverrideBase( m_StrikeOutDialogue );
    }

    /// <summary>
    /// Update waits in Start for Larry to idle at the walk target, then unblocks input and plays
    /// the dialogue.
    /// </summary>
    void LarryStartsToLeave()
    {
        m_LarryExitState = eLarryExitState.Start;
        GameManager.GetInstance().BlockInput( true );
        PlayerController.GetInstance().WalkToDestinationObject( m_LarryWalkTarget );
    }

    /// <summary>
    /// Update loads the scene once Larry is idle at the exit.
    /// </summary>
    void LarryExits()
    {
        m_LarryExitState = eLarryExitState.End;
        GameManager.GetInstance().BlockInput( true );
        PlayerController.GetInstance().WalkToDestinationObject( m_ExitDestinationObject );
    }

    enum eLarryExitState
    {
        NotApplicable,
        Start,
        /// <summary>
        /// Update does nothing in Pause; the dialogue has to call LarryExits to continue.
        /// </summary>
        Pause,
        End
    }
}
