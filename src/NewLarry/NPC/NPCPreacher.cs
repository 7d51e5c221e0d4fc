/*
 * Once GameVariables exists, shows the parent object only if FawnLocation is IN_CHAPEL; Exit hides
 * it. Deactivating the parent also stops this component's Update.
 */
using UnityEngine;

public class NPCPreacher : MonoBehaviour
{
    private bool m_SetPreacher = true;

    void Update()
    {
        if( m_SetPreacher == true &&
            GameVariables.GetInstance() != null )
        {
            m_SetPreacher = false;
            if( GameVariables.GetInstance().GetInt( eGameVariable.FawnLocation ) == (int)eFawnLocation.IN_CHAPEL )
            {
                gameObject.transform.parent.gameObject.SetActive( true );
            }
            else
            {
                gameObject.transform.parent.gameObject.SetActive( false );
            }
        }
    }

    void Exit()
    {
        gameObject.transform.parent.gameObject.SetActive( false );
    }
}
