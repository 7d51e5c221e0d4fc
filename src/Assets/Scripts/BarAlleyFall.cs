/*
 * Sets up the alley walk areas once, on the first frame GameVariables exists. It picks the fire
 * escape or the street from OnFireEscape, which is cleared when the last scene was
 * Room100BarExterior. On the street this object's BoxCollider is disabled. PutLarryOnStreet does
 * the same switch after stopping the animation and moving Larry to m_LarryStreetPosition.
 */
using UnityEngine;

public class BarAlleyFall : MonoBehaviour 
{
	public NPCAnimation m_NPCAnimation;
	public GameObject m_LarryStreetPosition;
	
	public GameObject m_WalkAreaFireEscape;
	public GameObject m_WalkAreaStreet;
	
	private bool m_SetScene = true;
	
	void Update()
	{
		if( m_SetScene == true && GameVariables.GetInstance() != null )
		{
			m_SetScene = false;
			
			// Arriving from the bar exterior always starts Larry on the street.
			if( GameVariables.GetInstance().GetString(eGameVariable.LastSceneName) == "Room100BarExterior" )
			{
				GameVariables.GetInstance().UpdateBool(eGameVariable.OnFireEscape, false);
			}
			
			if( GameVariables.GetInstance().GetBool(eGameVariable.OnFireEscape) == true )
			{
				// On fire escape
				m_WalkAreaFireEscape.SetActive(true);
				m_WalkAreaStreet.SetActive(false);
			}
			else
			{
				// On street
				m_WalkAreaFireEscape.SetActive(false);
				m_WalkAreaStreet.SetActive(true);
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	
	void SetIdle()
	{
		m_NPCAnimation.SetAnimationParameters(5, NPCAnimation.eAnimationType.Idle, 1f);
		m_NPCAnimation.PlayIdle();
	}
	
	void PutLarryOnStreet()
	{
		m_NPCAnimation.StopAll();
		PlayerController.GetInstance().SetLarryObjectPosition(m_LarryStreetPosition.transform.position);
		PlayerController.GetInstance().HideNormalLarry(false);
		
		m_WalkAreaFireEscape.SetActive(false);
		m_WalkAreaStreet.SetActive(true);
		gameObject.GetComponent<BoxCollider>().enabled = false;
	}
}
