using UnityEngine;

// Main Menu (For desktop versions)
public class MainMenu : MonoBehaviour 
{	
	public UIButton m_NewButton;
	public UIButton m_TutorialButton;
	public GameObject m_QuitButton = null;
	public UIStateToggleBtn m_facebook;
	public UIStateToggleBtn m_twitter;

	public static MainMenu m_Instance = null;
	
	void Awake()
	{
		if( m_Instance == null ) 
		{
			m_Instance = this;
		}
		else 
		{
			Destroy( gameObject );
			Debug.LogWarning( "Tried to create another MainMenu" );
		}
	}
	
	public static MainMenu GetInstance()
	{
		return m_Instance;
	}
	
	// Use this for initialization
	void Start () 
	{
		#if !UNITY_EDITOR
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		#endif
		
		GameManager.GetInstance().HidePointer(false);
		
		GameManager.GetInstance().SetupButtonTransitions(gameObject);
		GameManager.GetInstance().SetSceneState(eSceneState.TransitionIn);
		
		checkInternetConnection();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( GameManager.GetInstance().HighlightTutorial() )
		{
			// Pulse the tutorial button
			if ( m_TutorialButton.controlState == UIButton.CONTROL_STATE.NORMAL )
			{
				float scale = Mathf.PingPong ( (Time.time)*m_Speed, m_Scale);
				m_TutorialButton.transform.localScale = new Vector3(1.0f + scale, 1.0f + scale, 1.0f);
			}
		}
		else if ( GameManager.GetInstance().HighlightNewGame() )
		{
			// Pulse the new button
			if ( m_NewButton.controlState == UIButton.CONTROL_STATE.NORMAL )
			{
				float scale = Mathf.PingPong ( (Time.time)*m_Speed, m_Scale);
				m_NewButton.transform.localScale = new Vector3(1.0f + scale, 1.0f + scale, 1.0f);
			}
		}
		if(tw && Input.GetMouseButtonDown(0))
		{
			InvokeRepeating("checkIfConnectedTwitter",0.0f,0.5f);
			GameManager.GetInstance().BlockInput(false);
            tw = false;
		}
		if(fb && Input.GetMouseButtonDown(0))
		{
			InvokeRepeating("checkIfConnectedFacebook",0.0f,0.5f);
			GameManager.GetInstance().BlockInput(false);
            fb = false;
		}
	}
	private void New()
	{
		GameManager.GetInstance().DisableHighlightNewGame();
		GameManager.GetInstance().LoadScene("AgeVerification");
	}
	
	private void Load()
	{
		SaveLoadMenu.GetInstance().gameObject.GetComponent<UIBistateInteractivePanel>().Reveal();
		SaveLoadMenu.GetInstance().ShowForLoad();
	}
	
	private void Options()
	{
		OptionsMenu.GetInstance().gameObject.GetComponent<UIBistateInteractivePanel>().Reveal();
	}

	private void Tutorial()
	{
		GameManager.GetInstance().LoadScene("Tutorial");
	}
	
	private void Credits()
	{
		GameManager.GetInstance().LoadScene("Credits");
	}
	
	private void Quit()
	{
		Application.Quit();
	}

	void Languages()
	{
		LanguageMenu.GetInstance().gameObject.GetComponent<UIBistateInteractivePanel>().Reveal();
	}
	
	void Facebook()
    {
		
		m_facebook.SetToggleState(m_facebook.GetStateIndex(m_facebook.StateName)-1);
		
        if(SocialManager.instance.IsInternetConnected() == true)
        {
			
            if(m_facebook.StateName == "Off")
            {
                m_facebook.SetToggleState("Off");
                return;
            }
			
            if(m_facebook.StateName == "On")
            {
            	if(SocialManager.instance.Facebook_isBinded() == false)
            	{
					Screen.showCursor = true;
					Screen.lockCursor = false;
					connectTimeLeft = 2.0f;
					fb = true;
					tw = false;
            		GameManager.GetInstance().BlockInput(true);
            		m_facebook.SetToggleState("Off");
            		SocialManager.instance.LogIn(SocialManager.Platform.Facebook);
				}
            }
            else if(m_facebook.StateName == "Connect")
            {
                if(SocialManager.instance.Facebook_isBinded() == true)
                {
                    SocialManager.instance.LogOut(SocialManager.Platform.Facebook);
                    m_facebook.SetToggleState("On");
                }
            }
        }
        else
        {
            m_facebook.SetToggleState("On");
        }
    }

