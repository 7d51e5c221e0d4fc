/*
 * Drives a payphone keypad and the dialogues started from it. Digit presses build a
 * hyphen-formatted number, and certain number shapes trigger the connected dialogue. On setup the
 * PayphoneRinging game variable decides between a fresh dial tone and playing back the MadLibs
 * response. The MadLibs loop stores a question index in GameVariables: StartMadLibs resets it,
 * DoMadLibs advances it and runs the question dialogue, GetInput opens the text box, and
 * MadLibsOKButton saves the answer and advances again. Keypad colliders are active only while the
 * player's verb state is Do.
 */
using UnityEngine;

public class PayphoneMenu : MonoBehaviour 
{
    public AudioSource m_SFXDialToneStart;
    public AudioSource m_SFXDialToneLoop;  
    public SpriteText m_DialedNumber;
    public GameObject m_ConnectedDialogue;
    
    public GameObject m_NotInServiceDialogue;
    public AudioSource m_NotInServiceSFX;

    public GameObject m_MadLibsDialogue;
    public GameObject m_MadLibsInputBox;
    public UITextField m_MadLibsInputText;
    public GameObject m_MadLibsResponseDialogue;
    
    /// <summary>
    /// The collider state most recently applied, so the colliders are switched only when the verb
    /// state crosses into or out of Do.
    /// </summary>
    private bool m_Enabled = true;
    /// <summary>
    /// Makes the one-time setup below run once, on the first frame when GameVariables exists.
    /// </summary>
    private bool m_SetupScene = true;

    /// <summary>
    /// Set by NotInService, and cleared by Update once the sound has finished.
    /// </summary>
    private bool m_DoingNotInService = false;

