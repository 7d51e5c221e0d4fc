/*
 * Runs a timed joke routine while SittingInBar is true and TalkingToLefty is false. Whenever no
 * text is showing and the delay has run out, Update advances m_JokeState through Start, Punchline,
 * Laugh and End, issuing the matching dialogue. While text is up, it counts down
 * m_ShowLineCountdown and then dismisses the line once no voice-over is playing. Leaving the bar
 * condition drops the state back to None. The other methods set idle animation weights and choose
 * between two dialogues by the local clock.
 */
using UnityEngine;

public class NPCKen : MonoBehaviour
{
    private const float m_FirstJokeDelayTime = 5.0f;
    private const float m_JokeDelayTime = 5.0f;
    private const float m_ShowLineTime = 2.0f;

    public GameObject m_KenSpeakerObject;
    public NPCAnimation m_NPCAnimation;
    public GameObject m_SayNormalDialogue;
    public GameObject m_SayTributeDialogue;
    public GameObject m_StartDialogue;
    public GameObject m_PunchlineDialogue;
    public GameObject m_LaughDialogue;
    public GameObject m_EndDialogue;

    /// <summary>
    /// Counts the punchlines told during this component's life and is copied to KenSayCount after
    /// each increment. Nothing here resets it.
    /// </summary>
    int numberOfJokes;

    private eJokeState m_JokeState;

    /// <summary>
    /// Starts at the first-joke delay and is later reloaded with m_JokeDelayTime. Both are 5 s now,
    /// so changing one constant changes only that wait.
    /// </summary>
    private float m_JokeDelayCountdown = m_FirstJokeDelayTime;
    private float m_ShowLineCountdown = m_ShowLineTime;

    void Update()
    {
        if( GameVariables.GetInstance() == null )
        { 
            return;
        }

        // Only start telling jokes after telling player to sit down, interrupted if Larry talks to someone
        if( GameVariables.GetInstance().GetBool( eGameVariable.SittingInBar ) == true &&
            GameVariables.GetInstance().GetBool( eGameVariable.TalkingToLefty ) == false )
        {
            // If he's already telling a joke, count up before displaying next line, otherwise the lines fly past too quickly
            if( TextDisplay.GetInstance().IsActive() == true )
            {
                // Any text shown while no joke is in progress keeps reloading the delay. The next
                // joke therefore starts a full delay after that text goes away.
                if( m_JokeState == eJokeState.None )
                {
                    m_JokeDelayCountdown = m_JokeDelayTime;
                }
                else if( m_JokeState < eJokeState.End )
                {
                    if( m_ShowLineCountdown > 0.0f )
                    {
                        m_ShowLineCountdown -= Time.deltaTime;
                    }
                    else if( TextDisplay.GetInstance().IsVoiceOverPlaying() == false )
                    {
                        TextDisplay.GetInstance().DismissText();
                    }
                }
            }
            else
            {
                // The delay is only reloaded on returning to None. Once a joke starts, each later
                // step fires on the first frame with no text showing.
                if( m_JokeDelayCountdown > 0.0f )
                {
                    m_JokeDelayCountdown -= Time.deltaTime;
                }
                else
                {
                    switch( m_JokeState )
                    {
                    // Start joke
                    case eJokeState.None:
                        m_JokeState = eJokeState.Start;
                        GameManager.GetInstance().DoVerbOverrideBase( m_StartDialogue );
                        m_ShowLineCountdown = m_ShowLineTime;
                        break;

                    // Punch line joke
                    case eJokeState.Start:
                        m_JokeState = eJokeState.Punchline;
                        // The int overload excludes the upper bound, so jokeValue is 0 to 14. It
                        // reaches the punchline dialogue through RandomNumber.
                        int jokeValue = Random.Range( 0, 15 );
                        GameVariables.GetInstance().UpdateInt( eGameVariable.RandomNumber, jokeValue );
                        GameManager.GetInstance().DoVerbOverrideBase( m_PunchlineDialogue );
                        m_ShowLineCountdown = m_ShowLineTime;

						numberOfJokes++;
						GameVariables.GetInstance().UpdateInt( eGameVariable.KenSayCount, numberOfJokes);
                        break;

                    // Laugh after punch line
                    case eJokeState.Punchline:
                        m_JokeState = eJokeState.Laugh;
                        GameManager.GetInstance().DoVerbOverrideBase( m_LaughDialogue );
                        m_ShowLineCountdown = m_ShowLineTime;
                        break;

                    // End
                    case eJokeState.Laugh:
                        m_JokeState = eJokeState.End;
                        GameManager.GetInstance().DoVerbOverrideBase( m_EndDialogue );
                        m_ShowLineCountdown = m_ShowLineTime;
                        break;

                    // End shows no line. It returns to None and reloads the delay, so the next
                    // joke begins 5 s after the end line is gone.
                    case eJokeState.End:
                        m_JokeState = eJokeState.None;
                        m_JokeDelayCountdown = m_JokeDelayTime;
                        break;
                    }
                }
            }
        }
        else
        {
            // An interrupted joke restarts from None after the normal delay. If the routine was
            // already idle, the first-joke delay is kept loaded instead.
            if( m_JokeState != eJokeState.None )
            {
                m_JokeState = eJokeState.None;
                m_JokeDelayCountdown = m_JokeDelayTime;
            }
            else
            {
                m_JokeDelayCountdown = m_FirstJokeDelayTime;
            }
        }
    }

    void SetSpeakingIdle()
    {
        // Index 0 becomes the idle at full weight and index 1 becomes Special. ResetIdles puts
        // both back to Idle at 0.5 each.
        m_NPCAnimation.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Idle, 1.0f );
        m_NPCAnimation.SetAnimationParameters( 1, NPCAnimation.eAnimationType.Special, 0.0f );
        m_NPCAnimation.PlayIdle();
    }

    void ResetIdles()
    {
        m_NPCAnimation.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Idle, 0.5f );
        m_NPCAnimation.SetAnimationParameters( 1, NPCAnimation.eAnimationType.Idle, 0.5f );
        m_NPCAnimation.PlayIdleNext();
    }

    void CheckSay()
    {
        // Uses local time. The tribute dialogue plays only when the month, day and minute match
        // and the hour is either of the two values checked; otherwise the normal dialogue plays.
        System.DateTime dateTime = System.DateTime.Now;

        // 4:20
        if( dateTime.Month == 4 && dateTime.Day == 20 &&
            dateTime.Minute == 20 &&
            ( dateTime.Hour == 4 || dateTime.Hour == 16 ) )
        {
            GameManager.GetInstance().DoVerbOverrideBase( m_SayTributeDialogue );
        }
        else
        {
            GameManager.GetInstance().DoVerbOverrideBase( m_SayNormalDialogue );
        }
    }

    private enum eJokeState
    {
        None,
        Start,
        Punchline,
        Laugh,
        End
    }
}
