/*
 * Start creates a scrolling text display. ShowNames blocks input, fills the display with fixed
 * text, reveals its panel, starts scrolling with 0.005 and awards the plaque points.
 */
using UnityEngine;

public class BarInteriorPlaque : MonoBehaviour
{
	
	public GameObject m_ScrollingTextPrefab;
	private ScrollingTextDisplay m_ScrollingText;
	
	void Start()
	{
		GameObject newTextObj = GameObject.Instantiate(m_ScrollingTextPrefab) as GameObject;
		m_ScrollingText = newTextObj.GetComponent<ScrollingTextDisplay>();
	}
	
	private void ShowNames()
	{
		GameManager.GetInstance().BlockInput(true);
		
		m_ScrollingText.SetText("Kickstarter69");
		m_ScrollingText.gameObject.GetComponent<UIBistateInteractivePanel>().Reveal();
		m_ScrollingText.StartScrolling(0.005f);
        InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Look_at_the_Kickstarter_plaque_in_Leftys, 100);
	}
}
