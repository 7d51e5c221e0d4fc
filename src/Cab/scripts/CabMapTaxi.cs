/*
 * Moves a taxi on the cab map around a loop of path nodes sorted by name. Update first places the
 * taxi at the node matching the scene it came from. Once StartDriving picks a target, the taxi
 * drives one leg at a time: ContinuePath sets up each leg and advances m_StartIndex, and Update
 * lerps the position and calls ContinuePath again until the target is reached. Partway along, the
 * drive pauses on a road sign with input unblocked and resumes when the sign closes. On arrival it
 * loads Room200Taxi, unless the ride is drunk.
 */
using UnityEngine;

public class CabMapTaxi : MonoBehaviour
{
	/// <summary>
	/// World units per second; a leg 20 units long takes 2 s.
	/// </summary>
	private const float m_DriveSpeed = 10.0f;
	public GameObject m_CabMapMenuPrefab = null;
	public Animation m_MeterHandle;
	public GameObject m_MoveTaxi = null;
	public GameObject m_TaxiBack = null;
	public GameObject m_TaxiFront = null;
	public GameObject m_TaxiSide = null;
	public GameObject m_PathObjects = null;
	private CabMapPathObject[] m_PathArray = null;
	public GameObject m_RoadSignDisplay = null;
	public GameObject m_RoadSignPrefab = null;
	private CabMapRoadSign m_RoadSign = null;
	public AudioSource m_SFXIdle = null;
	public AudioSource m_SFXDrive = null;
	public AudioSource m_SFXSignOn = null;
	public AudioSource m_SFXSignOff = null;
	private bool m_Paused = false;
	private bool m_Driving = false;
	private bool m_Reverse = false;
	private bool m_Drunk = false;
	private Vector3 m_StartPosition = new Vector3();
	private Vector3 m_EndPosition = new Vector3();
	private float m_DriveTime = 0.0f;
	private float m_DriveCounter = 0.0f;
	/// <summary>
	/// -1 means no road sign is pending.
	/// </summary>
	private int m_RoadSignAtIndex = -1;
	private bool m_SetTaxi = true;
	/// <summary>
	/// Index of the node the current leg ends at, since ContinuePath advances it when a leg starts;
	/// on arrival it equals m_TargetIndex.
	/// </summary>
	private int m_StartIndex = -1;
	private int m_TargetIndex = -1;

	private void Start()
	{
		GameObject goClone = Instantiate(m_CabMapMenuPrefab) as GameObject;
		goClone.transform.parent = gameObject.transform.parent;
		goClone.GetComponent<CabMapMenu>().SetTaxiScript(this);

		goClone = Instantiate(m_RoadSignPrefab) as GameObject;
		goClone.transform.parent = gameObject.transform.parent;
		goClone.transform.position = new Vector3(0.0f,-23.0f,-40.0f);
		m_RoadSign = goClone.GetComponent<CabMapRoadSign>();
		m_RoadSignDisplay.SetActive(false);

		m_PathArray = m_PathObjects.GetComponentsInChildren<CabMapPathObject>();
		// sort them by names so we start at A and they move in alphabetical order to get to Z
		CabMapPathObject temp = null;
		// Each pass swaps any later, smaller name into slot i, so slot i ends with the smallest
		// remaining name.
		for (int i = 0; i < m_PathArray.Length; i++) {
			for (int j = 1; j < (m_PathArray.Length - i); j++) {
				if (m_PathArray[i].name.CompareTo(m_PathArray[i+j].name) > 0) {
					temp = m_PathArray[i];
					m_PathArray[i] = m_PathArray[i+j];
					m_PathArray[i+j] = temp;
				}
			}
		}
	}

	private void Update()
	{
		if (m_SetTaxi && GameVariables.GetInstance() != null) {
			m_SetTaxi = false;
			GameManager.GetInstance().ShowDefaultPointer(true);
			string location = GameVariables.GetInstance().GetString(eGameVariable.TaxiFromSceneName);
			if (location == string.Empty) { // quick test hook
				location = "Room100BarExterior";
				GameVariables.GetInstance().UpdateString(eGameVariable.TaxiFromSceneName,"Room100BarExterior");
			}
			// If no node matches, m_StartIndex stays -1 and the taxi is not moved.
			for (int i = 0; i < m_PathArray.Length; i++) {
				if (m_PathArray[i].m_DestinationName == location) {
					m_MoveTaxi.transform.position = m_PathArray[i].transform.position;
					m_StartIndex = i;
					m_TaxiBack.SetActive(false);
					m_TaxiFront.SetActive(false);
					m_TaxiSide.SetActive(true);
					break;
				}
			}
		}

		// Checked in order each frame: waiting on a sign, reaching the sign node, driving the leg,
		// starting the next leg, arriving.
		if (m_Driving) {
			if (m_Paused) {
				if (!m_RoadSign.IsShowing()) {
					m_Paused = false;
					m_RoadSignDisplay.SetActive(false);
					GameManager.GetInstance().BlockInput(true);
					m_SFXSignOff.Play();
					m_SFXDrive.Play();
				}
			} else if (m_RoadSignAtIndex != -1 && m_StartIndex == m_RoadSignAtIndex) {
				m_Paused = true;
				m_RoadSignAtIndex = -1;
				m_RoadSignDisplay.SetActive(true);
				m_RoadSign.ShowRoadSign();
				m_SFXSignOn.Play();
				m_SFXDrive.Pause();
				GameManager.GetInstance().BlockInput(false);
			} else if (m_DriveCounter < m_DriveTime) {
				float alpha = m_DriveCounter / m_DriveTime;
				if (alpha > 1.0f) { alpha = 1.0f; } 
				m_MoveTaxi.transform.position = Vector3.Lerp(m_StartPosition, m_EndPosition, alpha);
				m_DriveCounter += Time.deltaTime;
			} else if (m_TargetIndex != m_StartIndex) {
				ContinuePath();
			} else {
				m_Driving = false;
				// A drunk ride stops here with the drive sound still playing and no scene load.
				if (!m_Drunk) {
					m_SFXDrive.Stop();
					GameManager.GetInstance().LoadScene("Room200Taxi");
				}
			}
		}
	}

