/*
 * Singleton that handles the bouncer NPC's idles, a blocking dialogue and a scripted fight.
 * StartFight hides Larry, halts the bouncer's animations, starts the fight cloud, records the
 * death and blocks input. Update then counts down the fight time. When it runs out, Update
 * restores the idle, stops the cloud, unblocks input and opens the death dialogue. CheckObject
 * clears BouncerDoCount for any action other than Do on the bouncer.
 */
using UnityEngine;

public class NPCBouncer : MonoBehaviour
{


    private static NPCBouncer m_Instance;

    public GameObject           m_BlockDialogue;
    public NPCAnimation         m_BouncerAnimations;
    public GameObject           m_BouncerIdles;

    public GameObject           m_CheckedPassPosition;
    
    // Cloud
    public GameObject           m_DeathDialogue;
    public FightCloud			m_FightCloudScript;
    private bool                m_Fighting = false;
    /// <summary>
    /// Seconds the fight runs before the death dialogue. Update counts it down, and nothing in this
    /// class sets it back.
    /// </summary>
    private float               m_FightCountdown = 3.91666675f;


    void Awake()
    {
        // The first instance becomes the singleton, and any later one destroys its own GameObject.
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        else
        {
            Destroy(gameObject);
            Debug.LogWarning("Tried to create another NPCBouncer.");
        }
    }

    public static NPCBouncer GetInstance()
    {
        return m_Instance;
    }



    // Update is called once per frame
    void Update()
    {
        if (m_Fighting)
        {
            if (m_FightCountdown > 0.0f)
            {
                 m_FightCountdown -= Time.deltaTime;
            }
            else
            {
                // The flag drops first, so this ending branch runs only once per fight.
                m_Fighting          = false;

                m_BouncerAnimations.PlayIdle();
                m_FightCloudScript.StopFight();

                // Click to continue from death!
                GameManager.GetInstance().BlockInput(false);
                GameManager.GetInstance().DoVerbOverrideBase(m_DeathDialogue);
            }
        }
    }

    private void ShowBlockDialogue()
    {
        GameManager.GetInstance().DoVerbOverrideBase(m_BlockDialogue);
    }


    private void SetCheckPassIdle()
    {
        // Leaves index 6 as the only chosen Idle, with weight 1, so PlayIdle always picks it.
        m_BouncerAnimations.SetAnimationParameters(0, NPCAnimation.eAnimationType.Special, 0);
        m_BouncerAnimations.SetAnimationParameters(1, NPCAnimation.eAnimationType.Special, 0);
        m_BouncerAnimations.SetAnimationParameters(5, NPCAnimation.eAnimationType.Special, 0);
        m_BouncerAnimations.SetAnimationParameters(6, NPCAnimation.eAnimationType.Idle, 1f);

        m_BouncerAnimations.PlayIdle();
    }

    private void ResetIdle()
    {
        m_BouncerAnimations.SetAnimationParameters(6, NPCAnimation.eAnimationType.Special, 0);

        // Weights 0.20 and 0.80 add up to 1. A draw of 0.5 gives totals 0.20 then 1.00 and picks
        // index 1.
        m_BouncerAnimations.SetAnimationParameters(0, NPCAnimation.eAnimationType.Idle, 0.20f);
        m_BouncerAnimations.SetAnimationParameters(1, NPCAnimation.eAnimationType.Idle, 0.80f);

        m_BouncerAnimations.SetAnimationParameters(5, NPCAnimation.eAnimationType.Phonemes, 0);

        m_BouncerAnimations.PlayIdle();
    }

    private void SetCheckedPassPosition()
    {
        // Restores the normal idles, then moves the idle object to the checked-pass marker.
        ResetIdle();
        m_BouncerIdles.transform.position = m_CheckedPassPosition.transform.position;
    }

	// Resets the do count unless the bouncer himself is the target of a Do verb.
    public void CheckObject(eVerbState verbState, GameObject hitObject)
    {
        if (verbState != eVerbState.Do || hitObject != gameObject)
        {
            GameVariables.GetInstance().UpdateInt(eGameVariable.BouncerDoCount, 0);
        }
    }

    private void StartFight()
    {
        // Update starts counting down m_FightCountdown from the next frame.
        m_Fighting = true;
		PlayerController.GetInstance().HideNormalLarry(true);

        m_BouncerAnimations.StopAll();

        m_FightCloudScript.StartFight();

        // Records the death and clears the Do count, so the next Do on the bouncer counts from
        // zero.
        GameVariables.GetInstance().UpdateBool(eGameVariable.DeathByBouncer, true);
        GameVariables.GetInstance().UpdateInt(eGameVariable.BouncerDoCount, 0);

        // Disable Input until death scene is done!
        GameManager.GetInstance().BlockInput(true);
    }
}
