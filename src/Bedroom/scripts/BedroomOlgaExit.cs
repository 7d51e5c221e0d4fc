/*
 * StartExit walks the player to this object; FinishExit blocks input and sends the player to the
 * exit object.
 */
using UnityEngine;

public class BedroomOlgaExit : MonoBehaviour
{
	public GameObject m_Exit = null;

	private void StartExit()
	{
		PlayerController.GetInstance().GoToInteractWithObject(gameObject);
	}

	private void FinishExit()
	{
		GameManager.GetInstance().BlockInput(true);
		PlayerController.GetInstance().GoToInteractWithObject(m_Exit);
	}
}
