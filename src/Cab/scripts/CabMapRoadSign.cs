/*
 * Shows one road sign button chosen at random, with text from a cycling counter, and reveals the
 * panel. After 4 s it hides the panel again unless it is already hidden.
 */
using UnityEngine;

public class CabMapRoadSign : MonoBehaviour
{
	public UIBistateInteractivePanel m_RoadSignPanel = null;
	public UIButton[] m_RoadSigns = null;

	private void Awake()
	{
		FontManager.m_instance.setChildren( gameObject );
	}

	private void Start()
	{
		m_RoadSigns[0].gameObject.SetActive(false);
		m_RoadSigns[1].gameObject.SetActive(false);
		m_RoadSigns[2].gameObject.SetActive(false);
		m_RoadSigns[3].gameObject.SetActive(false);
	}

	public void ShowRoadSign()
	{
		int roadSignCount = GameVariables.GetInstance().GetInt(eGameVariable.RoadSignCount);
		// A count of 0 gives entry 172; with the wrap at 39 below, entries 172 to 211 are used in
		// turn.
		string roadSignText = "<stringid:13," + (172 + roadSignCount) + ">"; //crazy magic numbers, that's the entries for sign dialogue

		int roadSignIndex = UnityEngine.Random.Range(0, m_RoadSigns.Length);

		for (int i = 0; i < m_RoadSigns.Length; i++) {
			if (i == roadSignIndex) {
				m_RoadSigns[i].gameObject.SetActive(true);
				m_RoadSigns[i].Text = roadSignText;
			} else {
				m_RoadSigns[i].gameObject.SetActive(false);
			}
		}

		if (roadSignCount >= 39) {
			GameVariables.GetInstance().UpdateInt(eGameVariable.RoadSignCount, 0);
		} else {
			GameVariables.GetInstance().UpdateInt(eGameVariable.RoadSignCount, roadSignCount + 1);
		}

		m_RoadSignPanel.Reveal();
		Invoke("Hide", 4.0f);
	}

	private void Hide()
	{
		// Skips hiding if the panel was already closed during the 4 s.
		if (IsShowing()) {
			m_RoadSignPanel.Hide();
		}
	}

	public bool IsShowing()
	{
		return m_RoadSignPanel.IsShowing;
	}
}
