/*
 * Runs the buffet close-up's hidden-object win. A hot sauce prize panel is created off to the
 * side. The close-up disables itself if the hot sauce is no longer in the scene. When
 * HiddenObjects reports a win, input is blocked and the prize is revealed 0.75 s later with a
 * sound and dialogue.
 */
using UnityEngine;

public class BuffetCloseUpHiddenObjects : MonoBehaviour
{
	public GameObject m_HotSauceInScene = null;
	public GameObject m_HotSaucePrizePrefab = null;
	private UIBistateInteractivePanel m_HotSaucePrize = null;
	public GameObject m_WinDialogue = null;
	public AudioSource m_SFXWin = null;
	private bool m_CheckHotSauce = true;

	private void Start()
	{
		GameObject goClone = Instantiate(m_HotSaucePrizePrefab, new Vector3(0.0f,-30.0f,0.0f), Quaternion.identity) as GameObject;
		m_HotSaucePrize = goClone.GetComponent<UIBistateInteractivePanel>();
	}

	private void Update()
	{
		if (m_CheckHotSauce && InventoryManager.GetInstance() != null) {
			m_CheckHotSauce = false;
			if (!InventoryManager.GetInstance().IsItemState(eInventoryItem.HotSauce, eInventoryItemState.InScene)) {
				m_HotSauceInScene.SetActive(false);
				gameObject.SetActive(false);
			}
		}
		// Polled every frame; each frame TriggerWin returns true schedules another ShowHotSauce.
		if (HiddenObjects.GetInstance().TriggerWin()) {
			GameManager.GetInstance().BlockInput(true);
			Invoke ("ShowHotSauce", 0.75f);
		}
	}

	private void ShowHotSauce()
	{
		m_HotSauceInScene.SetActive(false);
		m_SFXWin.Play();
		m_HotSaucePrize.Reveal();
		m_HotSaucePrize.transform.position = new Vector3(0.0f,0.0f,-30.0f);
		GameManager.GetInstance().DoVerbOverrideBase(m_WinDialogue);
		GameManager.GetInstance().BlockInput(false);
	}

	private void HideHotSauce()
	{
		m_HotSaucePrize.Hide();
	}
}