    void Twitter()
    {
		m_twitter.SetToggleState(m_twitter.GetStateIndex(m_twitter.StateName)-1);
        if(SocialManager.instance.IsInternetConnected() == true)
        {
            if(m_twitter.StateName == "Off")
            {
                m_twitter.SetToggleState("Off");
                return;
            }
            if(m_twitter.StateName == "On")
            {
				Debug.Log("FF");
                if(SocialManager.instance.Twitter_isBinded() == false)
                {
            		 Screen.showCursor = true;
					 Screen.lockCursor = false;
					 connectTimeLeft = 2.0f;
					 tw = true;
					 fb = false;
            		GameManager.GetInstance().BlockInput(true);

                    SocialManager.instance.log = "check";
                    m_twitter.SetToggleState("Off");
            		 SocialManager.instance.LogIn(SocialManager.Platform.Twitter);
                }
            }
            else if(m_twitter.StateName == "Connect")
            {
                if(SocialManager.instance.Twitter_isBinded() == true)
                {
                    SocialManager.instance.LogOut(SocialManager.Platform.Twitter);
                    m_twitter.SetToggleState("On");
                }
                else
                {
                    m_twitter.SetToggleState("On");
                }
            }
        }
        else
        {
            m_twitter.SetToggleState("On");
        }
    }
	void OnApplicationPause(bool b)
	 {
		 Debug.Log("Pause "+b);
	 }
    void checkInternetConnection()
    {
       if(SocialManager.instance.IsInternetConnected() == false)
		 {
		 	m_facebook.SetToggleState("On");
			m_twitter.SetToggleState("On");
		 }
		 else
		 {
		 	m_facebook.SetToggleState("On");
			m_twitter.SetToggleState("On");
		 	if(SocialManager.instance.Facebook_isBinded() == true)
		 		m_facebook.SetToggleState("Connect");
		 	if(SocialManager.instance.Twitter_isBinded() == true)
					m_twitter.SetToggleState("Connect");
		 }
    }


	void checkIfConnectedFacebook()
	{
		Screen.showCursor = true;
		Screen.lockCursor = false;
		if(SocialManager.instance.Facebook_isBinded() == true)
		{
			m_facebook.SetToggleState("Connect");
			CancelInvoke("checkIfConnectedFacebook");
			Screen.showCursor = false;
			Screen.lockCursor = false;
		}
		else
		{
			connectTimeLeft-=0.4f;
			if((connectTimeLeft)<=0)
			{
				m_facebook.SetToggleState("On");
				CancelInvoke("checkIfConnectedFacebook");
				Screen.showCursor = false;
				Screen.lockCursor = false;
			}
		}
	}
	
	void checkIfConnectedTwitter()
	{
		Debug.Log("Gg");
		Screen.showCursor = true;
		Screen.lockCursor = false;	
		if(SocialManager.instance.Twitter_isBinded() == true)
		{
			m_twitter.SetToggleState("Connect");
			CancelInvoke("checkIfConnectedTwitter");
			Screen.showCursor = false;
			Screen.lockCursor = false;
		}
		else
		{
			connectTimeLeft-=0.4f;
			if((connectTimeLeft)<=0)
			{
				Debug.Log("Koniec");
				m_twitter.SetToggleState("On");
				CancelInvoke("checkIfConnectedTwitter");
				Screen.showCursor = false;
				Screen.lockCursor = false;
			}
		}
	}
	
	void check()
	{
		Debug.Log("check");
		if(SocialManager.instance.Twitter_isBinded() == true)
		{
			m_twitter.SetToggleState("Connect");
			Debug.Log("F");
			CancelInvoke("check");
		}
		else
		{
			m_twitter.SetToggleState("On");
			CancelInvoke("check");
		}
	}

	
	void GameSceneList()
	{
		GameManager.GetInstance().LoadScene("GameSceneList");
	}
	
	private float connectTimeLeft;
	private bool fb,tw;
	private float m_Speed = 0.15f;
	private float m_Scale = 0.05f;
}
