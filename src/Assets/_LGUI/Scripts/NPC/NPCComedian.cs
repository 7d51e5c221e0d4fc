/*
 * Picks a random index from 0 to 3, stores it in the RandomNumber game variable and starts the
 * random-say dialogue. Destroying the object resets the random number.
 */
using UnityEngine;

public class NPCComedian : MonoBehaviour
{
	public GameObject m_RandomSayDialogue;
	
	private int m_SayCountSum;
	private int[] m_SayCounts = new int[4];
	
	void Start()
	{
		m_SayCounts[0] = 0;
		m_SayCounts[1] = 0;
		m_SayCounts[2] = 0;
		m_SayCounts[3] = 0;
	}
	
	void OnDestroy()
	{
		GameVariables.GetInstance().ResetRandomNumber();
	}
	
	private void DoRandomSay()
	{
		// The integer Random.Range leaves out the upper bound, so the result is 0, 1, 2 or 3.
		int number = Random.Range( 0, 4 );
		GameVariables.GetInstance().UpdateInt( eGameVariable.RandomNumber, number );
		GameManager.GetInstance().DoVerbOverrideBase( m_RandomSayDialogue );
		// After the first call every count is 1 and the sum is 4; later calls leave them
		// unchanged.
		if( m_SayCounts[0] == 0 ) 
		{
			m_SayCounts[0] ++;
		}
		if( m_SayCounts[1] == 0 ) 
		{
			m_SayCounts[1] ++;
		}
		if( m_SayCounts[2] == 0 ) 
		{
			m_SayCounts[2] ++;
		}
		if( m_SayCounts[3] == 0 ) 
		{
			m_SayCounts[3] ++;
		}
		m_SayCountSum = m_SayCounts[0] + m_SayCounts[1] + m_SayCounts[2] + m_SayCounts[3];
	}
}
