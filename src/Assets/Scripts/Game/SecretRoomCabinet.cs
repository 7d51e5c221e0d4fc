/*
 * Sets the cabinet doors open or closed once from the locked flag, and on Unlock plays the open
 * sound and swaps to the open doors half a second later.
 */
using UnityEngine;

public class SecretRoomCabinet : MonoBehaviour
{
	public GameObject m_CabinetDoorsClosed;

	public GameObject m_CabinetDoorsOpen;

	public AudioSource m_SFXOpen;

	private bool m_CheckCabinet = true;

	private void Update()
	{
		// Runs only on the first frame where GameVariables exists; the flag is cleared before the
		// doors are set.
		if (this.m_CheckCabinet && GameVariables.GetInstance() != null)
		{
			this.m_CheckCabinet = false;
			if (GameVariables.GetInstance().GetBool(eGameVariable.SexCabinetLocked))
			{
				this.m_CabinetDoorsClosed.SetActive(true);
				this.m_CabinetDoorsOpen.SetActive(false);
			}
			else
			{
				this.m_CabinetDoorsClosed.SetActive(false);
				this.m_CabinetDoorsOpen.SetActive(true);
			}
		}
	}

	private void Unlock()
	{
		this.m_SFXOpen.Play();
		// The delay lets the open sound start before the door objects swap.
		base.Invoke("OpenCabinet", 0.5f);
	}

	private void OpenCabinet()
	{
		this.m_CabinetDoorsClosed.SetActive(false);
		this.m_CabinetDoorsOpen.SetActive(true);
	}
}
