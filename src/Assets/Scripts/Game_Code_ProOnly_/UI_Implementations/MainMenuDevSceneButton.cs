/*
 * Deactivates its own GameObject as soon as the scene starts.
 */
using UnityEngine;

public class MainMenuDevSceneButton : MonoBehaviour 
{
    void Start()
    {	
		gameObject.SetActive(false);
    }
}
