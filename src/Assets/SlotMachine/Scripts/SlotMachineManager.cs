/*
 * Runs a three-wheel slot machine minigame that bets against the money stored in GameVariables
 * under TotalMoney. Start builds the wheels and a hidden pay table. Spin takes the stake and
 * decides all three faces at once into m_SpinLine. Update then animates the wheels, stops them one
 * by one onto those faces, and calls CheckWinConditions to pay out. Update also drives the
 * win-glow flicker, the button sound and glow feedback, and press-and-hold repeat on the bet
 * buttons. m_GameInProgress blocks betting and the pay table during a spin, and m_ResetGame defers
 * Reset to the next Spin so the last result stays on screen.
 */
using System;
using UnityEngine;


public class SlotMachineManager : MonoBehaviour
{
    /// <summary>
    /// Allowed drift, in screen units on each axis, between where a bet-button hold started and the
    /// current pointer position. Moving further cancels the hold.
    /// </summary>
    private const float m_HoldVariance = 5.0f;
    /// <summary>
    /// Seconds a bet button must stay held before BetUp or BetDown fires again. Holding lasts a
    /// whole second gives about three steps.
    /// </summary>
    private const float m_HoldDownTime = .3f;
    private SlotMachineSFXManager m_SFXManager;
    public Texture2D SpinWheelTexture;
    public Texture2D m_PayTableTexture;
    public GameObject m_PayTable;
    public GameObject SpinWheel;
    public GameObject m_BetUpGlow;
    public GameObject m_BetDownGlow;
    public GameObject m_SpinGlow;
    public GameObject m_PayTableGlow;
    public UIButton m_BetUpButton;
    public UIButton m_BetDownButton;
    public UIButton m_SpinButton;
    public UIButton m_PayTableButton;
    /// <summary>
    /// Last control state seen for each button. CheckButtonState compares against these so a sound
    /// plays once per change rather than every frame.
    /// </summary>
    UIButton.CONTROL_STATE m_PrevStateBetUp;
    UIButton.CONTROL_STATE m_PrevStateBetDown;
    UIButton.CONTROL_STATE m_PrevStateSpin;
    UIButton.CONTROL_STATE m_PrevStatePayTable;
    /// <summary>
    /// The three wheel instances, left to right, created in Start and indexed by the same 0 to 2
    /// wheel index as m_SpinLine.
    /// </summary>
    GameObject[] SpinWheelsArray;
    public SimpleSprite m_ScreenTint;
    /// <summary>
    /// The numeric value of each symbol is also its index into m_UVPos, so the order here must
    /// match the order in which Start fills m_UVPos.
    /// </summary>
    enum m_eSpinWheelImage { Cherry = 0, Bell, Seven, Bar };
    /// <summary>
    /// Final face of each wheel. Spin fills it before any wheel stops, and CheckWinConditions reads
    /// it after the last wheel stops.
    /// </summary>
    m_eSpinWheelImage[] m_SpinLine;
    /// <summary>
    /// Bottom-left UV corner of one symbol. Each symbol covers a 0.5 by 0.5 quarter of the wheel
    /// texture.
    /// </summary>
    public struct m_UVPOS { public float x, y; };
    m_UVPOS[] m_UVPos;
    /// <summary>
    /// Current stake. BetUp and BetDown keep it at 1 or more while money allows, and several places
    /// clamp it down to the player's money.
    /// </summary>
    private int m_Bet = 0;
    private int gamecounter = 0;
    /// <summary>
    /// True from Spin until the third wheel stops. While set, Spin, BetUp, BetDown and PayTable
    /// change nothing.
    /// </summary>
    private bool m_GameInProgress = false;
    /// <summary>
    /// Makes Update read and show the money only once, on the first frame where GameVariables
    /// exists.
    /// </summary>
    private bool m_MoneyWasChecked = false;
    /// <summary>
    /// Set when a spin finishes, so the next Spin calls Reset first and the finished result stays
    /// visible until then.
    /// </summary>
    private bool m_ResetGame = false;
    private bool m_IsSpinning = false;
    /// <summary>
    /// Start as true so the very first spin can run without a Reset. Each is cleared when its wheel
    /// stops.
    /// </summary>
    private bool m_IsSpinning0 = true;
    private bool m_IsSpinning1 = true;
    private bool m_IsSpinning2 = true;
    /// <summary>
    /// Counts down from 3 while spinning. Wheel 0 stops below 2, wheel 1 below 1 and wheel 2 below
    /// 0, so the wheels stop about one second apart.
    /// </summary>
    private float m_SpinTimer = 3.0f;
    /// <summary>
    /// Counts down from 3 after a win. Update maps time windows of this value to glow patterns.
    /// </summary>
    private float m_WinGlowFlickerTimer = 3.0f;
    /// <summary>
    /// Upper bounds of the draw ranges Spin uses on a 0 to 12 roll. Spin lowers them as symbols are
    /// drawn, and Update restores them when the last wheel stops.
    /// </summary>
    private int cherry = 4;
    private int bell_1 = 4;
    private int bell_2 = 8;
    private int seven_1= 8;
    private int seven_2 = 11;
    /// <summary>
    /// Stays true after the flicker ends or is cut short, so Update turns every glow off once and
    /// then clears it.
    /// </summary>
    private bool m_JustWon = false;

