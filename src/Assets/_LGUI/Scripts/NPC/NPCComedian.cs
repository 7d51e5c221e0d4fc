using UnityEngine;

public class NPCComedian : MonoBehaviour
{
	public GameObject m_RandomSayDialogue;
	
	private int sum;
	private int[] tab = new int[4];
	
	void Start()
	{
		tab[0] = 0;
		tab[1] = 0;
		tab[2] = 0;
		tab[3] = 0;
	}
	
	void OnDestroy()
	{
		GameVariables.GetInstance().ResetRandomNumber();
	}
	
	private void DoRandomSay()
	{
		int number = Random.Range( 0, 4 );
		GameVariables.GetInstance().UpdateInt( eGameVariable.RandomNumber, number );
		GameManager.GetInstance().DoVerbOverrideBase( m_RandomSayDialogue );
		if( tab[0] == 0 ) 
		{
			tab[0] ++;
		}
		if( tab[1] == 0 ) 
		{
			tab[1] ++;
		}
		if( tab[2] == 0 ) 
		{
			tab[2] ++;
		}
		if( tab[3] == 0 ) 
		{
			tab[3] ++;
		}
		sum = tab[0] + tab[1] + tab[2] + tab[3];
	}
}
