/*
 * Runs the language selection menu: seven toggle buttons show which language is active, and
 * picking another opens a confirmation popup. Start fills the toggle table, sets up the slide
 * transitions and then marks the current language On and every other Off. Confirming with
 * RestartGame applies the pending language, turns on voiced subtitles for non-English choices,
 * destroys the GameManager object and reloads the Startup scene. Preferences are saved whenever
 * the panel is dismissed.
 */
using UnityEngine;

public class LanguageMenu : MonoBehaviour {

	private static LanguageMenu m_Instance;

    public UIStateToggleBtn m_English = null;
    public UIStateToggleBtn m_Polish = null;
    public UIStateToggleBtn m_French = null;
    public UIStateToggleBtn m_Spanish = null;
    public UIStateToggleBtn m_Italian = null;
    public UIStateToggleBtn m_Russian = null;
    public UIStateToggleBtn m_German = null;
    public UIButton m_popUp;
    public SpriteText m_question;
    public UIButton m_ok;
    public UIButton m_not;
	
	/// <summary>
	/// Holds all seven toggles so changeToggleBtn can loop over them; the order here does not
	/// matter to that loop.
	/// </summary>
	private UIStateToggleBtn[] m_LangTab = new UIStateToggleBtn[7];
	
	/// <summary>
	/// The language chosen but not yet applied; RestartGame reads it after the popup is confirmed.
	/// </summary>
	private LocalizationManager.Language currentLanguage;
    


	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another LanguageMenu");
		}
	}
	
	public static LanguageMenu GetInstance()
	{
		return m_Instance;
	}


	// 	CONFIGURATION
	// -------------------------------------
	void Start()
	{
		// The table must be filled before setLanguage runs at the end of Start, because
		// changeToggleBtn reads every entry.
		m_LangTab[0] = m_Polish;
		m_LangTab[1] = m_French;
		m_LangTab[2] = m_Spanish;
		m_LangTab[3] = m_Italian;
		m_LangTab[4] = m_Russian;
		m_LangTab[5] = m_German;
        m_LangTab[6] = m_English;

        // Position it offscreen
        Vector3 offscreenPosition = new Vector3(0.0f, -30.0f, -46.0f);
        Vector3 onscreenPosition = new Vector3(0.0f, 0.0f, -46.0f);

        // Start the menu off-screen
        gameObject.transform.position = offscreenPosition;
        UIBistateInteractivePanel panel = gameObject.GetComponent<UIBistateInteractivePanel>();

        // Setup the onscreen to offscreen transition
        EZTransition anim = panel.Transitions.list[0];
        AnimParams param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
        param.easing = EZAnimation.EASING_TYPE.Linear;
        param.mode = EZAnimation.ANIM_MODE.From;
        param.vec = offscreenPosition;
        param.vec2 = onscreenPosition;
        anim.AddTransitionStartDelegate(TransitionStartDelegate);

        // Setup the offscreen to onscreen transition
        anim = panel.Transitions.list[2];
        param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
        param.easing = EZAnimation.EASING_TYPE.Linear;
        param.mode = EZAnimation.ANIM_MODE.From;
        param.vec = onscreenPosition;
        param.vec2 = offscreenPosition;
        anim.AddTransitionStartDelegate(TransitionStartDelegate);


        // Setup the standard transition SFX
        GameManager.GetInstance().SetupButtonTransitions(this.gameObject);
		GameManager.GetInstance().SetupButtonSFX(this.gameObject);




        // Marks the toggle of the language already in use, so the menu opens showing it.
        setLanguage(LocalizationManager.m_CurrentLanguage);
    }

    /// <summary>
    /// Pausing and pointer changes happen only in an in-game scene, but dismissing the menu saves
    /// preferences in any scene.
    /// </summary>
    private void TransitionStartDelegate(EZTransition transition)
    {
        // System
        if (GameManager.GetInstance().IsCurrentSceneInGame())
        {
            if (transition.name == "Bring In Forward")
            {
                PlayerController.GetInstance().PauseGame(true);
                GameManager.GetInstance().ShowDefaultPointer(true);
            }
            else if (transition.name == "Dismiss Forward")
            {
                PlayerController.GetInstance().PauseGame(false);
                GameManager.GetInstance().ShowDefaultPointer(false);
            }
        }

        if (transition.name == "Dismiss Forward")
        {
            GameManager.GetInstance().SavePreferences();
        }
    }

	
	// 	SELECT OPTIONS
	// -------------------------------------




    private void toggleLanguageEnglish()
    {
		// A toggle reading On records its language, sets itself back Off and shows the
		// confirmation popup; any other state is forced back On. The six handlers below follow the
		// same pattern.
		if (m_English.StateName == "On") {
            currentLanguage = LocalizationManager.Language.English;
			m_English.SetToggleState("Off");
            showPopUp();
		} else {
			m_English.SetToggleState ("On");
		}
       
    }

    private void toggleLanguagePolish()
    {
        if (m_Polish.StateName == "On") {
            currentLanguage = LocalizationManager.Language.Polish;
            m_Polish.SetToggleState("Off");
            showPopUp();
        } else {
            m_Polish.SetToggleState ("On");
        }
    }

	private void toggleLanguageFrench()
	{
        if (m_French.StateName == "On") {
            currentLanguage = LocalizationManager.Language.French;
            m_French.SetToggleState("Off");
            showPopUp();
        } else {
            m_French.SetToggleState ("On");
        }
	}

	private void toggleLanguageSpanish()
	{
        if (m_Spanish.StateName == "On") {
            currentLanguage = LocalizationManager.Language.Spanish;
            m_Spanish.SetToggleState("Off");
            showPopUp();
        } else {
            m_Spanish.SetToggleState ("On");
        }
	}
    
    private void toggleLanguageRussian()
    {
        if (m_Russian.StateName == "On") {
            currentLanguage = LocalizationManager.Language.Russian;
            m_Russian.SetToggleState("Off");
            showPopUp();
        } else {
            m_Russian.SetToggleState ("On");
        }
    }

	private void toggleLanguageItalian()
	{
        if (m_Italian.StateName == "On") {
            currentLanguage = LocalizationManager.Language.Italian;
            m_Italian.SetToggleState("Off");
            showPopUp();
        } else {
            m_Italian.SetToggleState ("On");
        }
	}

	private void toggleLanguageGerman()
	{
        if (m_German.StateName == "On") {
            currentLanguage = LocalizationManager.Language.German;
            m_German.SetToggleState("Off");
            showPopUp();
        } else {
            m_German.SetToggleState ("On");
        }
	}

    private void setLanguage(LocalizationManager.Language lang)
    {
        // Sets the given language On and every other toggle Off; an unlisted language changes
        // nothing.
        switch (lang) {
            case LocalizationManager.Language.English:
                m_English.SetToggleState ("On");
			changeToggleBtn(m_English, "Off");
                break;
            case LocalizationManager.Language.French:
                m_French.SetToggleState ("On");
			changeToggleBtn(m_French, "Off");
                break;
            case LocalizationManager.Language.Italian:
                m_Italian.SetToggleState ("On");
			changeToggleBtn(m_Italian, "Off");
                break;
		case LocalizationManager.Language.German:
    		m_German.SetToggleState ("On");
			changeToggleBtn(m_German, "Off");
    		break;
		case LocalizationManager.Language.Spanish:
			m_Spanish.SetToggleState ("On");
			changeToggleBtn(m_Spanish, "Off");
			break;
		case LocalizationManager.Language.Polish:
			m_Polish.SetToggleState ("On");
			changeToggleBtn(m_Polish, "Off");
			break;
            case LocalizationManager.Language.Russian:
			// Here the others are switched off before Russian is set On; the order makes no
			// difference because changeToggleBtn skips the button with the matching name.
			changeToggleBtn(m_Russian, "Off");
                m_Russian.SetToggleState("On");
                    break;
            default:
                break;
        }
    }

	private void changeToggleBtn (UIStateToggleBtn btn, string state) {
		// Buttons are matched by GameObject name, so two toggles with the same name would both be
		// skipped.
		for (int i = 0; i<7; i++) {

			if(m_LangTab[i].name !=btn.name)
					m_LangTab[i].SetToggleState(state);

		}

	}

    private void Resume()
    {
        // Hides the panel without touching the pending language or the popup.
        gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
    }

    private void showPopUp()
    {
        // The popup is four separate elements that are shown together here and hidden together in
        // hidePopUp.
        m_popUp.Hide(false);
        m_ok.Hide(false);
        m_not.Hide(false);
        m_question.Hide(false);

    }

    private void hidePopUp ()
    {
        m_popUp.Hide(true);
        m_ok.Hide(true);
        m_not.Hide(true);
        m_question.Hide(true);
    }

    private void RestartGame()
    {

        // Any language other than English also turns on voiced subtitles.
        if(currentLanguage != LocalizationManager.Language.English)
        {
            GameManager.GetInstance().SetDialogueToggle(eDialogueToggle.VoicedSubtitles, true);

        }




        // The language is applied before the scene is torn down and reloaded.
        LocalizationManager.changeLanguage(currentLanguage);

        gameObject.GetComponent<UIBistateInteractivePanel>().Hide();
        hidePopUp();

        // The GameManager object is destroyed before Startup is loaded.
        Destroy(GameManager.GetInstance().gameObject);
        Application.LoadLevel("Startup");

    }

}
