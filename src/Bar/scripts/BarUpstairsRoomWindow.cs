/*
 * Shows the closed window at start. Once OpenWindow is called, it swaps to the open window after a
 * 0.875 s countdown run in Update.
 */
using UnityEngine;

public class BarUpstairsRoomWindow : MonoBehaviour
{
	public GameObject m_WindowClosed = null;
	public GameObject m_WindowOpen = null;
	private bool m_OpenWindow = false;
	private float m_OpenCountdown = 0.875f;

	private void Start()
	{
		m_WindowClosed.SetActive(true);
		m_WindowOpen.SetActive(false);
	}

	private void Update()
	{
		if (m_OpenWindow) {
			if (m_OpenCountdown > 0.0f) {
				m_OpenCountdown -= Time.deltaTime;
			} else {
				m_OpenWindow = false;
				m_WindowOpen.SetActive(true);
				m_WindowClosed.SetActive(false);
			}
		}
	}

	private void OpenWindow()
	{
		m_OpenWindow = true;
	}
}