    /// <summary>
    /// Expected order: bet text, money text, overlay message text, as read in Start.
    /// </summary>
    public GameObject[] m_SlotTextArray;
    private SpriteText m_BetText;
    private SpriteText m_MoneyText;
    private SpriteText m_OverlayText;

    /// <summary>
    /// True while the win flicker runs. Any bet, pay table or spin action clears it.
    /// </summary>
    private bool m_WonSpin = false;
    /// <summary>
    /// Remembers that the game was paused so the looping spin sound can be restarted on resume.
    /// </summary>
    private bool m_wasPaused = false;
    /// <summary>
    /// True while a bet button hold is being tracked. It is set only when the press landed on
    /// BetUpButton or BetDownButton.
    /// </summary>
    private bool betPressed = false;
    private float m_HoldDownTimer = 0.0f;    
    private Vector3 m_HoldMousePosition;
    private Vector3 m_HoldWorldPosition;
    /// <summary>
    /// Name of the object hit when the hold began. Holding uses it to pick BetDown or BetUp.
    /// </summary>
    private string whatPressed;

    private void Awake()
    {
        FontManager.m_instance.setChildren(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // Needs a scene object named SFXManager that carries a SlotMachineSFXManager. Otherwise
        // the GetComponent call fails here.
        m_SFXManager = GameObject.Find("SFXManager").GetComponent<SlotMachineSFXManager>();
        m_SpinLine = new m_eSpinWheelImage[3]; //array to hold each spin wheel's value
        SpinWheelsArray = new GameObject[3];

        // Index order matches m_eSpinWheelImage: 0 Cherry, 1 Bell, 2 Seven, 3 Bar.
        m_UVPos = new m_UVPOS[4];
        m_UVPos[0].x = 0.0f; m_UVPos[0].y = 0.5f; //UV position for Cherry
        m_UVPos[1].x = 0.5f; m_UVPos[1].y = 0.5f; //UV position for Bell
        m_UVPos[2].x = 0.0f; m_UVPos[2].y = 0.0f; //UV position for Seven
        m_UVPos[3].x = 0.5f; m_UVPos[3].y = 0.0f; //UV position for Bar
        TurnOffTintScreen();

        // The indices here fix the meaning of each entry in m_SlotTextArray.
        m_BetText = m_SlotTextArray[0].GetComponent<SpriteText>();
        m_MoneyText = m_SlotTextArray[1].GetComponent<SpriteText>();
        m_OverlayText = m_SlotTextArray[2].GetComponent<SpriteText>();

        // Horizontal positions of the three wheels, left, middle and right, used in the spawn loop
        // below.
        float[] xValues = new float[3] { -3.5f, -0.3f, 2.9f };

        // Replaces the prefab reference with the spawned instance. Later code toggles this
        // instance, which starts hidden.
        m_PayTable = Instantiate(m_PayTable) as GameObject;
        SimpleSprite renderer = m_PayTable.GetComponent<SimpleSprite>();
        renderer.SetTexture(m_PayTableTexture);
        m_PayTable.SetActive(false);

        //Spawn slotmachine
       GameObject spinningwheel;
       int ran = 0;
        for (int i = 0; i < 3; i++)
        {
            spinningwheel = Instantiate(SpinWheel, new Vector3(xValues[i], 2.1f, -3.3f), Quaternion.identity) as GameObject;
            renderer = spinningwheel.GetComponent<SimpleSprite>();
            renderer.SetTexture(SpinWheelTexture);
            // Random face for display only. The real result comes from Spin.
            ran = GetRandom(4);
            renderer.SetUVs(new Rect(m_UVPos[ran].x, m_UVPos[ran].y, 0.5f, 0.5f));
            SpinWheelsArray[i] = spinningwheel;
        }

        // Default stake before money is known. Update clamps it to the player's money once
        // GameVariables is available.
        m_Bet = 10;
        ChangeText(m_BetText, m_Bet.ToString());
        ChangeText(m_OverlayText, string.Empty);

    }

    // Update is called once per frame
    void Update()
    {
        // At timeScale 0 the looping spin sound is stopped and the rest of the frame is skipped,
        // so wheels, timers and input freeze.
        if (Time.timeScale == 0)
        {
            m_SFXManager.m_AudioSourceSpin.Stop();
            m_wasPaused = true;
            return;
        }

        // Restarts the spin loop only if a spin was running when the pause began.
        if (m_wasPaused && m_IsSpinning)
        {
            m_wasPaused = false;
            m_SFXManager.m_AudioSourceSpin.Play();
        }

        // Runs once, the first time GameVariables exists. Example: money 6 with the default bet 10
        // shows $6 and lowers the bet to 6.
        if (GameVariables.GetInstance() != null && m_MoneyWasChecked == false)
        {
            ChangeText(m_MoneyText, "$" + GetLarrysMoney());
            if (m_Bet > GetLarrysMoney())
            {
                m_Bet = GetLarrysMoney();
            }

            ChangeText(m_BetText, m_Bet.ToString());

            m_MoneyWasChecked = true;
        }

        // Runs before the spin logic every frame, so button glows and sounds react even while the
        // wheels turn.
        CheckButtonState();

        if (m_IsSpinning)
        {
            // Each wheel either stops on its decided face, with a stop sound, or shows a new
            // random face this frame.
            if (m_SpinTimer < 2.0f && m_IsSpinning0)
            {
                m_IsSpinning0 = false;
                m_SFXManager.PlayStop();
                CheckAndSetWheelPos(m_SpinLine, 0);
            }
            else if (m_IsSpinning0)
                SpinWheels(0);

            if (m_SpinTimer < 1.0f && m_IsSpinning1)
            {
                m_IsSpinning1 = false;
                m_SFXManager.PlayStop();
                CheckAndSetWheelPos(m_SpinLine, 1);
            }
            else if (m_IsSpinning1)
                SpinWheels(1);

            // Restores the draw thresholds that Spin lowered, so each spin starts from the same
            // odds.
            if (m_SpinTimer < 0.0f && m_IsSpinning2)
            {
                cherry = 4;
                bell_1 = cherry;
                bell_2 = 8;
                seven_1 = bell_2;
                seven_2 = 11;
                m_IsSpinning2 = false;
                m_SFXManager.PlayStop();
                m_SFXManager.m_AudioSourceSpin.Stop();
                CheckAndSetWheelPos(m_SpinLine, 2);
                m_IsSpinning = false;
                // Must follow setting wheel 2, since the payout reads m_SpinLine for all three
                // wheels. m_ResetGame then defers the timer and flag reset to the next Spin.
                CheckWinConditions();
                m_ResetGame = true;
                m_GameInProgress = false;
            }
            else if (m_IsSpinning2)
                SpinWheels(2);

            // Decremented after the checks, so a wheel stops on the first frame the timer is below
            // its threshold.
            m_SpinTimer -= Time.deltaTime;
        }

        //If the player won, flicker 4 times
        if (m_WonSpin)
        {
            // Timeline from 3 down to 0: all glows on at 3 to 2.8, off, on at 2.7 to 2.5, then
            // lights chase Spin, BetUp, BetDown and PayTable between 2.3 and 1.7. After that all
            // flash on at 1.6 to 1.4 and at 1.3 to 1.1, and are off otherwise.
            m_WinGlowFlickerTimer -= Time.deltaTime;

            // When the timer runs out, the flicker ends with all glows off, and the timer is reset
            // to 3 for the next win.
            if (m_WinGlowFlickerTimer <= 0)
            {
                m_WinGlowFlickerTimer = 3f;
                m_WonSpin = false;
                m_SpinGlow.renderer.enabled = false;
                m_BetUpGlow.renderer.enabled = false;
                m_BetDownGlow.renderer.enabled = false;
                m_PayTableGlow.renderer.enabled = false;
                return;
            }
            else if (m_WinGlowFlickerTimer < 3f && m_WinGlowFlickerTimer >= 2.8f)
            {
                m_SpinGlow.renderer.enabled = true;
                m_BetUpGlow.renderer.enabled = true;
                m_BetDownGlow.renderer.enabled = true;
                m_PayTableGlow.renderer.enabled = true;
                return;
            }
            else if (m_WinGlowFlickerTimer <= 2.7f && m_WinGlowFlickerTimer >= 2.5f)
            {
                m_SpinGlow.renderer.enabled = true;
                m_BetUpGlow.renderer.enabled = true;
                m_BetDownGlow.renderer.enabled = true;
                m_PayTableGlow.renderer.enabled = true;
                return;
            }
            else if (m_WinGlowFlickerTimer <= 2.3f && m_WinGlowFlickerTimer >= 2.2f)
            {
                m_SpinGlow.renderer.enabled = true;
                return;
            }
            else if (m_WinGlowFlickerTimer <= 2.2f && m_WinGlowFlickerTimer >= 2.1f)
            {
                m_BetUpGlow.renderer.enabled = true;
                return;
            }
            else if (m_WinGlowFlickerTimer <= 2.1f && m_WinGlowFlickerTimer >= 2.0f)
            {
                m_BetDownGlow.renderer.enabled = true;
                m_SpinGlow.renderer.enabled = false;
                return;
            }
            else if (m_WinGlowFlickerTimer <= 2.0f && m_WinGlowFlickerTimer >= 1.9f)
            {
                m_PayTableGlow.renderer.enabled = true;
                m_BetUpGlow.renderer.enabled = false;
                return;
            }
            else if (m_WinGlowFlickerTimer <= 1.9f && m_WinGlowFlickerTimer >= 1.8f)
            {
                m_BetDownGlow.renderer.enabled = false;
                return;
            }
            else if (m_WinGlowFlickerTimer <= 1.8f && m_WinGlowFlickerTimer >= 1.7f)
            {
                m_PayTableGlow.renderer.enabled = false;
                return;
            }
            else if (m_WinGlowFlickerTimer <= 1.6f && m_WinGlowFlickerTimer >= 1.4f)
            {
                m_SpinGlow.renderer.enabled = true;
                m_BetUpGlow.renderer.enabled = true;
                m_BetDownGlow.renderer.enabled = true;
                m_PayTableGlow.renderer.enabled = true;
                return;
            }
            else if (m_WinGlowFlickerTimer <= 1.3f && m_WinGlowFlickerTimer >= 1.1f)
            {
                
                m_SpinGlow.renderer.enabled = true;
                m_BetUpGlow.renderer.enabled = true;
                m_BetDownGlow.renderer.enabled = true;
                m_PayTableGlow.renderer.enabled = true;
                return;
            }
            else
            {
                m_SpinGlow.renderer.enabled = false;
                m_BetUpGlow.renderer.enabled = false;
                m_BetDownGlow.renderer.enabled = false;
                m_PayTableGlow.renderer.enabled = false;
            }

        }
        else if(m_JustWon)
        {
            m_JustWon = false;
            m_SpinGlow.renderer.enabled = false;
            m_BetUpGlow.renderer.enabled = false;
            m_BetDownGlow.renderer.enabled = false;
            m_PayTableGlow.renderer.enabled = false;
        }

        // Only the Began, Moved and Stationary touch phases are acted on here.
        if (GameManager.GetInstance().ForTouchInput())
        {
            foreach (UnityEngine.Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    StartHolding(touch.position);
                }
                else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    Holding(touch.position, whatPressed);
                }
            }

        }
        else if (Input.GetMouseButtonDown(0))
        {
            StartHolding(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            Holding(Input.mousePosition, whatPressed);
        }
        else
        {
            ResetHolding();
        }
        
    }

