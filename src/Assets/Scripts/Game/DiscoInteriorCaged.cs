/*
 * Once GameVariables exists, sets up the cage a single time from CageGuyPresent. Without him, his
 * animations stop and the broken bars replace the unbroken ones; with him, the unbroken bars show.
 */
using UnityEngine;

/// <summary>
///  Killer Bars and Shift Pocket coming from the cage.
///    For Act1DiscoInterior.unity
/// </summary>
public class DiscoInteriorCaged : MonoBehaviour
{
  public NPCAnimation m_NPCAnimation;
  public GameObject m_UnbrokenBars;
  public GameObject m_BrokenBars;
  private bool m_CheckGuy = true;
  
  private void Update()
  {
    if (m_CheckGuy && GameVariables.GetInstance() != null)
    {
      m_CheckGuy = false;
      
      if (!GameVariables.GetInstance().GetBool(
			    eGameVariable.CageGuyPresent))
      {
	m_NPCAnimation.StopAll();
	m_UnbrokenBars.SetActive(false);
	m_BrokenBars.SetActive(true);
      } else
      {
	m_UnbrokenBars.SetActive(true);
	m_BrokenBars.SetActive(false);
      }
    }
  }
}
