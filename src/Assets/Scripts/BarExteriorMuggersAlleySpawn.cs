/*
 * On the first frame GameVariables exists, picks which spawn point takes an arrival from
 * Room170MuggersAlley: the right one if MuggersAlleyLeft is set, otherwise the left. Both spawn
 * points are then set to auto-destroy.
 */
using UnityEngine;

public class BarExteriorMuggersAlleySpawn : MonoBehaviour
{
	public LarrySpawnPoint m_LeftEntrySpawn;
	public LarrySpawnPoint m_RightEntrySpawn;
	
	private bool m_CheckEntry = true;
	
	void Update()
	{
		if( m_CheckEntry == true && GameVariables.GetInstance() != null )
		{
			m_CheckEntry = false;
			
			if( GameVariables.GetInstance().GetString(eGameVariable.LastSceneName) == "Room170MuggersAlley" )
			{
				if( GameVariables.GetInstance().GetBool(eGameVariable.MuggersAlleyLeft) == true )
				{
					m_RightEntrySpawn.m_LastSceneName = "Room170MuggersAlley";
				}
				else
				{
					m_LeftEntrySpawn.m_LastSceneName = "Room170MuggersAlley";
				}
			}
			
			m_LeftEntrySpawn.m_AutoDestroy = true;
			m_RightEntrySpawn.m_AutoDestroy = true;
		}
	}
}