    /// <summary>
    /// Spins the dice results
    /// have to be careful about where we can access this function
    ///         If the bet is zero, they can't spin.
    /// </summary>
    private void Spin()
    {
        // Ignores the action unless the player controller exists and its verb state is Do. BetUp,
        // BetDown, PayTable and CheckButtonState use the same gate.
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }

        // Needs no spin running and money from 1 to 9999 that covers the bet.
        if (m_GameInProgress == false && GetLarrysMoney() >= m_Bet && GetLarrysMoney() < 10000 && m_Bet <= GetLarrysMoney() && GetLarrysMoney() > 0)
        {
            TurnOffTintScreen();
            ChangeText(m_OverlayText, string.Empty);
            m_WonSpin = false;
            m_WinGlowFlickerTimer = 3f;
            if (m_PayTable.activeSelf)
            {
                TurnOffTintScreen();
                m_PayTable.SetActive(false);
            }

            m_SFXManager.PlaySpin();

            // Reset runs before the flags are set, because it restores the timer and wheel flags
            // that the previous spin used up.
            if (m_ResetGame)
            {
                Reset();
            }

            m_IsSpinning = true;
            // The stake is taken up front. CheckWinConditions later adds back any winnings.
            SetLarrysMoney(-m_Bet);
            ChangeText(m_MoneyText, "$" + GetLarrysMoney());

            m_GameInProgress = true;

            // Each wheel rolls 0 to 12. Starting odds are Cherry 0 to 4 (5 values), Bell 5 to 8
            // (4), Seven 9 to 11 (3) and Bar 12 (1).
            int TotalofWheel = 13;
            for (int i = 0; i < 3; i++) //getting random value for spinning wheel
            {
                int ran = GetRandom(TotalofWheel);

                // bell_1 and seven_1 stay fixed during the draw. Example: after a Cherry, cherry
                // becomes 3, so a later roll of 4 matches none of the first three ranges and gives
                // Bar.
                if (ran <= cherry)
                {
                    m_SpinLine[i] = m_eSpinWheelImage.Cherry;
                }
                else if (ran > bell_1 && ran <= bell_2)
                {
                    m_SpinLine[i] = m_eSpinWheelImage.Bell;
                }
                else if (ran > seven_1 && ran <= seven_2)
                {
                    m_SpinLine[i] = m_eSpinWheelImage.Seven;
                }
                else
                {
                    m_SpinLine[i] = m_eSpinWheelImage.Bar;
                }

                // Each symbol drawn shrinks its own range by one value, and that value goes to Bar
                // for the remaining wheels of this spin.
                if (m_SpinLine[i] == m_eSpinWheelImage.Cherry)
                {
                    cherry--;
                }
                else if (m_SpinLine[i] == m_eSpinWheelImage.Bell)
                {
                    bell_2--;
                }
                else if (m_SpinLine[i] == m_eSpinWheelImage.Seven)
                {
                    seven_2--;
                }
            }
        }
        else if (GetLarrysMoney() == 0)
        {
            TurnOnTintScreen();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:15,18>")); // 'Out of money' - Larry
        }
        else if (m_GameInProgress == false && (GetLarrysMoney() < 1 || m_Bet > GetLarrysMoney()))
        {
            TurnOnTintScreen();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,39>")); //'Insufficient funds' - Default event in slotmachine
        }
        else if (m_GameInProgress == false && GetLarrysMoney() >= 10000)
        {
            TurnOnTintScreen();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:15,19>")); // 'Too Much $$$' - Larry
        }
    }

    /// <summary>
    /// Records a possible hold only when no text display is up and input is not blocked. A press
    /// anywhere else clears betPressed.
    /// </summary>
    private void StartHolding(Vector3 position)
    {
        if (!TextDisplay.GetInstance().IsActive() && !GameManager.GetInstance().IsBlockInputActive())
        {
            Vector3 worldPos;
            // Hit-tests the screen point with the Walk verb. Only the object name is checked
            // against the two bet buttons.
            GameObject hit = PlayerController.GetInstance().GetHitGameObject(position, out worldPos, eVerbState.Walk);
            if (hit != null && (hit.name == "BetDownButton" || hit.name == "BetUpButton"))
            {
                m_HoldDownTimer = 0.0f;
                m_HoldMousePosition = position;
                m_HoldWorldPosition = worldPos;
                betPressed = true;
                whatPressed = hit.name;
            }
            else
            {
                betPressed = false;
            }

        }

    }

    private void ResetHolding()
    {
        m_HoldDownTimer = 0.0f;
        betPressed = false;
    }

    /// <summary>
    /// Called every frame the pointer stays down. It repeats a bet step each time m_HoldDownTimer
    /// reaches m_HoldDownTime.
    /// </summary>
    private void Holding(Vector3 position, string buttonName)
    {

        if (betPressed == false)
        {            
            return;
        }

        // Compares against the position where the hold began, not the previous frame, so slow
        // drift also cancels once it passes m_HoldVariance.
        float xVariance = Mathf.Abs(m_HoldMousePosition.x - position.x);
        float yVariance = Mathf.Abs(m_HoldMousePosition.y - position.y);

        if (xVariance < m_HoldVariance && yVariance < m_HoldVariance)
        {
            m_HoldDownTimer += Time.deltaTime;
            if (m_HoldDownTimer >= m_HoldDownTime)
            {
                // Any name other than BetDownButton steps the bet up.
                if (buttonName == "BetDownButton")
                    BetDown();
                else
                    BetUp();
                m_HoldDownTimer = 0.0f;
            }
        }
        else
        {
            betPressed = false;
            ResetHolding();
            
        }
    }

    // Bet
    private void BetUp()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }

        if (m_PayTable.activeSelf)
        {
            TurnOffTintScreen();
            m_PayTable.SetActive(false);
        }

        // Raising is refused during a spin and when money is 0 or at least 10000.
        if (m_GameInProgress == false && GetLarrysMoney() < 10000 && GetLarrysMoney() != 0)
        {
            m_WonSpin = false;
            m_WinGlowFlickerTimer = 3f;
            TurnOffTintScreen();
            ChangeText(m_OverlayText, string.Empty);
            if (m_PayTable.activeSelf)
            {
                TurnOffTintScreen();
                m_PayTable.SetActive(false);
            }
            // Step size depends on the current bet: 1 below 100, 10 from 100 to 199, 20 from 200
            // to 999, and 100 from 1000.
            int higher = 1;
            if (m_Bet >= 100 && m_Bet < 200)
            {
                higher = 10;
                // The step is shortened to land exactly on the player's money. Example: bet 150
                // with money 155 gives a step of 5, so the bet becomes 155.
                if (m_Bet < GetLarrysMoney() && GetLarrysMoney() - m_Bet < 10)
                {
                    higher = GetLarrysMoney() - m_Bet;
                }
            }
            else if (m_Bet >= 200 && m_Bet < 1000)
            {
                higher = 20;
                if (m_Bet < GetLarrysMoney() && GetLarrysMoney() - m_Bet < 20)
                {
                    higher = GetLarrysMoney() - m_Bet;
                }
            }
            else if (m_Bet >= 1000)
            {
                higher = 100;
                if (m_Bet < GetLarrysMoney() && GetLarrysMoney() - m_Bet < 100)
                {
                    higher = GetLarrysMoney() - m_Bet;
                }
            }

            // If the bet already equals the money, no shortening applies, the full step
            // overshoots, and only the message is shown.
            if (m_Bet + higher <= GetLarrysMoney())
            {
                m_Bet = m_Bet + higher;
                ChangeText(m_BetText, m_Bet.ToString());
                TurnOffTintScreen();
                ChangeText(m_OverlayText, string.Empty);
            }
            else
            {
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,39>")); //'Insufficient funds' - Default event in slotmachine
            }
        }
        else if (GetLarrysMoney() == 0)
        {
            TurnOnTintScreen();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:15,18>")); // 'Out of money' - Larry
        }
        else if (GetLarrysMoney() >= 10000)
        {
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:15,19>")); // 'Too Much $$$' - Larry
        }       
    }

    //Lower the Bet base on their total money
    private void BetDown()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }

        if (m_PayTable.activeSelf)
        {
            TurnOffTintScreen();
            m_PayTable.SetActive(false);
        }

        // No upper money limit applies here, so the bet can be lowered even at 10000 or more.
        if (m_GameInProgress == false && GetLarrysMoney() != 0)
        {
            m_WonSpin = false;
            m_WinGlowFlickerTimer = 3f;
            TurnOffTintScreen();
            ChangeText(m_OverlayText, string.Empty);
            // Uses the same tiers as BetUp, based on the bet before lowering. Example: bet 100
            // drops to 90 and then falls in steps of 1. Bet 1000 drops to 900.
            int lower = 1;
            if (m_Bet >= 100 && m_Bet < 200)
            {
                lower = 10;
            }
            else if (m_Bet >= 200 && m_Bet < 1000)
            {
                lower = 20;
            }
            else if (m_Bet >= 1000)
            {
                lower = 100;
            }

            // Keeps the bet at 1 or more. A bet of 1 cannot go lower and shows the message
            // instead.
            if (m_Bet - lower >= 1)
            {
                m_Bet = m_Bet - lower;
                ChangeText(m_BetText, m_Bet.ToString());
                TurnOffTintScreen();
                ChangeText(m_OverlayText, string.Empty);
            }
            else
            {
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:15,20>")); // 'Can't lower anymore' - Larry
            }
        }
        else if (GetLarrysMoney() == 0)
        {
            TurnOnTintScreen();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:15,18>")); // 'Out of money' - Larry
        }
    }

    /// <summary>
    /// Toggles the pay table overlay, tinting the screen while it is open. It does nothing during a
    /// spin.
    /// </summary>
    private void PayTable()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }

        if (m_GameInProgress == false)
        {
            m_WonSpin = false;
            m_WinGlowFlickerTimer = 3f;
            TurnOffTintScreen();
            ChangeText(m_OverlayText, string.Empty);
            if (!m_PayTable.activeSelf)
            {
                TurnOnTintScreen();
                m_PayTable.SetActive(true);
            }
            else
            {
                if(GetLarrysMoney() < 10000)
                    TurnOffTintScreen();
                m_PayTable.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Checking if  win conditions were met 
    /// </summary>
    private void CheckWinConditions()
    {
        // The overlay shows the win text unless the final else branch below swaps in the lose
        // text.
        string WinText = LocalizationManager.LocalizeString("<stringid:15,21>"); // 'WINRAR!'

        // Both flags start true so the flicker runs. The losing branch clears them again.
        m_WonSpin = true;
        m_JustWon = true;
        // Payouts are multiples of the already-deducted bet. Cherry: one on wheel 0 gives 1x, two
        // give 2x, three give 4x. Bell: two give 2x, three give 4x. Seven: two give 3x, three give
        // 5x. Bar: three give 7x plus an achievement.
        if (m_SpinLine[0] == m_eSpinWheelImage.Cherry)
        {
            if (m_SpinLine[1] == m_eSpinWheelImage.Cherry)
            {
                if (m_SpinLine[2] == m_eSpinWheelImage.Cherry)
                {
                    SetLarrysMoney(m_Bet * 4);
                }
                else
                {
                    SetLarrysMoney(m_Bet * 2);
                }
            }
            else
            {
                // A single Cherry on the first wheel only returns the stake, so the money ends
                // where it was before the spin, yet it still counts as a win.
                SetLarrysMoney(m_Bet);
            }
            m_SFXManager.PlayWin();
        }
        else if (m_SpinLine[0] == m_eSpinWheelImage.Bell && m_SpinLine[1] == m_eSpinWheelImage.Bell)
        {	
            if (m_SpinLine[2] == m_eSpinWheelImage.Bell)
            {
                SetLarrysMoney(m_Bet * 4);
            }
            else
            {
                SetLarrysMoney(m_Bet * 2);
            }
            m_SFXManager.PlayWin();
        }
        else if (m_SpinLine[0] == m_eSpinWheelImage.Seven && m_SpinLine[1] == m_eSpinWheelImage.Seven)
        {
            if (m_SpinLine[2] == m_eSpinWheelImage.Seven)
            {
                SetLarrysMoney(m_Bet * 5);
            }
            else
            {
                SetLarrysMoney(m_Bet * 3);
            }
			m_SFXManager.PlayWin();
        }
        else if (m_SpinLine[0] == m_eSpinWheelImage.Bar && m_SpinLine[1] == m_eSpinWheelImage.Bar && m_SpinLine[2] == m_eSpinWheelImage.Bar)
        {
            SetLarrysMoney(m_Bet * 7);
            m_SFXManager.PlayWin();
            AchievementsManager.GetInstance().EarnAchievement(eAchievement.Yankmaster);
        }
        else
        {
            m_SFXManager.PlayLose();
            m_WonSpin = false;
            m_JustWon = false;
            WinText = LocalizationManager.LocalizeString("<stringid:15,22>"); // 'TRY AGAIN!'
        }

        ChangeText(m_OverlayText, WinText);
        ChangeText(m_MoneyText, "$" + GetLarrysMoney());

        // Lowers the bet to the remaining money so the next spin is affordable. At zero money the
        // bet is left unchanged.
        if (m_Bet > GetLarrysMoney() && GetLarrysMoney() > 0)
        {
            m_Bet = GetLarrysMoney();
            ChangeText(m_BetText, m_Bet.ToString());
        }
    }

    /// <summary>
    /// Get a Random number 
    /// </summary>
    /// <param name="max">Max number</param>
    /// <returns>Random number 0 to max</returns>
    private int GetRandom(int max)
    {
        // The integer Random.Range excludes its upper bound, so GetRandom(4) yields 0 to 3 and
        // GetRandom(13) yields 0 to 12.
        return UnityEngine.Random.Range(0, max);
    }	

    /// <summary>
    /// Reads TotalMoney from GameVariables. Callers assume GetInstance is not null.
    /// </summary>
    private int GetLarrysMoney()
    {
        return GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney);
    }

    /// <summary>
    /// Adds the argument to the current money rather than replacing it, so a negative value
    /// deducts. SetLarrysMoney(-m_Bet) takes the stake.
    /// </summary>
    private void SetLarrysMoney(int money)
    {
        GameVariables.GetInstance().UpdateInt(eGameVariable.TotalMoney, money + GetLarrysMoney());
    }

    /// <summary>
    /// Resetting the slot machine game
    /// we don't want to reset it at the end of each event
    /// gotta hold the result until the player click spin
    /// resets the event
    /// </summary>
    private void Reset()
    {
        // Called only from Spin when m_ResetGame is set. It restores the per-spin timer and wheel
        // flags and clamps the bet if money has fallen below it.
        m_ResetGame = false;
        m_IsSpinning0 = true;
        m_IsSpinning1 = true;
        m_IsSpinning2 = true;
        m_SpinTimer = 3.0f;
        gamecounter++;
        ChangeText(m_OverlayText, string.Empty);
        if (GetLarrysMoney() < m_Bet)
        {
            m_Bet = GetLarrysMoney();
            ChangeText(m_BetText, m_Bet.ToString());
        }
    }

    /// <summary>
    /// Assigns the string directly to the SpriteText. string.Empty clears a field.
    /// </summary>
    private void ChangeText(SpriteText text, string str)
    {
        text.Text = str;
    }

    //Just rotate the wheel. We'll just use uv offset to do this
    void SpinWheels(int index)
    {
        // Shows a random face on one wheel. Called every frame for each wheel still turning, which
        // gives the spinning look.
        int ran = GetRandom(4);
        SimpleSprite renderer = SpinWheelsArray[index].GetComponent<SimpleSprite>();
        renderer.SetUVs(new Rect(m_UVPos[ran].x, m_UVPos[ran].y, 0.5f, 0.5f));
    }

    /// <summary>
    /// Maps the decided symbol to its UV index, 0 to 3 in enum order, and shows that face as the
    /// wheel's final face.
    /// </summary>
    void CheckAndSetWheelPos(m_eSpinWheelImage[] spinWheel, int index)
    {
        int pos = 0;

        if (spinWheel[index] == m_eSpinWheelImage.Cherry)
        {
            pos = 0;
        }
        else if (spinWheel[index] == m_eSpinWheelImage.Bell)
        {
            pos = 1;
        }
        else if (spinWheel[index] == m_eSpinWheelImage.Seven)
        {
            pos = 2;
        }
        else
        {
            pos = 3;
        }
        SimpleSprite renderer = SpinWheelsArray[index].GetComponent<SimpleSprite>();
        renderer.SetUVs(new Rect(m_UVPos[pos].x, m_UVPos[pos].y, 0.5f, 0.5f));
    }

    /// <summary>
    /// Black at half alpha darkens the scene behind the overlay text or pay table.
    /// TurnOffTintScreen sets the same color fully transparent.
    /// </summary>
    private void TurnOnTintScreen()
    {
        m_ScreenTint.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.5f);
    }

    private void TurnOffTintScreen()
    {
        //Set the alpha to 00
        m_ScreenTint.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    }

    /// <summary>
    /// Gives press and release feedback for the four buttons. Because of the else-if chain, only
    /// the first button whose state differs from its recorded state is handled in a frame.
    /// </summary>
    private void CheckButtonState()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }

        // Pressed turns the glow on with a click. Disabled turns it off silently. Normal plays
        // that button's release sound only when the recorded state was not disabled.
        if (m_SpinButton.controlState != m_PrevStateSpin)
        {
            if (m_SpinButton.controlState == UIButton.CONTROL_STATE.PRESSED)
            {
                m_SFXManager.PlayButtonDown();
                m_PrevStateSpin = UIButton.CONTROL_STATE.PRESSED;       
                m_SpinGlow.renderer.enabled = true;         
            }
            else if (m_SpinButton.controlState == UIButton.CONTROL_STATE.DISABLED)
            {
                m_PrevStateSpin = UIButton.CONTROL_STATE.DISABLED;              
                m_SpinGlow.renderer.enabled = false;
            }
            else if (m_SpinButton.controlState == UIButton.CONTROL_STATE.NORMAL && m_PrevStateSpin != UIButton.CONTROL_STATE.DISABLED)
            {
                m_SFXManager.PlaySpinUp();
                m_PrevStateSpin = UIButton.CONTROL_STATE.NORMAL;
                m_SpinGlow.renderer.enabled = false;
            }
        }
        else if (m_BetDownButton.controlState != m_PrevStateBetDown)
        {
            if (m_BetDownButton.controlState == UIButton.CONTROL_STATE.PRESSED)
            {
                m_SFXManager.PlayButtonDown();
                m_PrevStateBetDown = UIButton.CONTROL_STATE.PRESSED;              
                m_BetDownGlow.renderer.enabled = true;                
            }
            else if (m_BetDownButton.controlState == UIButton.CONTROL_STATE.DISABLED)
            {
                m_PrevStateBetDown = UIButton.CONTROL_STATE.DISABLED;
                m_BetDownGlow.renderer.enabled = false;
            }
            else if (m_BetDownButton.controlState == UIButton.CONTROL_STATE.NORMAL && m_PrevStateBetDown != UIButton.CONTROL_STATE.DISABLED)
            {
                m_SFXManager.PlayBetLowerUp();
                m_PrevStateBetDown = UIButton.CONTROL_STATE.NORMAL;
                m_BetDownGlow.renderer.enabled = false;
            }
        }
        else if (m_BetUpButton.controlState != m_PrevStateBetUp)
        {
            if (m_BetUpButton.controlState == UIButton.CONTROL_STATE.PRESSED)
            {
                m_SFXManager.PlayButtonDown();
                m_PrevStateBetUp = UIButton.CONTROL_STATE.PRESSED;                
                m_BetUpGlow.renderer.enabled = true;
                
            }
            else if (m_BetUpButton.controlState == UIButton.CONTROL_STATE.DISABLED)
            {
                m_PrevStateBetUp = UIButton.CONTROL_STATE.DISABLED;
                m_BetUpGlow.renderer.enabled = false;
            }
            else if (m_BetUpButton.controlState == UIButton.CONTROL_STATE.NORMAL && m_PrevStateBetUp != UIButton.CONTROL_STATE.DISABLED)
            {
                m_SFXManager.PlayBetHigherUp();
                m_PrevStateBetUp = UIButton.CONTROL_STATE.NORMAL;
                m_BetUpGlow.renderer.enabled = false;
            }
        }
        else if (m_PayTableButton.controlState != m_PrevStatePayTable)
        {
            if (m_PayTableButton.controlState == UIButton.CONTROL_STATE.PRESSED)
            {
                m_SFXManager.PlayButtonDown();
                m_PrevStatePayTable = UIButton.CONTROL_STATE.PRESSED;
                m_PayTableGlow.renderer.enabled = true;
               
            }
            else if (m_PayTableButton.controlState == UIButton.CONTROL_STATE.DISABLED)
            {
                m_PrevStatePayTable = UIButton.CONTROL_STATE.DISABLED;
                m_PayTableGlow.renderer.enabled = false;
            }
            else if (m_PayTableButton.controlState == UIButton.CONTROL_STATE.NORMAL && m_PrevStatePayTable != UIButton.CONTROL_STATE.DISABLED)
            {
                m_SFXManager.PlayPayTableUp();
                m_PrevStatePayTable = UIButton.CONTROL_STATE.NORMAL;
                m_PayTableGlow.renderer.enabled = false;
            }
        }
        
    }
}
