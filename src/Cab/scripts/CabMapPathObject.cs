/*
 * Marks a cab map path node with the scene name it stands for.
 */
using UnityEngine;

public class CabMapPathObject : MonoBehaviour
{
	public string m_DestinationName = string.Empty;
}
