/*
 * Runs this object's verb override through GameManager when DoVerbOverride is invoked.
 */
using UnityEngine;

public class SpecificVerbOverride : MonoBehaviour
{
	private void DoVerbOverride()
	{
		GameManager.GetInstance().DoVerbOverrideBase(base.gameObject);
	}
}
