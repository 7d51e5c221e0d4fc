/*
 * Adds the elevator panel beside this object. When all four floor prefabs are set, it polls the
 * panel's ElevatorMenu each frame until a floor is chosen. That floor is then stored in
 * CurrentHotelFloor, the matching prefab is spawned and the coveralls are shown or hidden, all a
 * single time. ShowPanel and HidePanel only reveal or hide the panel.
 */
using UnityEngine;

/// <summary>
///  Place on ElevatorPanel location.
///    For Act1Casino.unity
///      Move to ReceptionPanel
/// </summary>
public class CasinoElevator : MonoBehaviour
{
  public GameObject m_ElevatorPanelPrefab;
  public GameObject m_ExitDialogue;
  public GameObject m_Floor3Prefab;
  public GameObject m_Floor5Prefab;
  public GameObject m_Floor6Prefab;
  public GameObject m_Floor7Prefab;
  public GameObject m_Coveralls;

  private bool m_SetupFloorNumber;
  private UIBistateInteractivePanel m_Panel;

  private void Start()
  {
    GameObject go = Instantiate(m_ElevatorPanelPrefab) as GameObject;
    // Placed under this object's parent, at its origin with unit scale.
    go.transform.parent = gameObject.transform.parent;
    go.transform.localPosition = Vector3.zero;
    go.transform.localScale = Vector3.one;

    m_Panel = go.GetComponent<UIBistateInteractivePanel>();

    if (m_ExitDialogue != null)
    {
      go.GetComponent<ElevatorMenu>().SetExitDialogue(m_ExitDialogue);
    }

    if (m_Floor3Prefab != null &&
	m_Floor5Prefab != null &&
	m_Floor6Prefab != null &&
	m_Floor7Prefab != null)
    {
      // Floor selection is handled only if every floor prefab is assigned.
      m_SetupFloorNumber = true;
    } else
    {
      m_SetupFloorNumber = false;
    }
  }

  private void Update()
  {
    if (GameVariables.GetInstance() == null ||
	InventoryManager.GetInstance() == null)
    {
      return;
    }

    if (m_SetupFloorNumber)
    {
      int selectedFloorNumber = m_Panel.gameObject.GetComponent<ElevatorMenu>().
	GetCurrentFloor();

      // Zero or less means no floor yet; the first positive value ends the polling, even for a
      // floor number with no prefab below.
      if (selectedFloorNumber > 0)
      {
	m_SetupFloorNumber = false;
	GameVariables.GetInstance().UpdateInt(
		    eGameVariable.CurrentHotelFloor, 
		    selectedFloorNumber);

	GameObject spawnPrefab = null;

	switch (selectedFloorNumber)
	{
	case 3:
	  spawnPrefab = m_Floor3Prefab;
	  break;
	case 5:
	  spawnPrefab = m_Floor5Prefab;
	  break;
	case 6:
	  spawnPrefab = m_Floor6Prefab;
	  break;
	case 7:
	  spawnPrefab = m_Floor7Prefab;
	  break;
	default:
	  break;
	}

	if (spawnPrefab != null)
	{
	  // Spawned at a fixed world point, then scaled to half width and height.
	  GameObject go = Instantiate(spawnPrefab, 
				      new Vector3(0f, 6f, -12f), 
				      Quaternion.identity) as GameObject;
	  go.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
	}

	if (m_Coveralls != null)
	{
	  // The coveralls appear only on floor 7, and only while they are still in the scene.
	  if (selectedFloorNumber == 7 &&
	      InventoryManager.GetInstance().
	      IsItemState(eInventoryItem.Coveralls, 
			  eInventoryItemState.InScene))
	  {
	    m_Coveralls.SetActive(true);
	  } else
	  {
	    m_Coveralls.SetActive(false);
	  }
	}
      }      
    }
  }

  private void ShowPanel()
  {
    m_Panel.Reveal();
  }

  private void HidePanel()
  {
    m_Panel.Hide();
  }

}
