/*
 * A single walk-on NPC. When TriggerAppleman succeeds, it walks from a spawn point to a stop
 * point, opens its intro dialogue, and later walks back to the spawn point. SetPoints must be
 * called before any walk, because StartWalking reads both points. Update moves the NPC by
 * interpolating between two positions over a time derived from distance and speed. It also watches
 * the scrolling list panel opened by ShowNames, and runs the after-list dialogue once the panel
 * closes.
 */
using UnityEngine;

public class NPCAppleman : MonoBehaviour
{
    public enum eApplemanState
    {
        NotInScene,
        Idle,
        Enter,
        Exit
    }

    /// <summary>
    /// Chance per trigger check: one in three before the player holds the apple, one in five after.
    /// </summary>
    private const float m_PreAppleChance = 1.0f / 3.0f;
    private const float m_PostAppleChance = 1.0f / 5.0f;

    /// <summary>
    /// Speed in world units per second. Walk time is distance divided by this, so a 10-unit walk
    /// takes 2 seconds.
    /// </summary>
    private const float m_WalkSpeed = 5.0f;

    private static NPCAppleman m_Instance;

    /// <summary>
    /// The list text is preloaded only once, on the first frame where InventoryManager exists.
    /// </summary>
    private bool m_SetList = true;
    public NPCAnimation   m_ApplemanAnimations;
    public BoxCollider    m_ApplemanCollider;
    public GameObject     m_IntroDialogue;

    public GameObject     m_ScrollingTextPrefab;
    private ScrollingTextDisplay m_ScrollingText;
    private bool          m_ShowingList;
    public GameObject     m_AfterListDialogue;

    private GameObject    m_SpawnPoint;
    private GameObject    m_StopPoint;
    private Vector3       m_StartPosition;
    private Vector3       m_EndPosition;
    private float         m_WalkTime;
    private float         m_WalkCounter;

