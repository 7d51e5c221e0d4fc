/*
 * Once at Start, moves the object to the left or right edge of the main camera's view at
 * mid-screen height, keeping its depth from the camera.
 */
using UnityEngine;


public class StickToEdge : MonoBehaviour
{
	public enum eEdgePosition { Left, Right }
	public eEdgePosition m_EdgePosition;
	
	void Start()
	{
		Camera cam = Camera.mainCamera;
		int offset = 0;
		
		int yPos = Screen.height / 2;
		
		float zPos = gameObject.transform.position.z - cam.transform.position.z;
		
		if (m_EdgePosition == eEdgePosition.Right)
			offset = Screen.width;
		
		Vector3 screenPos = new Vector3(offset, yPos, zPos);
		Vector3 midPoint = cam.ScreenToWorldPoint(screenPos);
		gameObject.transform.position = midPoint;
	}
}
