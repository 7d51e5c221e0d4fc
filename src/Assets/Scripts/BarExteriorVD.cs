/*
 * Once GameVariables, the player controller and Larry's basic animations all exist, this runs a
 * single time. If TriggerVDDeath is set, it reparents every sprite in this object's NPCAnimation
 * list under Larry's animation transform, with zero offset and unit scale, so the sprites follow
 * Larry's position.
 */
using UnityEngine;

public class BarExteriorVD : MonoBehaviour
{
	private bool m_SetAnimations = true;
	
	void Update()
	{
		if( GameVariables.GetInstance() == null || PlayerController.GetInstance() == null || 
			PlayerController.GetInstance().GetLarryBasicAnims() == null)
		{
			return;
		}
		
		if( m_SetAnimations == true )
		{
			m_SetAnimations = false;
			if( GameVariables.GetInstance().GetBool(eGameVariable.TriggerVDDeath) == true )
			{
				NPCAnimation npcAnim = gameObject.GetComponent<NPCAnimation>();
				
				for( int i = 0; i < npcAnim.m_AnimationList.Count; i++ )
				{
					SuperSprite animObj = npcAnim.m_AnimationList[i].m_SuperSprite;
					animObj.transform.parent = PlayerController.GetInstance().GetLarryBasicAnims().transform;
					animObj.transform.localPosition = Vector3.zero;
					animObj.transform.localScale = Vector3.one;
				}
			}
		}
	}
}
