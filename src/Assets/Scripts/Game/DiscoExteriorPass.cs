using UnityEngine;

/// <summary>
///  For Disco stuff.
///    For Act1Exterior.unity
/// </summary>
public class DiscoExteriorPass : MonoBehaviour 
{
  public GameObject m_EnterDialogue;

  private void EnterDisco()
  {
    // Input stays blocked while Larry walks to the enter dialogue.
    GameManager.GetInstance().BlockInput(true);
    PlayerController.GetInstance().GoToInteractWithObject(m_EnterDialogue);
  }
}