	public void StartDriving(string sceneName, bool drunk = false)
	{
		m_Reverse = false;
		m_Drunk = drunk;
		// An empty or unmatched scene name leaves the taxi idle.
		if (sceneName != string.Empty) {
			for (int i = 0; i < m_PathArray.Length; i++) {
				if (m_PathArray[i].m_DestinationName == sceneName) {
					m_Driving = true;
					m_TargetIndex = i;
					// A target exactly one node ahead is reached backwards, the long way round.
					// Every other target, including the start node itself, is reached going
					// forwards.
					if (m_TargetIndex - m_StartIndex == 1) {
						m_Reverse = true;
					}
					m_MeterHandle.animation.Play("MeterHandle_DOWN");
					// Drunk rides skip the input block and schedule no road sign.
					if (!m_Drunk) {
						GameManager.GetInstance().BlockInput(true);
						if (!m_Reverse) {
							// Examples with 12 nodes: the same node from 3 gives 3 + 6 = 9. From 2
							// to 8 gives 2 + 3 = 5. From 8 to 3 the distance is 12 - 8 + 3 + 1 =
							// 8, so the sign index is 8 + 4 = 12, wrapped to 0.
							if (m_TargetIndex == m_StartIndex) {
								m_RoadSignAtIndex = m_StartIndex + (m_PathArray.Length/2);
							} else if (m_TargetIndex > m_StartIndex) {
								m_RoadSignAtIndex = m_StartIndex + ((m_TargetIndex - m_StartIndex) / 2);
							} else {
								int distance = m_PathArray.Length - m_StartIndex + m_TargetIndex + 1;	// +1 is because it should take ~12 steps and not ~11
								m_RoadSignAtIndex = m_StartIndex + (distance / 2);
							}
							if (m_RoadSignAtIndex >= m_PathArray.Length) {
								m_RoadSignAtIndex = m_RoadSignAtIndex - m_PathArray.Length;
							}
						} else {
							// Going backwards with 12 nodes, the sign sits (12 - 1) / 2 = 5 nodes
							// back, so from 4 it is -1, wrapped to 11.
							int distance = (m_PathArray.Length - 1) / 2;
							m_RoadSignAtIndex = m_StartIndex - distance;
							if (m_RoadSignAtIndex < 0) {
								m_RoadSignAtIndex = m_PathArray.Length + m_RoadSignAtIndex;
							}
						}
					}
					ContinuePath();
					m_SFXDrive.Play();
					break;
				}
			}
		}
	}

	private void ContinuePath()
	{
		int nextIndex = 0;
		if (!m_Reverse) {
			nextIndex = m_StartIndex + 1;
			if (nextIndex >= m_PathArray.Length) {
				nextIndex = 0;
			}
		} else {
			nextIndex = m_StartIndex - 1;
			if (nextIndex < 0) {
				nextIndex = m_PathArray.Length - 1;
			}
		}
		m_StartPosition = m_PathArray[m_StartIndex].transform.position;
		m_EndPosition = m_PathArray[nextIndex].transform.position;
		m_DriveTime = Vector3.Distance(m_StartPosition, m_EndPosition) / m_DriveSpeed;
		m_DriveCounter = 0.0f;
		if (!m_Reverse) {
			m_StartIndex++;
			if (m_StartIndex >= m_PathArray.Length) {
				m_StartIndex = 0;
			}
		} else {
			m_StartIndex--;
			if (m_StartIndex < 0) {
				m_StartIndex = m_PathArray.Length - 1;
			}
		}

		// Picks the sprite from the main direction. Right mirrors the side view with x scale -1,
		// left restores scale 1, up shows the back and down the front. If no test passes, the
		// previous sprite stays.
		Vector3 directionVector = (m_EndPosition - m_StartPosition).normalized;
		if (directionVector.x > 0.5f) {
			m_TaxiBack.SetActive(false);
			m_TaxiFront.SetActive(false);
			m_TaxiSide.SetActive(true);
			if (m_TaxiSide.transform.localScale.x > 0.0f) {
				m_TaxiSide.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
			}
		} else if (directionVector.x < -0.5f) {
			m_TaxiBack.SetActive(false);
			m_TaxiFront.SetActive(false);
			m_TaxiSide.SetActive(true);
			if (m_TaxiSide.transform.localScale.x < 0.0f) {
				m_TaxiSide.transform.localScale = Vector3.one;
			}
		} else if (directionVector.y > 0.5f) {
			m_TaxiBack.SetActive(true);
			m_TaxiFront.SetActive(false);
			m_TaxiSide.SetActive(false);
		} else if (directionVector.y < -0.5f) {
			m_TaxiBack.SetActive(false);
			m_TaxiFront.SetActive(true);
			m_TaxiSide.SetActive(false);
		}
	}
}
