/*
 * Links a glop object to a hidden-object slot taken from its name. It deactivates itself if that
 * slot is inactive. On Remove it plays a sound, removes the slot and hides its parent.
 */
using UnityEngine;

public class BuffetCloseUpGlop : MonoBehaviour
{
	public AudioSource m_SFXPickUp = null;
	private int m_GlopIndex = 0;
	private bool m_CheckGlop = true;

	private void Start()
	{
		char[] asciiChar = new char[1];
		asciiChar[0] = gameObject.name[4];
		// The fifth character of the name minus 'A' gives the slot: a 'C' there yields 67 - 65 =
		// 2.
		m_GlopIndex = System.Text.Encoding.ASCII.GetBytes(asciiChar)[0] - 65; // starts at ascii A
	}

	private void Update()
	{
		if (m_CheckGlop && HiddenObjects.GetInstance() != null) {
			m_CheckGlop = false;
			if (!HiddenObjects.GetInstance().IsHiddenObjectActive(m_GlopIndex)) {
				gameObject.SetActive(false);
			}
		}
	}

	private void Remove()
	{
		m_SFXPickUp.Play();
		HiddenObjects.GetInstance().RemoveObject(m_GlopIndex);
		gameObject.transform.parent.gameObject.SetActive(false);
	}
}
