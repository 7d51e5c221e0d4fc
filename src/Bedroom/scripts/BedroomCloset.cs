/*
 * Toggles the closet's open-door object, which starts hidden, and plays the matching open or close
 * sound.
 */
using UnityEngine;

public class BedroomCloset : MonoBehaviour
{
	public GameObject m_ClosetDoorOpen = null;
	public AudioSource m_SFXOpen = null;
	public AudioSource m_SFXClose = null;

	private void Start()
	{
		m_ClosetDoorOpen.SetActive(false);
	}

	private void Open()
	{
		m_ClosetDoorOpen.SetActive(true);
		m_SFXOpen.Play();
	}

	private void Close()
	{
		m_ClosetDoorOpen.SetActive(false);
		m_SFXClose.Play();
	}
}
