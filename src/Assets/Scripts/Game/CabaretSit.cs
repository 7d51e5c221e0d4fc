/*
 * Keeps a single instance that tracks whether Larry sits in the cabaret and filters input while he
 * does. The seated flag is cleared on the first frame GameVariables exists and then mirrored each
 * frame into whether the in-range objects are active. SitBlockInput lets input handling swallow a
 * click by running the stand or block dialogue.
 */
using UnityEngine;

/// <summary>
///  When Larry sits in a chair, calls the appropriate dialogue if
///  the player tries to interact with another object.
/// </summary>
public class CabaretSit : MonoBehaviour 
{
  private static CabaretSit m_Instance;
  
  public GameObject m_SitBlockDialogue;
  public GameObject m_InRangeObjects;
  public GameObject m_StandDialogue;
  private bool m_ResetSitting = true;

	private void Awake() 
	{
		if (m_Instance == null) {
			m_Instance = this;
		} else {
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another CabaretSit.");
		}
	}

  public static CabaretSit GetInstance()
  {
    return m_Instance;
  }

  private void Update()
  {
    if (GameVariables.GetInstance() == null)
    {
      return;
    }

    // Runs once for this object, so Larry always starts out standing.
    if (m_ResetSitting)
    {
      m_ResetSitting = false;
      GameVariables.GetInstance().UpdateBool(eGameVariable.SittingInCabaret,
					     false);
      m_InRangeObjects.SetActive(false);
    }

    if (GameVariables.GetInstance().GetBool(eGameVariable.SittingInCabaret))
    {
      m_InRangeObjects.SetActive(true);
    } else
    {
      m_InRangeObjects.SetActive(false);
    }
  }

  public bool SitBlockInput(GameObject hitObject, eVerbState verbState)
  {
    // Returns true when the click was used up; a null hitObject with any verb but Walk returns
    // false.
    if (GameVariables.GetInstance().GetBool(
			          eGameVariable.SittingInCabaret))
    {
      if (verbState == eVerbState.Walk)
      {
	StandFromChair();
	return true;
      } else
      {
	// Look and Say, and any verb on Larry or on objects tagged ForLarrySitting, still pass
	// through.
	if (hitObject != null &&
	    hitObject.tag != "Larry" &&
	    hitObject.tag != "ForLarrySitting" &&
	    verbState != eVerbState.Look &&
	    verbState != eVerbState.Say)
	{
	  GameManager.GetInstance().DoVerbOverrideBase(m_SitBlockDialogue);
	  return true;
	}
      }
    }
    return false;
  }
  
  private void StandFromChair()
  {
    GameManager.GetInstance().DoVerbOverrideBase(m_StandDialogue);
  }

}
