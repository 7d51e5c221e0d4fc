/*
 * Fills a scroll list with one button for each entry in the shared resolution list; choosing a
 * button copies its text onto resButton and hides this object.
 */
using UnityEngine;

public class SelectResolution : MonoBehaviour 
{
    public UIButton resButton;
    public UIScrollList m_SceneScrollList;
    public GameObject m_SceneButtonPrefab;

	void Start () 
    { 
        int n = 0;
        for (n = 0; n < ResolutionList.GetInstance().m_ResolutionsList.Count; n++)
            {
                GameObject buttonObject = (GameObject)Instantiate(m_SceneButtonPrefab);
                UIListButton resolutionButton = buttonObject.GetComponent<UIListButton>();
                resolutionButton.AddValueChangedDelegate(ChooseResolution);
	            
                resolutionButton.Text = ResolutionList.GetInstance().m_ResolutionsList[n];
                Debug.Log(resolutionButton.Text);
                // Data holds the resolution string that ChooseResolution reads back.
                resolutionButton.Data = resolutionButton.Text;
                m_SceneScrollList.AddItem(buttonObject);
            }
	}

	void ChooseResolution(IUIObject obj)
    { 
        // The cast expects the clicked object to be one of the list buttons built in Start.
        resButton.Text = ((IEZDragDrop)obj).Data.ToString();
        gameObject.SetActive(false); 

	}
}
