/*
 * Counts the VerbOverrideBase components on this object at Start. DoRandom stores a random index
 * in the RandomNumber variable, runs the override, and then resets the number.
 */
using UnityEngine;

public class RandomVerbOverride : MonoBehaviour {
	private int m_Total;
	
	void Start()
	{
		VerbOverrideBase[] bases = gameObject.GetComponents<VerbOverrideBase>();
		m_Total = bases.Length;
	}
	
	public void DoRandom()
	{
		// The integer Range excludes its maximum, so with 3 components the result is 0, 1 or 2.
		int random = UnityEngine.Random.Range( 0, m_Total );
		GameVariables.GetInstance().UpdateInt( eGameVariable.RandomNumber, random );
		
		GameManager.GetInstance().DoVerbOverrideBase( gameObject );
		
		GameVariables.GetInstance().ResetRandomNumber();
	}
}