    private eApplemanState      m_ApplemanState = eApplemanState.NotInScene;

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
            Debug.LogWarning("Tried to create another NPCAppleman.");
        }
    }

    public static NPCAppleman GetInstance()
    {
        return m_Instance;
    }

    void Start()
    {
        // The scrolling text display is created once here; Update and ShowNames rely on it
        // existing.
        GameObject aTextDisplay = Instantiate(m_ScrollingTextPrefab) as GameObject;
        m_ScrollingText = aTextDisplay.GetComponent<ScrollingTextDisplay>();

        // Animations stay halted until a walk starts playing one.
        m_ApplemanAnimations.StopAll();
    }

    void Update()
    {
        if(m_SetList && InventoryManager.GetInstance() != null)
        {
            m_SetList = false;
            // Loads the list text only when the coveralls are held and the apple is not.
            if (InventoryManager.GetInstance().IsItemState(eInventoryItem.Coveralls, eInventoryItemState.InInventory) &&
            !InventoryManager.GetInstance().IsItemState(eInventoryItem.Apple, eInventoryItemState.InInventory))
            {
                m_ScrollingText.SetTextMultiPerLine("ApplemanKSList");
            }
        }
        
        // Checks if the panel is finished showing
        if (m_ShowingList && !m_ScrollingText.GetComponent<UIBistateInteractivePanel>().IsShowing)
        {
            // The flag drops before the dialogue starts, so each showing of the list triggers the
            // after-list dialogue only once.
            m_ShowingList = false;
            GameManager.GetInstance().DoVerbOverrideBase(m_AfterListDialogue);
        }


        if (m_ApplemanState == eApplemanState.Enter || m_ApplemanState == eApplemanState.Exit)
        {
            if (m_WalkCounter < m_WalkTime)
            {
                // Rate is elapsed time over total time; for example, 1 second into a 2-second walk
                // puts the NPC halfway.
                float aRate = m_WalkCounter / m_WalkTime;
                
                // clamp to 1.0f
                if (aRate > 1.0f)
                {
                    aRate = 1.0f;
                }
                
                gameObject.transform.position = Vector3.Lerp(m_StartPosition, m_EndPosition, aRate);
                m_WalkCounter += Time.deltaTime;
            }
            else
            {
                // On arrival the NPC becomes Idle and clickable, starts the intro dialogue, and
                // clears TriggerAppleman so that random checks fail until the variable is set
                // again. After an exit it returns to NotInScene with its animations halted.
                if (m_ApplemanState == eApplemanState.Enter)
                {
                    m_ApplemanState = eApplemanState.Idle;
                    m_ApplemanAnimations.PlayIdle();

                    m_ApplemanCollider.enabled = true;

                    GameManager.GetInstance().DoVerbOverrideBase(m_IntroDialogue);

                    GameVariables.GetInstance().UpdateBool(eGameVariable.TriggerAppleman, false);
                }
                else
                {
                    m_ApplemanState = eApplemanState.NotInScene;
                    m_ApplemanAnimations.StopAll();
                }
            }
        }
    }

    public void SetPoints(GameObject spawn, GameObject stop)
    {
        m_SpawnPoint = spawn;
        m_StopPoint = stop;
    }

    public bool TriggerAppleman(bool cheat = false)
    {
        // force the Appleman to Trigger
        if (cheat)
        {
            StartWalking(eApplemanState.Enter);
            return true;
        }

        // Returns false without rolling when the TriggerAppleman variable is off or the coveralls
        // are Nowhere.
        if (!GameVariables.GetInstance().GetBool(eGameVariable.TriggerAppleman) ||
            InventoryManager.GetInstance().IsItemState(eInventoryItem.Coveralls, eInventoryItemState.Nowhere))
        {
            return false;
        }

        float aProb = 0.0f;

        if (!InventoryManager.GetInstance().IsItemState(eInventoryItem.Apple, eInventoryItemState.InInventory))
        {
            aProb = m_PreAppleChance;
        }
        else
        {
            aProb = m_PostAppleChance;
        }

        // Random.value lies between 0 and 1, so a threshold of 1/3 succeeds about one time in
        // three.
        if (Random.value <= aProb)
        {
            StartWalking(eApplemanState.Enter);
            return true;
        }

        return false;
    }

    void Exit()
    {
        StartWalking(eApplemanState.Exit);
    }

    void StartWalking(eApplemanState aState)
    {
        // Any state other than Enter or Exit leaves everything unchanged.
        if (aState == eApplemanState.Enter)
        {
            m_StartPosition = m_SpawnPoint.transform.position;
            m_EndPosition = m_StopPoint.transform.position;
        }
        else if (aState == eApplemanState.Exit)
        {
            m_StartPosition = gameObject.transform.position;
            m_EndPosition = m_SpawnPoint.transform.position;
        }
        else
        {
            return;
        }

        m_ApplemanState = aState;

        // A zero distance gives zero walk time, so the next Update goes straight to the arrival or
        // exit branch.
        m_WalkTime = Vector3.Distance(m_StartPosition, m_EndPosition) / m_WalkSpeed;
        m_WalkCounter = 0.0f;

        // Flip facing left or right.
        Vector3 aNewScale = gameObject.transform.localScale;
        // Only the sign of the x scale is set, keeping its size: positive when walking left,
        // negative when walking right.
        if (m_EndPosition.x < m_StartPosition.x)
        {
            if (aNewScale.x < 0.0f)
            {
                aNewScale.x *= -1.0f;
            }
        }
        else
        {
            if (aNewScale.x > 0.0f)
            {
                aNewScale.x *= -1.0f;
            }
        }

        gameObject.transform.position = m_StartPosition;
        gameObject.transform.localScale = aNewScale;

        // Both entering and leaving play the entry at index 3, the numeric value of Exit. Its
        // sprite gets a fixed mirrored scale under the parent's flip.
        m_ApplemanAnimations.m_AnimationList[(int)(eApplemanState.Exit)].m_SuperSprite.gameObject.transform.localScale = new Vector3(-1, 1, 1);

        m_ApplemanAnimations.PlayAnimationAtIndex((int)(eApplemanState.Exit));

        // Clicks are disabled for the walk, and only the Enter arrival turns them back on.
        m_ApplemanCollider.enabled = false;
    }

    // Called from the dialogue to set the details about the big list and scroll it
    private void ShowNames()
    {
        // Set up state so that we can check when the panel to see when to trigger the after list dialogue
        m_ShowingList = true;

        // Block input so that the player doesn't interrupt the scrolling
        GameManager.GetInstance().BlockInput(true);

        m_ScrollingText.SetTextMultiPerLine("ApplemanKSList");
        m_ScrollingText.gameObject.GetComponent<UIBistateInteractivePanel>().Reveal();

        // Nearly Instant, scolling to be skipped
        m_ScrollingText.StartScrolling(0.001f);

        // Grant that achievement
        AchievementsManager.GetInstance().EarnAchievement(eAchievement.CreditWatch);
    }

    private void SetShowAppleIdle()
    {   
        // Leaves index 7 as the only chosen Idle, with weight 1, so PlayIdle always picks it.
        // Talking moves from index 6 to index 8.
        m_ApplemanAnimations.SetAnimationParameters(0, NPCAnimation.eAnimationType.Special, 0);
        m_ApplemanAnimations.SetAnimationParameters(1, NPCAnimation.eAnimationType.Special, 0);
        m_ApplemanAnimations.SetAnimationParameters(2, NPCAnimation.eAnimationType.Special, 0);
        m_ApplemanAnimations.SetAnimationParameters(6, NPCAnimation.eAnimationType.Special, 0);
        m_ApplemanAnimations.SetAnimationParameters(7, NPCAnimation.eAnimationType.Idle, 1f);
        m_ApplemanAnimations.SetAnimationParameters(8, NPCAnimation.eAnimationType.Phonemes, 0);

        m_ApplemanAnimations.PlayIdle();
    }

    private void ResetIdle()
    {
        // Stop using the show apple idle and talking animations.
        m_ApplemanAnimations.SetAnimationParameters(7, NPCAnimation.eAnimationType.Special, 0);
        m_ApplemanAnimations.SetAnimationParameters(8, NPCAnimation.eAnimationType.Special, 0);

        // These weights add up to 1.0, so every draw lands on index 0, 1 or 2. A draw of 0.5 gives
        // totals 0.35 then 0.65 and picks index 1.
        m_ApplemanAnimations.SetAnimationParameters(0, NPCAnimation.eAnimationType.Idle, 0.35f);
        m_ApplemanAnimations.SetAnimationParameters(1, NPCAnimation.eAnimationType.Idle, 0.30f);
        m_ApplemanAnimations.SetAnimationParameters(2, NPCAnimation.eAnimationType.Idle, 0.35f);

        // Index 6 becomes the talking animation again.
        m_ApplemanAnimations.SetAnimationParameters(6, NPCAnimation.eAnimationType.Phonemes, 0);

        m_ApplemanAnimations.PlayIdle();
    }

  public bool IsShowingList()
  {
      return m_ShowingList;
  }
}
