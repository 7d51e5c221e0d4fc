/*
 * Sets up the backstage locker once, on the first frame GameVariables exists. When JasmineLocation
 * is 2 the locker shows open with its collider and repair kit enabled; otherwise it shows closed
 * with both disabled.
 */
using UnityEngine;

public class BackstageAquariumLocker : MonoBehaviour
{
	public MeshCollider m_JasmineLockerCollider;
	public GameObject m_LockerDoorClosed;
	public GameObject m_LockerDoorOpen;
	public GameObject m_LatexRepairKit;
	
	private bool m_CheckLocker = true;
	
	void Update()
	{
		if( m_CheckLocker == true && GameVariables.GetInstance() != null )
		{
			// Cleared first so the setup runs once, even if the variable changes later in the
			// scene.
			m_CheckLocker = false;
			
			if( GameVariables.GetInstance().GetInt(eGameVariable.JasmineLocation) == 2 ) // In Locker
			{
				m_JasmineLockerCollider.enabled = true;
				m_LockerDoorClosed.SetActive(false);
				m_LockerDoorOpen.SetActive(true);
				m_LatexRepairKit.SetActive(true);
			}
			else
			{
				m_JasmineLockerCollider.enabled = false;
				m_LockerDoorClosed.SetActive(true);
				m_LockerDoorOpen.SetActive(false);
				m_LatexRepairKit.SetActive(false);
			}
		}
	}
}
