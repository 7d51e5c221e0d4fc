/*
 * On the first frame GameVariables exists, shows or hides the lamp glow once, based on the LampOn
 * variable; TurnOn and TurnOff set the glow directly.
 */
using UnityEngine;

public class BedroomLamp : MonoBehaviour
{
	public GameObject m_LampGlow = null;
	private bool m_CheckLamp = true;

	private void Update()
	{
		if (m_CheckLamp && GameVariables.GetInstance() != null) {
			m_CheckLamp = false;
			if (GameVariables.GetInstance().GetBool(eGameVariable.LampOn)) {
				TurnOn();
			} else {
				TurnOff();
			}
		}
	}

	private void TurnOn()
	{
		m_LampGlow.SetActive(true);
	}

	private void TurnOff()
	{
		m_LampGlow.SetActive(false);
	}
}
