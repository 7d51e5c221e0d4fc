/*
 * Opens the two casino doors when Larry comes within 4 units of the check spot and closes them
 * once he is farther away. It tracks Closed, Opening, Open and Closing. Update sets the state and
 * starts the clips, then moves Opening to Open, or Closing to Closed, once both door clips have
 * stopped. The finish check still runs when there is no Larry object.
 */
using UnityEngine;

/// <summary>
///  For Act1Casino.unity
/// </summary>
public class CasinoExteriorDoors : MonoBehaviour 
{
  private const float m_CheckDistance = 4f;

  public Animation m_DoorLeft;
  public Animation m_DoorRight;
  public AudioSource m_SFXOpen;
  public AudioSource m_SFXClose;
  public GameObject m_CheckSpot;

  private enum eDoorState
  {
    Closed,
    Opening,
    Open,
    Closing
  }
  private eDoorState m_DoorState;

  private void Update()
  {
    if (PlayerController.GetInstance() != null &&
	PlayerController.GetInstance().GetLarryObject() != null)
    {
      Vector3 larryPosition = PlayerController.GetInstance().
	GetLarryObject().transform.position;
      Vector3 spotPosition = m_CheckSpot.transform.position;
      float distance = Mathf.Abs(
		 Vector3.Distance(larryPosition, spotPosition));

      if (distance < m_CheckDistance)
      {
	// Opening may cut into a close, but a close starts only from Open, so walking away mid-open
	// closes the doors once they finish opening.
	if (m_DoorState == eDoorState.Closed ||
	    m_DoorState == eDoorState.Closing)
	{
	  m_DoorState = eDoorState.Opening;
	  Open();
	}
      } else
      { // Too Far Away
	if (m_DoorState == eDoorState.Open)
	{
	  m_DoorState = eDoorState.Closing;
	  Close();
	}
      }
    }

    // Check for Animation Finished
    if (m_DoorState == eDoorState.Opening)
    {
      if (!IsOpening())
      {
	m_DoorState = eDoorState.Open;
      }
    } else if (m_DoorState == eDoorState.Closing)
    {
      if (!IsClosing())
      {
	m_DoorState = eDoorState.Closed;
      }
    }
  }

  private void Open()
  {
    // Starts the open clip at the mirror of the close clip's progress so the doors turn back from
    // where they are; e.g. a close stopped at 0.3 resumes opening at 0.7.
    if (IsClosing())
    {
      m_SFXClose.Stop();
      // Play in inverse
      float prevTimeLeft = m_DoorLeft[
			       "CasinoDoorLeft_Close"].normalizedTime;
      float prevTimeRight = m_DoorRight[
			        "CasinoDoorRight_Close"].normalizedTime;
      m_DoorLeft.Play("CasinoDoorLeft_Open");
      m_DoorRight.Play("CasinoDoorRight_Open");
      
      m_DoorLeft["CasinoDoorLeft_Open"].normalizedTime = 1f - prevTimeLeft;
      m_DoorRight["CasinoDoorRight_Open"].normalizedTime = 1f - prevTimeRight;
    } else
    {
      m_DoorLeft.Play("CasinoDoorLeft_Open");
      m_DoorRight.Play("CasinoDoorRight_Open");
    }
    m_SFXOpen.Play();
  }

  private void Close()
  {
    m_SFXClose.Play();
    m_DoorLeft.Play("CasinoDoorLeft_Close");
    m_DoorRight.Play("CasinoDoorRight_Close");
  }

  /// <summary>
  /// True while either door still plays its open clip; the pair counts as done only when both have
  /// stopped.
  /// </summary>
  private bool IsOpening()
  {
    if (!m_DoorLeft.IsPlaying("CasinoDoorLeft_Open") &&
	  !m_DoorRight.IsPlaying("CasinoDoorRight_Open"))
    {
      return false;
    }
    return true;
  }

  private bool IsClosing()
  {
    if (!m_DoorLeft.IsPlaying("CasinoDoorLeft_Close") &&
	  !m_DoorRight.IsPlaying("CasinoDoorRight_Close"))
    {
      return false;
    }
    return true;
  }

}
