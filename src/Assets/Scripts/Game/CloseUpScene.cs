/*
 * Single-instance close-up controller. On the first frame the player controller exists, it swaps a
 * Walk verb for Look. Exit leaves the scene by loading m_ExitToScene, or runs m_ExitDialogue when
 * that is set.
 */
using UnityEngine;

/// <summary>
///  Coordinates a CloseUpScene via SceneLoader.
///    For CloseUp Scenes
/// </summary>
public class CloseUpScene : MonoBehaviour
{
  private static CloseUpScene m_Instance;

  public string m_ExitToScene;
  public GameObject m_ExitDialogue;

  private bool m_CheckVerb = true;

  private void Awake()
  {
    if (m_Instance == null)
    {
      m_Instance = this;
    } else
    {
      Destroy(gameObject);
      Debug.LogWarning("Tried to create another CloseUpScene.");
    }
  }

  public static CloseUpScene GetInstance()
  {
    return m_Instance;
  }

  private void Update()
  {
    if (m_CheckVerb)
    {
      if (PlayerController.GetInstance() != null)
      {
	// Checked only once, so later verb changes are left alone.
	m_CheckVerb = false;
	
	if (PlayerController.GetInstance().GetVerbState() == 
	    eVerbState.Walk)
	{
	  PlayerController.GetInstance().SetVerbState(eVerbState.Look, 
						      true);
	}
      }
    }
  }
  public void Exit()
  {
    if (m_ExitDialogue == null)
    {
      GameManager.GetInstance().LoadScene(m_ExitToScene);
    } else
    {
      GameManager.GetInstance().DoVerbOverrideBase(m_ExitDialogue);
    }
  }

}
