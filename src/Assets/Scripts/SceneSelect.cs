using UnityEngine;

// This script is used to list all of the scene names in a scene so we can jump to any scene during testing.
// Needs prefab referenced, the prefab needs a UIListButton so that buttons will be created on Start().

public class SceneSelect : MonoBehaviour 
{
    public UIScrollList m_SceneScrollList;
    public GameObject m_SceneButtonPrefab;

	void Start () 
    {
        int buttonCount = 0;
        foreach (string item in SceneList.GetInstance().m_SceneNamesList)
        {
            GameObject go = Instantiate (m_SceneButtonPrefab) as GameObject;
            UIListButton button = go.GetComponent<UIListButton>();

            button.AddValueChangedDelegate(LoadScene);
            button.Text = item;
            // Data stores the position in m_SceneNamesList, which LoadScene uses to look up the
            // name. The list must keep its order between Start and any click.
            button.Data = buttonCount++;

            m_SceneScrollList.AddItem(go);
        }	
	}

    void LoadScene (IUIObject obj)
    {
        int buttonClickedIndex = (int)((IEZDragDrop)obj).Data;

        AudioManager.GetInstance().FadeOutAll();

        GameManager.GetInstance().LoadScene(SceneList.GetInstance().m_SceneNamesList[buttonClickedIndex]);

        UIButton button = (UIButton) obj;
        // Greys out the clicked button after the load has been requested.
        button.Color = new Color(.75f, .75f, .75f, .5f);
    }
}
