/*
 * Runs the end-of-game sequence. StartFinale keeps the screen awake, arms a delay for the finale
 * dialogue, starts lighting four fireworks one at a time and starts the ending music. Update runs
 * three separate countdowns each frame: the finale dialogue delay, the firework cadence, and a sax
 * timer that EndGame arms. EndGame blocks input, shows the final achievement post, changes Al's
 * animations, shows the musical notes, and after m_SaxTime seconds opens the end-game dialogue.
 */
using UnityEngine;

public class NPCAl : MonoBehaviour
{
    private enum eFireworksState
    {
        None,
        Start,
        AllOn
    }

    /// <summary>
    /// Seconds between StartFinale and the finale dialogue.
    /// </summary>
    private const float m_FinaleDelayTime = 3.2f;
    /// <summary>
    /// Seconds between EndGame and the end-game dialogue.
    /// </summary>
    private const float m_SaxTime = 2.0f;

    public NPCAnimation     m_NPCAnimation;
    public GameObject       m_FinaleDialogue;
    public GameObject       m_EndGameDialogue;

    private float           m_FinaleDelayCountdown;
    private bool            m_TriggerFinale;

    public AudioPlayer      m_GameEndingMusic;

    public GameObject       m_MusicalNotes;

    /// <summary>
    /// The two arrays are paired by index, so firework i goes with sound i. Start and Update loop
    /// over exactly four entries.
    /// </summary>
    public GameObject[]     m_Fireworks = new GameObject[4];
    public AudioSource[]    m_SFXFireworks = new AudioSource[4];

    private float           m_FireworksDelayCountdown;
    /// <summary>
    /// Gap before the next firework. It shrinks by 0.2 after each one, so the four light at about
    /// 0, 1.0, 1.8 and 2.4 seconds after PlayFireworks.
    /// </summary>
    private float           m_FireworksDelayTime = 1.0f;
    private eFireworksState m_FireworksState = eFireworksState.None;

    private float           m_SaxTimeCountdown;
    private bool            m_TriggerSaxTime;

    void Start()
    {
        // The fireworks must start inactive, because Update picks the next one to light by
        // checking activeSelf.
        for (int i = 0; i < 4; ++i)
            m_Fireworks[i].SetActive(false);

        // Halts Al's animations, including automatic idles, until EndGame plays one through
        // SetCurrentAnimation.
        m_NPCAnimation.StopAll();
    }

    void Update()
    {
        if (m_TriggerFinale)
        {
            if (m_FinaleDelayCountdown > 0.0f)
            {
                m_FinaleDelayCountdown -= Time.deltaTime;
            }
            else
            {
                m_TriggerFinale = false;
                GameManager.GetInstance().DoVerbOverrideBase(m_FinaleDialogue);
            }
        }

        if (m_FireworksState == eFireworksState.Start)
        {
            if (m_FireworksDelayCountdown > 0.0f)
            {
                m_FireworksDelayCountdown -= Time.deltaTime;
            }
            else
            {
                // Lights the first firework that is still inactive and plays its sound, then
                // breaks so that only one lights per countdown.
                for (int i = 0; i < 4; ++i)
                {
                    if (!m_Fireworks[i].activeSelf)
                    {
                        m_Fireworks[i].SetActive(true);
                        m_SFXFireworks[i].Play();

                        // Lighting the fourth firework moves the state to AllOn, which Update no
                        // longer handles, and that ends the sequence.
                        if (i == 3)
                        {
                            m_FireworksState = eFireworksState.AllOn;
                            m_FireworksDelayCountdown = 0.0f;
                        }
                        break;
                    }
                }
                // This runs after every firework, including the last, so the countdown is
                // reassigned even after the switch to AllOn.
                m_FireworksDelayCountdown = m_FireworksDelayTime;
                m_FireworksDelayTime -= 0.2f;
            }
        }

        if (m_TriggerSaxTime)
        {
            if (m_SaxTimeCountdown > 0.0f)
            {
                m_SaxTimeCountdown -= Time.deltaTime;
            }
            else
            {
                m_TriggerSaxTime = false;
                GameManager.GetInstance().DoVerbOverrideBase(m_EndGameDialogue);
            }
        }
    }

    private void PlayFireworks()
    {
        m_FireworksState = eFireworksState.Start;
        m_FireworksDelayCountdown = 0.0f;
    }

    public void StartFinale()
    {
        // Prevent the screen from sleeping!
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        m_TriggerFinale = true;
        m_FinaleDelayCountdown = m_FinaleDelayTime;

        PlayFireworks();

        StartMusic();
    }

    void StartMusic()
    {
        // Announces that the game has been won!
        m_GameEndingMusic.PlayOnDemand(1.5f);
    }

    void EndGame()
    {
        // Disable all input to maintain immersion!
        GameManager.GetInstance().BlockInput(true);

        AchievementPanel.m_This.showFinalPost();

        // Making index 1 Special with zero frequency keeps PlayIdle from ever picking it.
        m_NPCAnimation.SetAnimationParameters(1, NPCAnimation.eAnimationType.Special, 0.0f);
        // With lastFrame set to true, NPCAnimation calls DoAnim(0), then StopAnim straight away,
        // and skips the animation's sounds.
        m_NPCAnimation.PlayAnimationAtIndex(2, true);
        m_MusicalNotes.SetActive(true);
        AudioManager.GetInstance().SetVolume(eAudioType.BackgroundMusic, 0.8f);

        m_TriggerSaxTime = true;
        m_SaxTimeCountdown = m_SaxTime;
    }
}
