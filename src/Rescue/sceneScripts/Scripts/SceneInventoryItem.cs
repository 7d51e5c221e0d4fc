/*
 * Once InventoryManager exists, hides this pickable scene object and shows its optional
 * replacement when the inventory marks the item as no longer in the scene. The pick-up sound plays
 * only when that happens after the first frame.
 */
using UnityEngine;

public class SceneInventoryItem : MonoBehaviour
{
	public eInventoryItem m_ItemID;
	public GameObject m_ReplacementObject;

	private bool m_SetScene = true;

	void Update()
	{
		if (InventoryManager.GetInstance() != null)
			RemoveFromScene();

		m_SetScene = false;
	}
	
	void RemoveFromScene()
	{
		int itemIndex = (int)m_ItemID;
		
		if (InventoryManager.GetInstance().GetInventoryItemsList()[itemIndex].itemState != eInventoryItemState.InScene)
		{
			if (m_ReplacementObject != null)
				m_ReplacementObject.SetActive(true);

			gameObject.SetActive(false);

			// Don't play SFX if we're just reacting to the scene setting itself
			if (!m_SetScene)
				InventoryManager.GetInstance().m_SFXPickUp.Play();
		}
	}
}