    // Update is called once per frame
    private void Update()
    {
        if (GameVariables.GetInstance() != null && m_SetupScene == true)
        {            
            // Not ringing gives a normal dial tone right away. Ringing waits for the scene state
            // to reach Normal, then clears the flag so the response plays only once.
            if (false == GameVariables.GetInstance().GetBool(eGameVariable.PayphoneRinging))
            {
                m_SetupScene = false;
                Reset();
            }
            else if (GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
            {
                m_SetupScene = false;

                GameVariables.GetInstance().UpdateBool(eGameVariable.PayphoneRinging, false);                
                MadLibsResponse();
            }  
        }

        if ( PlayerController.GetInstance() != null )
        {            
            if ( m_Enabled == false && PlayerController.GetInstance().GetVerbState() == eVerbState.Do )
            {
                m_Enabled = true;
                UIButton[] buttonList = gameObject.GetComponentsInChildren<UIButton>();
                foreach ( UIButton child in buttonList )
                {
                    child.gameObject.collider.enabled = true;
                }
            }
            else if ( m_Enabled == true && PlayerController.GetInstance().GetVerbState() != eVerbState.Do )
            {
                m_Enabled = false;
                UIButton[] buttonList = gameObject.GetComponentsInChildren<UIButton>();
                foreach ( UIButton child in buttonList )
                {
                    child.gameObject.collider.enabled = false;
                }
            }
        }

        // Input stays blocked for the whole not-in-service sound, and the dialogue starts only
        // after the sound ends.
        if ( m_DoingNotInService && m_NotInServiceSFX.isPlaying == false )
        {
            m_DoingNotInService = false;
            GameManager.GetInstance().BlockInput( false );
            GameManager.GetInstance().DoVerbOverrideBase( m_NotInServiceDialogue );
        }
    }

    /// <summary>
    /// Rebuilds the display from the bare digits on each press, so hyphens never pile up. The dial
    /// tone stops on the first key.
    /// </summary>
    private void Press(char c)
    {
        string stringNumber = m_DialedNumber.text.Replace("-", string.Empty);
        stringNumber += c;
        // Connects for 11 digits starting with 1, for 7 digits not starting with 1 except
        // "5551234", or for exactly "5551234567". Formatting still runs afterwards.
        if (((stringNumber[0] == '1') && (11 == stringNumber.Length)) ||
            ((stringNumber[0] != '1') && (7 == stringNumber.Length) && (stringNumber != "5551234")) ||
            ((10 == stringNumber.Length) && (stringNumber == "5551234567")))
        {
            GameVariables.GetInstance().UpdateString(eGameVariable.DialedNumber, stringNumber);
            GameManager.GetInstance().DoVerbOverrideBase(m_ConnectedDialogue);
        }

        // Hyphens go in from the right. Tracing "12345678901": first "1234567-8901", then
        // "1234-567-8901", and at 13 characters a hyphen after the leading digit gives
        // "1-234-567-8901". Seven digits such as "5551234" become "555-1234".
        if (stringNumber.Length > 4)
        {
            stringNumber = stringNumber.Insert(stringNumber.Length - 4, "-");
            if (stringNumber.Length > 8)
            {
                stringNumber = stringNumber.Insert(stringNumber.Length - 8, "-");
                if (stringNumber.Length > 12)
                {
                    stringNumber = stringNumber.Insert(1, "-");
                }
            }
        }
        m_DialedNumber.Text = stringNumber;

        StopDialTone();
    }

    private void StopDialTone()
    {
        m_SFXDialToneStart.Stop();
        m_SFXDialToneLoop.Stop();
    }
    /// <summary>
    /// The looping tone starts slightly after the opening tone, and the dialed number is cleared.
    /// </summary>
    private void Reset()
    {
        m_SFXDialToneStart.PlayDelayed(0.5f);
        m_SFXDialToneLoop.PlayDelayed(0.666f);
        m_DialedNumber.Text = string.Empty;
    }

    private void StartMadLibs()
    {
        // Set to -1 so the first DoMadLibs call moves it to question 0.
        GameVariables.GetInstance().UpdateInt(eGameVariable.MadlibsQuestionNumber, -1);
        DoMadLibs();
    }
    private void DoMadLibs()
    {
        int madLibsQuestion = GameVariables.GetInstance().GetInt(eGameVariable.MadlibsQuestionNumber);
        ++madLibsQuestion;
        // Questions keep running while the incremented index is at most the number of eMadLibs
        // values; past that the stored index stays unchanged and no dialogue starts.
        if (madLibsQuestion <= System.Enum.GetValues(typeof(eMadLibs)).Length)
        {
            GameVariables.GetInstance().UpdateInt(eGameVariable.MadlibsQuestionNumber, madLibsQuestion);
            GameManager.GetInstance().DoVerbOverrideBase(m_MadLibsDialogue);
        }
    }
    private void GetInput()
    {        
        // Stops the dialogue text from closing on its own and shows the pointer while the player
        // types; MadLibsOKButton undoes both.
        TextDisplay.GetInstance().PreventAutoDismiss(true);
        GameManager.GetInstance().ShowDefaultPointer(true);

        m_MadLibsInputBox.SetActive(true);
        m_MadLibsInputText.Text = string.Empty;
        UIManager.instance.FocusObject = m_MadLibsInputText;
    }

    private void Hook()
    {
        Reset();
    }
	private void Button0()
	{
		Press('0');
	}
    private void Button1()
    {
        Press('1');
    }
    private void Button2()
    {
        Press('2');
    }
    private void Button3()
    {
        Press('3');
    }
    private void Button4()
    {
        Press('4');
    }
    private void Button5()
    {
        Press('5');
    }
    private void Button6()
    {
        Press('6');
    }
    private void Button7()
    {
        Press('7');
    }
    private void Button8()
    {
        Press('8');
    }
    private void Button9()
    {
        Press('9');
    }
    private void ButtonStar()
    {
        Press('*');
    }
    private void ButtonPound()
    {
        Press('#');
    }

    private void MadLibsOKButton()
    {
        // The stored question index is cast straight to eMadLibs, so question order follows the
        // enum's values.
        eMadLibs madLibsType = (eMadLibs)GameVariables.GetInstance().GetInt(eGameVariable.MadlibsQuestionNumber);
        MadLibs.GetInstance().SetString(madLibsType, m_MadLibsInputText.text);

        GameManager.GetInstance().ShowDefaultPointer(false);
        m_MadLibsInputBox.SetActive(false);

        TextDisplay.GetInstance().PreventAutoDismiss(false);

        DoMadLibs();
    }

    /// <summary>
    /// Blocks input and plays the sound; Update finishes the sequence when the sound stops.
    /// </summary>
    private void NotInService()
    {
        m_DoingNotInService = true;
        m_NotInServiceSFX.Play();
        GameManager.GetInstance().BlockInput(true);
    }

    /// <summary>
    /// Fills action entries 1 to 4 of the response dialogue with localized templates, with each
    /// %-placeholder replaced by the stored MadLibs answer, then runs it. Entry 0 keeps its own
    /// text.
    /// </summary>
    private void MadLibsResponse()
    {
        // set the (localized) string ids into the verbOverrideBase tasks...
        VerbOverrideBase vob = m_MadLibsResponseDialogue.GetComponent<VerbOverrideBase>();

        string str = LocalizationManager.LocalizeString("<stringid:36,65>");
        str = str.Replace("%LoverName", MadLibs.GetInstance().GetString(eMadLibs.LoverName));
        str = str.Replace("%LoverLocation", MadLibs.GetInstance().GetString(eMadLibs.LoverLocation));
        str = str.Replace("%LarryClothing", MadLibs.GetInstance().GetString(eMadLibs.LarryClothing));
        vob.m_VerbActionsList[1].showText = str;

        str = LocalizationManager.LocalizeString("<stringid:36,66>");
        str = str.Replace("%LoverClothing", MadLibs.GetInstance().GetString(eMadLibs.LoverClothing));
        str = str.Replace("%LarryVideo", MadLibs.GetInstance().GetString(eMadLibs.LarryVideo));
        vob.m_VerbActionsList[2].showText =  str;

        str = LocalizationManager.LocalizeString("<stringid:36,67>");
        str = str.Replace("%LarryBody", MadLibs.GetInstance().GetString(eMadLibs.LarryBody));
        str = str.Replace("%LoverObject", MadLibs.GetInstance().GetString(eMadLibs.LoverObject));
        str = str.Replace("%LoverBody", MadLibs.GetInstance().GetString(eMadLibs.LoverBody));
        vob.m_VerbActionsList[3].showText = str;
        
        str = LocalizationManager.LocalizeString("<stringid:36,68>");
        str = str.Replace("%LoverTogether", MadLibs.GetInstance().GetString(eMadLibs.LoverTogether));
        vob.m_VerbActionsList[4].showText = str;

        GameManager.GetInstance().DoVerbOverrideBase(m_MadLibsResponseDialogue);
    }

    /// <summary>
    /// Calls SetVerbState only when the state is not already Do.
    /// </summary>
    private void SwitchToDo()
    {
        if ( PlayerController.GetInstance().GetVerbState() != eVerbState.Do )
        {
            PlayerController.GetInstance().SetVerbState(eVerbState.Do, true);
        }
    }
}
