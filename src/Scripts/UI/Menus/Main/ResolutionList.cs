/*
 * Builds display-mode labels from the screen resolutions the platform reports, two per resolution,
 * and keeps the first created instance as a singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResolutionList : MonoBehaviour 
{
	private static ResolutionList m_Instance;

	private Resolution[] res;

	public List<string> m_ResolutionsList;

	void Awake() 
	{
		if(m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another SceneList.");
		}

		res = Screen.resolutions;
		int resIter = 0;
		// Entries alternate between fullscreen and windowed: 800x600 and 1024x768 give "800 x
		// 600", "800 x 600 windowed", "1024 x 768" and "1024 x 768 windowed".
		for(int i = 0 ; i < 2 * res.Length ; ++i)
		{
			// Every even is fullscreen option
			// Every odd is windowed option
			if(i % 2 == 0) // fullscreen options
			{
				m_ResolutionsList.Add(res[resIter].width + " x " + res[resIter].height);
			}
			else
			{
				m_ResolutionsList.Add(res[resIter].width + " x " + res[resIter].height + " windowed");
				resIter ++;                    
			}
		}    	
	}

	public static ResolutionList GetInstance()
	{
		return m_Instance;
	}
}
