using UnityEngine;

// this MonoBehavior controls the functionality of the verb menu toggle.

public class VerbMenuToggle: MonoBehaviour
{
	private static VerbMenuToggle m_Instance;

	private UIButton m_Button;

	//-------------------------------------------------------------------------------------------
	// there can be only one VerbMenuToggle, but have it be accessible to all scripts
	private void Awake()
	{
		// Exists only with touch input, so on other input GetInstance stays null and callers must
		// check for it. GameManager's instance has to be set before this Awake runs.
		if (GameManager.GetInstance().ForTouchInput())
		{
			if (m_Instance == null)
				m_Instance = this;
			else
			{
				Destroy(this.gameObject);
				Debug.LogWarning("Tried to create another VerbMenuToggle.");
			}
			m_Button = gameObject.GetComponent<UIButton>();
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	//-------------------------------------------------------------------------------------------
	// allow others to access the VerbMenuToggle
	public static VerbMenuToggle GetInstance()
	{
		return m_Instance;
	}

	private void Start()
	{
		GameManager.GetInstance().SetupButtonTransitions(this.gameObject);
		GameManager.GetInstance().SetupButtonSFX(this.gameObject);
	}

	public void SetButtonIcon(Texture2D verbIcon)
	{
		m_Button.renderer.material.mainTexture = verbIcon;
	}

	public void Hide(bool hide)
	{

		// A request to show is turned into a hide while the default pointer is showing or a text
		// display is active. Requests to hide are always honored.
		if(!hide)
		{
			if(CustomPointer.GetInstance().IsShowingDefault() || TextDisplay.GetInstance().IsActive())
			{
				hide = true;
			}
		}

		this.gameObject.SetActive(!hide);
	}
}
