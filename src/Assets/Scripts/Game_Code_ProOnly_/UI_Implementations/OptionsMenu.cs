/*
 * Runs the options panel as a single instance that persists across scene loads, slides it on and
 * off screen, and syncs its volume, music, dialogue and auto-advance controls with GameManager.
 * Each toggle handler reads the control's new state name and passes it to GameManager. Resolution
 * handling works in two steps: ToggleResolution only records a pending size and fullscreen flag,
 * and Resume applies them when the panel is closed. When the panel's transitions start, the game
 * is paused or resumed while in-game, and preferences are saved on dismiss.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour 
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject.
    /// </summary>
    private static OptionsMenu m_Instance;

    /// <summary>
    /// Fetched in Start, so it is null until Start has run, and Resume needs it.
    /// </summary>
    [HideInInspector]
    public UIBistateInteractivePanel m_Panel = null;

    public UISlider m_VolumeSlider;
    public UIStateToggleBtn m_MusicToggle;
    public UIStateToggleBtn m_DialogueToggle;
    public UIStateToggleBtn m_DialogueAutoAdvToggle;
    
    public UIButton m_ResolutionToggle;
    public GameObject resList;
    public SpriteText m_VersionText;
    
    /// <summary>
    /// Snapshot of the display's supported resolutions, taken once in Start and cycled by
    /// ToggleResolution.
    /// </summary>
    private Resolution[] res;
    /// <summary>
    /// The pending resolution, seeded in Start with the current screen size, so Resume does nothing
    /// unless ToggleResolution has changed it.
    /// </summary>
    private Resolution resumeResolution;
    private bool fullscreen;
    /// <summary>
    /// Position in the cycle: even values select res[n/2] fullscreen and odd values select it
    /// windowed.
    /// </summary>
    private int resolutionOption = 0;
    private bool resolutionClicked = false;
    
    void Awake() 
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        else
        {            
            Destroy(gameObject);
            Debug.LogWarning("Tried to create another OptionsMenu");
        }

        FontManager.m_instance.setChildren(gameObject);        
    }

    public static OptionsMenu GetInstance()
    {
        return m_Instance;
    }

    // Use this for initialization
    void Start () 
    {
        // Keeps the panel alive when scenes change, which is why the singleton check in Awake is
        // needed.
        DontDestroyOnLoad(gameObject);        

        Vector3 vecIn = new Vector3(0.0f, 0.0f, -46.0f);
        Vector3 vecOut = new Vector3(0.0f, -30.0f, -46.0f);

        // Starts hidden below the view at vecOut; the added transitions move it between vecOut and
        // vecIn.
        gameObject.transform.position = vecOut;

        m_Panel = gameObject.GetComponent<UIBistateInteractivePanel>();

        // Transition 0 slides the panel in from vecOut to vecIn, and transition 2 slides it back
        // out.
        EZTransition transition = m_Panel.Transitions.list[0];
		AnimParams element = transition.AddElement(EZAnimation.ANIM_TYPE.Translate);
		element.easing = EZAnimation.EASING_TYPE.Linear;
		element.mode = EZAnimation.ANIM_MODE.FromTo;
		element.vec = vecOut;
		element.vec2 = vecIn;
		transition.AddTransitionStartDelegate( TransitionStartDelegate );

        transition = m_Panel.Transitions.list[2];
        element = transition.AddElement(EZAnimation.ANIM_TYPE.Translate);
        element.easing = EZAnimation.EASING_TYPE.Linear;
        element.mode = EZAnimation.ANIM_MODE.FromTo;
        element.vec = vecIn;
        element.vec2 = vecOut;
        transition.AddTransitionStartDelegate( TransitionStartDelegate );

        GameManager.GetInstance().SetupButtonTransitions(gameObject);
        GameManager.GetInstance().SetupButtonSFX(gameObject);

        // Set as both default and current value, so the slider opens at the stored volume.
        m_VolumeSlider.defaultValue = GameManager.GetInstance().GetVolume();
        m_VolumeSlider.Value = GameManager.GetInstance().GetVolume();

        if ( GameManager.GetInstance().IsMusicOn() == false)
        {
            m_MusicToggle.SetToggleState("Off");
        }
        SetToggleColor(m_MusicToggle);

        if (GameManager.GetInstance().IsDialogueAutoAdvOn() == false)
        {
            m_DialogueAutoAdvToggle.SetToggleState("Off");
        }
        SetToggleColor(m_DialogueAutoAdvToggle);

        // Auto-advance can be used only with VoicedSubtitles; the other two modes disable its
        // control.
        switch ( GameManager.GetInstance().GetDialogueToggle() )
        {
            case eDialogueToggle.VoicedSubtitles:
                m_DialogueToggle.SetToggleState("VoicedSubtitles");
                m_DialogueAutoAdvToggle.controlIsEnabled = true;
                break;

            case eDialogueToggle.SubtitlesOnly:
                m_DialogueToggle.SetToggleState("SubtitlesOnly");
                m_DialogueAutoAdvToggle.controlIsEnabled = false;
                break;
            
            case eDialogueToggle.VoiceOnly:
                m_DialogueToggle.SetToggleState("VoiceOnly");
                m_DialogueAutoAdvToggle.controlIsEnabled = false;
                break;
        }

        m_VersionText.Text = GameManager.GetInstance().m_VersionString;
		
		// Records the current size and fullscreen flag so the button label matches the screen and
		// Resume can tell whether anything changed.
		res = Screen.resolutions;
		resumeResolution.width = Screen.width;
		resumeResolution.height = Screen.height;
		fullscreen = Screen.fullScreen;
		if(fullscreen == true)
			m_ResolutionToggle.Text = resumeResolution.width + "x" + resumeResolution.height;
		else
			m_ResolutionToggle.Text = resumeResolution.width + "x" + resumeResolution.height + " Windowed";
    }

    /// <summary>
    /// Registered on both slide transitions and branches on the transition's name; names other than
    /// the two checked here do nothing.
    /// </summary>
    private void TransitionStartDelegate( EZTransition transition )
    {
        if ( GameManager.GetInstance().IsCurrentSceneInGame() )
        {        
            if ( transition.name == "Bring In Forward" )
            {
                PlayerController.GetInstance().PauseGame(true);
                GameManager.GetInstance().ShowDefaultPointer(true);
            }
            else if ( transition.name == "Dismiss Forward" )
            {
                PlayerController.GetInstance().PauseGame(false);
                GameManager.GetInstance().ShowDefaultPointer(false);
            }
        }

        // Saving happens on every dismiss, in or out of a game scene, so preference changes
        // persist when the panel closes.
        if ( transition.name == "Dismiss Forward" )
        {
            GameManager.GetInstance().SavePreferences();
        }
    }

    /// <summary>
    /// Hides the panel, then applies the pending resolution only if its size or fullscreen flag
    /// differs from the screen's.
    /// </summary>
    public void Resume()
    {
		m_Panel.Hide();
		Debug.Log(resumeResolution.height+" "+resumeResolution.width+" "+fullscreen);
		if(Screen.width != resumeResolution.width || Screen.height != resumeResolution.height || Screen.fullScreen != fullscreen)
        {
			// The new size is first applied windowed, and resolutionChange reapplies it with the
			// chosen fullscreen flag two seconds later.
			Screen.SetResolution(resumeResolution.width, resumeResolution.height, false); 		
			Invoke("resolutionChange",2.0f);
		}
    }

    private void SetVolume()
    {
         GameManager.GetInstance().SetVolume( m_VolumeSlider.Value, true ); 
    }

    /// <summary>
    /// States other than On and Off keep their current text color.
    /// </summary>
    private void SetToggleColor(UIStateToggleBtn tb)
    {
        if( tb.StateName == "On" )
        {
            tb.spriteText.Color = Color.green;
        }
        else if( tb.StateName == "Off" )
        {
            tb.spriteText.Color = Color.red;
        }                
    }

    private void ToggleMusic()
    {
        if ( m_MusicToggle.StateName == "On" )
        {
            GameManager.GetInstance().SetMusicOn( true, true );
        }
        else if ( m_MusicToggle.StateName == "Off" )
        {
            GameManager.GetInstance().SetMusicOn( false, true );
        }
        SetToggleColor( m_MusicToggle );
    }

    /// <summary>
    /// Writes the chosen mode back to GameManager and enables the auto-advance control only for
    /// VoicedSubtitles, matching the rule applied in Start.
    /// </summary>
    private void ToggleDialogue()
    {
        switch ( m_DialogueToggle.StateName )
        {
            case "VoicedSubtitles":
            GameManager.GetInstance().SetDialogueToggle( eDialogueToggle.VoicedSubtitles, true );
            m_DialogueAutoAdvToggle.controlIsEnabled = true;
            break;

            case "SubtitlesOnly":
            GameManager.GetInstance().SetDialogueToggle( eDialogueToggle.SubtitlesOnly, true );            
            m_DialogueAutoAdvToggle.controlIsEnabled = false;
            break;

            case "VoiceOnly":
            GameManager.GetInstance().SetDialogueToggle( eDialogueToggle.VoiceOnly, true );
            m_DialogueAutoAdvToggle.controlIsEnabled = false;
            break;
        }
    }

    private void ToggleDialogueAutoAdv()
    {
        if ( m_DialogueAutoAdvToggle.StateName == "On" )
        {
            GameManager.GetInstance().SetDialogueAutoAdvOn( true, true );
        }
        else if ( m_DialogueAutoAdvToggle.StateName == "Off" )
        {
            GameManager.GetInstance().SetDialogueAutoAdvOn( false, true );
        }
        SetToggleColor( m_DialogueAutoAdvToggle );
    }
	
	/// <summary>
	/// Each press moves one step through the cycle. With two resolutions: 0 gives res[0]
	/// fullscreen, 1 gives res[0] windowed, 2 gives res[1] fullscreen, and 3 gives res[1] windowed
	/// and then wraps to 0. Only the label and the pending values change; nothing is applied until
	/// Resume.
	/// </summary>
	private void ToggleResolution()
    {
		// j is the resolution index; the option's parity picks fullscreen (even) or windowed
		// (odd).
		int j = resolutionOption/2;
		if(resolutionOption%2==1)
		{		
			if(j < res.Length)
			{
				m_ResolutionToggle.Text = res[j].width + "x" + res[j].height + " Windowed";
				fullscreen = false;
				resumeResolution.width = res[j].width;
				resumeResolution.height = res[j].height;
				// The last windowed entry, 2*Length-1, wraps back to the first fullscreen entry.
				if(resolutionOption == res.Length*2-1)
					resolutionOption = 0;
				else
					resolutionOption++;
			}
			else
				resolutionOption = 0;
		}
		else if(resolutionOption%2==0)
		{
			if(j < res.Length)
			{
				m_ResolutionToggle.Text = (res[j].width + "x" + res[j].height);
				fullscreen = true;
				resumeResolution.width = res[j].width;
				resumeResolution.height = res[j].height;
				if(resolutionOption==res.Length*2)
					resolutionOption = 0;
				else
					resolutionOption++;
			}
			else
				resolutionOption = 0;
		}
	}
	
	/// <summary>
	/// Runs through Invoke from Resume and sets the final size together with the pending fullscreen
	/// flag.
	/// </summary>
	void resolutionChange()
	{
		Screen.SetResolution(resumeResolution.width, resumeResolution.height, fullscreen); 
	}
}
