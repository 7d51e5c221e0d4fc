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
                UIListButton sceneButton = buttonObject.GetComponent<UIListButton>();
                sceneButton.AddValueChangedDelegate(LoadScene);
	            
                sceneButton.Text = ResolutionList.GetInstance().m_ResolutionsList[n];
                Debug.Log(sceneButton.Text);
                sceneButton.Data = sceneButton.Text;
                m_SceneScrollList.AddItem(buttonObject);
            }
	}

	void LoadScene(IUIObject obj)
    { 
        resButton.Text = ((IEZDragDrop)obj).Data.ToString();
        gameObject.SetActive(false); 

	}
}
