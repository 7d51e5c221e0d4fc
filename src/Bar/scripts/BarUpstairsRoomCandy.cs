/*
 * Re-runs this object's own verb override through GameManager to continue its dialogue.
 */
using UnityEngine;

public class BarUpstairsRoomCandy : MonoBehaviour
{
	private void ContinueDialogue()
	{
		GameManager.GetInstance().DoVerbOverrideBase(gameObject);
	}
}
