/*
 * Runs a single-player blackjack table in a Unity scene. A 52-card deck is shuffled and dealt in
 * order; the main hand, an optional split hand and the dealer's hand are scored; wins and losses
 * are added to the shared TotalMoney game variable. The Deal, Stay, Split, DoubleDown, Surrender,
 * BetUp and BetDown handlers all read and change one set of shared fields (card counts, the deck
 * index, and flags such as m_Rules, m_GameInSession, m_ResetGame, m_WasSplit and m_CheckingHands),
 * so what a press does depends on those flags as much as on the button. A round goes: rules
 * dismissed, Deal draws two cards each, the player hits or stays, DealersTurn draws for the
 * dealer, and CheckWinConditions and CheckSplitHand settle each hand; a later press with
 * m_ResetGame set calls Reset, which clears the table and reshuffles. Update drives the button
 * glows, a one-time money refresh and hold-to-repeat bet changes from mouse or touch.
 */
using System;
using UnityEngine;

public class BlackJackMachineManager : MonoBehaviour
{
    /// <summary>
    /// Maximum drift, in screen pixels on each axis separately, that a held press on a bet button
    /// may move before Holding cancels the hold.
    /// </summary>
    private const float m_HoldVariance = 5f;

    /// <summary>
    /// Seconds a bet button must stay held for each automatic repeat: Holding fires one BetUp or
    /// BetDown each time the accumulated time reaches this value, then restarts the count, so a 0.9
    /// s hold gives three steps.
    /// </summary>
    private const float m_HoldDownTime = 0.3f;

    /// <summary>
    /// Gates Hit: while false, Hit does nothing. It is cleared when an unsplit hand is settled and
    /// set back to true by Reset.
    /// </summary>
    private bool m_LarrysTurn = true;

    public GameObject m_CardPrefab;

    public GameObject m_FlippedCardPrefab;

    public Texture2D[] m_CardTexArray;

    public SimpleSprite m_ScreenTint;

    /// <summary>
    /// Full 52-card deck, built suit by suit in Start and reshuffled in place by Shuffle; cards are
    /// not removed, and m_DecksDiscardCount points at the next one to deal.
    /// </summary>
    private m_Cards[] m_Deck;

    /// <summary>
    /// Each hand array has 8 slots. Slots 0 to 5 hold up to six cards; slot 6's val holds the hard
    /// total and slot 7's val the total with one ace counted as 11. HandScore writes both totals
    /// and BestHand reads them. The drawing code stops or stands at six cards, so a card does not
    /// overwrite a score slot.
    /// </summary>
    private m_Cards[] m_DealersHand;

    private m_Cards[] m_LarrysHand;

    /// <summary>
    /// Second hand made by Split; its first card is the main hand's original second card.
    /// </summary>
    private m_Cards[] m_SplitHand;

    /// <summary>
    /// Texture-atlas offsets: entries 0 to 12 are indexed by card value minus one, and entry 13 is
    /// the card-back cell used with texture 0. Each cell is a quarter of the texture in width and
    /// in height.
    /// </summary>
    private m_UVPOS[] m_CardUVs;

    /// <summary>
    /// Number of cards in each hand, which is also the index of the next free slot, since cards
    /// fill slots from 0 upward.
    /// </summary>
    private int m_LarrysCardCount;

    private int m_DealersCardCount;

    private int m_SplitsCardCount;

    /// <summary>
    /// Index of the next card in m_Deck to deal. Every draw increments it; Reset sets it back to 0
    /// after reshuffling, so each round deals from the top of a freshly shuffled deck.
    /// </summary>
    private int m_DecksDiscardCount;

    /// <summary>
    /// Stake per hand in whole money units. It is not deducted when cards are dealt; settlement
    /// adds or subtracts it afterwards. Update and Reset lower it to the player's money, and BetUp
    /// and BetDown step it.
    /// </summary>
    private int m_Bet;

    /// <summary>
    /// Has two uses. While m_Rules is true it is the rules-page counter that Stay advances (Start
    /// sets it to 1). Otherwise it is HandScore's running total, which must be 0 when HandScore is
    /// entered and is set back to 0 when it returns. Deal, BetUp and BetDown zero it when leaving
    /// the rules.
    /// </summary>
    private int m_Score;

    /// <summary>
    /// Last value returned by BestHand, kept only as a cache of that result.
    /// </summary>
    private int m_BestHand;

    /// <summary>
    /// Count of card objects CreateCard has made this round. The card made while it equals 1 also
    /// gets a face-down cover; in Deal's alternating order that is the dealer's first card.
    /// </summary>
    private int m_MasterCardCounter;

    /// <summary>
    /// True from a successful Split until CheckSplitHand settles the second hand.
    /// </summary>
    private bool m_WasSplit;

    /// <summary>
    /// True once play has moved to the split hand, so Hit draws to m_SplitHand instead of the main
    /// hand.
    /// </summary>
    private bool m_PlaySplitHand;

    /// <summary>
    /// Set by Hit when the main hand's best total goes over 21 (BestHand then returns 0);
    /// settlement treats it as a loss.
    /// </summary>
    private bool m_LarryBust;

    /// <summary>
    /// Set by CheckSplitResults when the split hand busts; Hit stops drawing to that hand once it
    /// is set.
    /// </summary>
    private bool m_SplitBust;

    /// <summary>
    /// Marks the round as finished: the next Deal press, or Stay while still in session, calls
    /// Reset instead of playing on.
    /// </summary>
    private bool m_ResetGame;

    /// <summary>
    /// True from the opening deal until DealersTurn runs or an unsplit main hand busts; BetDown and
    /// BetUp do nothing while it is set.
    /// </summary>
    private bool m_GameInSession;

    /// <summary>
    /// m_DoubleDown and m_DoubleDownSplit double the stake of the main hand and the split hand when
    /// each is settled.
    /// </summary>
    private bool m_DoubleDown;

    private bool m_DoubleDownSplit;

    /// <summary>
    /// True while the rules pages cover the table; the first Deal, BetUp or BetDown press clears
    /// it.
    /// </summary>
    private bool m_Rules = true;

    /// <summary>
    /// Makes Update refresh the money text and clamp the bet only once, after the rules are
    /// dismissed.
    /// </summary>
    private bool m_MoneyWasChecked;

    /// <summary>
    /// When set, Deal records the press in m_DealPressed instead of playing, and Update's
    /// WaitForSplitHandCheck then settles the split hand.
    /// </summary>
    private bool m_WasInput;

    private bool m_DealPressed;

    /// <summary>
    /// True while the insurance offer is on screen: the next Deal answers it as accepted, and Stay
    /// declines it.
    /// </summary>
    private bool m_Insurance;

    private bool m_WaitForInput;

    /// <summary>
    /// Set once the dealer has played in a split round; Deal then routes to Stay, which settles the
    /// split hand through CheckSplitHand.
    /// </summary>
    private bool m_CheckingHands;

    /// <summary>
    /// Offset of one quarter-by-quarter cell in a card texture atlas, passed to SetUVs together
    /// with a 0.25 width and height.
    /// </summary>
    public struct m_UVPOS
    {
        public float x;

        public float y;
    }

    /// <summary>
    /// One card: suit 1 to 4 picks the texture in m_CardTexArray, and val 1 to 13 picks the atlas
    /// cell (1 is the ace; 11 to 13 score 10). In slots 6 and 7 of a hand only val is used, to hold
    /// totals.
    /// </summary>
    public struct m_Cards
    {
        public int suit;

        public int val;

        /// <summary>
        /// Sprite of the card's face object, set by CreateCard.
        /// </summary>
        public SimpleSprite SSprite;

        /// <summary>
        /// Value of m_MasterCardCounter when the card was created, i.e. its place in this round's
        /// creation order.
        /// </summary>
        public int IDnum;

        public bool isFlipped;
    }

    /// <summary>
    /// True while the main hand is the active one; cleared when play switches to the split hand,
    /// which is how Deal and DoubleDown pick which hand to act on.
    /// </summary>
    private bool m_playingMainhand = true;

    /// <summary>
    /// Spawn point for the next main-hand card. Each draw moves it one unit right and 0.1 along z,
    /// so the cards overlap without sharing a depth. Reset restores all three spawn points.
    /// </summary>
    private Vector3 m_LarrysCardVec = new Vector3(-5f, -2f, -2f);

    private Vector3 m_SplitCardVec = new Vector3(-5f, 1.5f, -2f);

    private Vector3 m_DealersCardVec = new Vector3(-5f, 5f, -2f);

    /// <summary>
    /// Needs five entries, read in Start in this order: bet, main-hand score, split-hand score,
    /// money and overlay text.
    /// </summary>
    public GameObject[] m_BlackJackTextArray;

    private SpriteText m_BetText;

    private SpriteText m_LarryText;

    private SpriteText m_SplitText;

    private SpriteText m_MoneyText;

    private SpriteText m_OverlayText;

    /// <summary>
    /// Glow objects whose renderers CheckButtonState enables while the matching button is pressed.
    /// </summary>
    public GameObject m_BetUpGlow;

    public GameObject m_BetDownGlow;

    public GameObject m_DealGlow;

    public GameObject m_StayGlow;

    public GameObject m_SplitGlow;

    public GameObject m_SurrenderGlow;

    public GameObject m_DoubleDownGlow;

    public UIButton m_BetUpButton;

    public UIButton m_BetDownButton;

    public UIButton m_DealButton;

    public UIButton m_StayButton;

    public UIButton m_SplitButton;

    public UIButton m_SurrenderButton;

    public UIButton m_DoubleDownButton;

    /// <summary>
    /// Last button state CheckButtonState acted on, one per button, so it reacts only to changes.
    /// </summary>
    private UIButton.CONTROL_STATE m_PrevStateBetUp;

    private UIButton.CONTROL_STATE m_PrevStateBetDown;

    private UIButton.CONTROL_STATE m_PrevStateDeal;

    private UIButton.CONTROL_STATE m_PrevStateStay;

    private UIButton.CONTROL_STATE m_PrevStateSplit;

    private UIButton.CONTROL_STATE m_PrevStateSurrender;

    private UIButton.CONTROL_STATE m_PrevStateDoubleDown;

    private BlackJackMachineSFXManager m_BJSFXManager;

    /// <summary>
    /// Points at the table that woke most recently.
    /// </summary>
    public static BlackJackMachineManager instance = null;

    /// <summary>
    /// True while a press that began on a bet button is tracked for hold-to-repeat; whatPressed
    /// keeps that button's GameObject name.
    /// </summary>
    private bool betPressed;

    /// <summary>
    /// Time held since the press began or since the last repeat.
    /// </summary>
    private float m_HoldDownTimer;

    /// <summary>
    /// Screen position where the hold began, compared with the current pointer to detect drift.
    /// </summary>
    private Vector3 m_HoldMousePosition;

    private Vector3 m_HoldWorldPosition;

    private string whatPressed;

    private void Awake()
    {
        FontManager.m_instance.setChildren(base.gameObject);
        instance = this;
    }

    /// <summary>
    /// Looks up the sound manager and the text fields, fills the atlas table, builds an ordered
    /// deck, shuffles it and opens on the first rules page. Every handler uses the arrays created
    /// here, so none can run before Start.
    /// </summary>
    private void Start()
    {
        m_BJSFXManager = GetComponent<BlackJackMachineSFXManager>();
        m_BetText = m_BlackJackTextArray[0].GetComponent<SpriteText>();
        m_LarryText = m_BlackJackTextArray[1].GetComponent<SpriteText>();
        m_SplitText = m_BlackJackTextArray[2].GetComponent<SpriteText>();
        m_MoneyText = m_BlackJackTextArray[3].GetComponent<SpriteText>();
        m_OverlayText = m_BlackJackTextArray[4].GetComponent<SpriteText>();
        m_Deck = new m_Cards[52];
        m_DealersHand = new m_Cards[8];
        m_LarrysHand = new m_Cards[8];
        m_SplitHand = new m_Cards[8];
        m_CardUVs = new m_UVPOS[14];
        // Each pair is the offset of one 0.25 by 0.25 cell; which cell belongs to which value
        // follows the layout of the textures in m_CardTexArray.
        m_CardUVs[0].x = 0f;
        m_CardUVs[0].y = 0f;
        m_CardUVs[1].x = 0f;
        m_CardUVs[1].y = 0.75f;
        m_CardUVs[2].x = 0.25f;
        m_CardUVs[2].y = 0.75f;
        m_CardUVs[3].x = 0.5f;
        m_CardUVs[3].y = 0.75f;
        m_CardUVs[4].x = 0.75f;
        m_CardUVs[4].y = 0.75f;
        m_CardUVs[5].x = 0f;
        m_CardUVs[5].y = 0.5f;
        m_CardUVs[6].x = 0.25f;
        m_CardUVs[6].y = 0.5f;
        m_CardUVs[7].x = 0.5f;
        m_CardUVs[7].y = 0.5f;
        m_CardUVs[8].x = 0.75f;
        m_CardUVs[8].y = 0.5f;
        m_CardUVs[9].x = 0f;
        m_CardUVs[9].y = 0.25f;
        m_CardUVs[10].x = 0.25f;
        m_CardUVs[10].y = 0.25f;
        m_CardUVs[11].x = 0.5f;
        m_CardUVs[11].y = 0.25f;
        m_CardUVs[12].x = 0.75f;
        m_CardUVs[12].y = 0.25f;
        m_CardUVs[13].x = 0.5f;
        m_CardUVs[13].y = 0f;
        // Builds the deck suit by suit: indices 0 to 12 are suit 1 with values 1 to 13, index 13
        // is suit 2 value 1, and so on up to index 51.
        int cardIndex = 0;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 13; j++)
            {
                m_Deck[cardIndex].suit = i + 1;
                m_Deck[cardIndex].val = j + 1;
                cardIndex++;
            }
        }
        Shuffle();
        // A loaded save restores the stored bet; any other load state starts the bet at 10.
        if (GameManager.GetInstance().GetLoadState().ToString() == "SavedGame")
        {
            m_Bet = GetBlackJackBet();
        }
        else
        {
            m_Bet = 10;
        }
        // Rules page 1 is showing; Stay advances the pages from here.
        m_Score = 1;
        TurnOnTintScreen();
        m_OverlayText.SetCharacterSize(5f);
        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,4>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,5>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,6>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,7>"));
    }

    /// <summary>
    /// Overwrites the bet directly. It does not refresh m_BetText or store the value; Update and
    /// Reset later lower it to the player's money.
    /// </summary>
    public void SetBet(int b)
    {
        m_Bet = b;
    }

    private void Update()
    {
        CheckButtonState();
        // Runs once, after the rules are dismissed and the game variables exist. It shows the
        // money and lowers the bet to the money if it is higher, so a bet of 10 with 6 money
        // becomes 6.
        if (GameVariables.GetInstance() && !m_MoneyWasChecked && !m_Rules)
        {
            ChangeText(m_MoneyText, "$" + GetLarrysMoney());
            if (m_Bet > GetLarrysMoney())
            {
                m_Bet = GetLarrysMoney();
            }
            ChangeText(m_BetText, m_Bet.ToString());
            m_MoneyWasChecked = true;
        }
        if (m_WasInput)
        {
            WaitForSplitHandCheck();
        }
        // Touch input: a touch that begins starts a hold, and one that stays or moves continues
        // it. Mouse input: a press starts the hold, holding continues it, and no button clears it.
        if (GameManager.GetInstance().ForTouchInput())
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    StartHolding(touch.position);
                }
                else if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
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

    private void WaitForInput()
    {
        if (m_WaitForInput)
        {
            m_WaitForInput = false;
        }
    }

    private void CheckForInput()
    {
        if (!m_WaitForInput)
        {
            m_WaitForInput = true;
        }
    }

    /// <summary>
    /// Fisher-Yates shuffle of all 52 cards in place: each position from 51 down swaps with a
    /// random position at or below it. The integer Random.Range excludes its upper bound, hence i +
    /// 1.
    /// </summary>
    private void Shuffle()
    {
        for (int i = 51; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            m_Cards card = m_Deck[i];
            m_Deck[i] = m_Deck[j];
            m_Deck[j] = card;
        }
    }

    /// <summary>
    /// Settles the main hand against the dealer and adds the result to the money. Six cards that
    /// are not bust win one bet, not doubled. Otherwise a hand that is not bust is compared with
    /// the dealer, and the stake doubles for a doubled-down hand. A busted dealer scores 0 in
    /// BestHand, so any live hand beats it in that comparison. A busted hand only gets the bust
    /// sound and message; Hit deducts that loss itself.
    /// </summary>
    private void CheckWinConditions(m_Cards[] hand, string str, bool doubleDown, int cardCount)
    {
        if (cardCount == 6 && BestHand(hand) <= 21 && BestHand(hand) != 0)
        {
            SetLarrysMoney(m_Bet);
            m_BJSFXManager.PlayWin();
            if (!m_WasSplit)
            {
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,36>") + " " + m_Bet);
            }
            else
            {
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,24>"));
            }
        }
        else if (!m_LarryBust)
        {
            if (BestHand(m_DealersHand) <= 21)
            {
                if (BestHand(hand) > BestHand(m_DealersHand))
                {
                    // Example: a bet of 10 wins 10, or 20 after a double-down, and the shown
                    // amount matches what was paid.
                    int winnings = m_Bet;
                    if (!m_DoubleDown)
                    {
                        SetLarrysMoney(winnings);
                    }
                    else
                    {
                        SetLarrysMoney(winnings * 2);
                        winnings = m_Bet * 2;
                    }
                    m_BJSFXManager.PlayWin();
                    if (!m_WasSplit)
                    {
                        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,36>") + " " + winnings);
                    }
                    else
                    {
                        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,24>"));
                    }
                }
                else if (BestHand(hand) < BestHand(m_DealersHand))
                {
                    // The stake was not taken when the cards were dealt, so a loss is deducted
                    // here: 10 on a bet of 10, or 20 when doubled.
                    int loss = m_Bet;
                    if (!m_DoubleDown)
                    {
                        SetLarrysMoney(-loss);
                    }
                    else
                    {
                        SetLarrysMoney(-loss * 2);
                    }
                    m_BJSFXManager.PlayBust();
                    if (!m_WasSplit)
                    {
                        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,37>"));
                    }
                    else
                    {
                        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,25>"));
                    }
                }
                else if (BestHand(hand) == BestHand(m_DealersHand))
                {
                    // Equal totals push and the money is unchanged.
                    m_BJSFXManager.PlayPush();
                    if (!m_WasSplit)
                    {
                        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,40>"));
                    }
                    else
                    {
                        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,41>"));
                    }
                }
            }
            else
            {
                int winnings = m_Bet;
                if (!m_DoubleDown)
                {
                    SetLarrysMoney(winnings);
                }
                else
                {
                    SetLarrysMoney(winnings * 2);
                    winnings = m_Bet * 2;
                }
                m_BJSFXManager.PlayWin();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,30>"));
            }
        }
        else
        {
            m_BJSFXManager.PlayBust();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,31>"));
        }
    }

    /// <summary>
    /// Returns the higher of the two totals HandScore stored in slots 6 and 7 that is 21 or less,
    /// or 0 when both exceed 21 (a bust). Example: A,6 stores 7 and 17, so 17 is returned; A,6,9
    /// stores 16 and 26, so 16 is returned. Without an ace, slot 7 stays 0 and cannot beat slot 6.
    /// </summary>
    private int BestHand(m_Cards[] hand)
    {
        if (hand[6].val < 22 && hand[7].val < 22)
        {
            if (hand[6].val > hand[7].val)
            {
                m_BestHand = hand[6].val;
            }
            else
            {
                m_BestHand = hand[7].val;
            }
        }
        else if (hand[6].val < 22)
        {
            m_BestHand = hand[6].val;
        }
        else if (hand[7].val < 22)
        {
            m_BestHand = hand[7].val;
        }
        else
        {
            m_BestHand = 0;
        }
        return m_BestHand;
    }

    /// <summary>
    /// Offers insurance when the dealer's second card, the face-up one, is an ace. It tints the
    /// screen, shows the offer and sets m_Insurance, so the next Deal accepts it or Stay declines
    /// it.
    /// </summary>
    private void Insurance()
    {
        if (PlayerController.GetInstance() != null && PlayerController.GetInstance().GetVerbState() == eVerbState.Do && m_DealersHand[1].val == 1)
        {
            m_OverlayText.SetCharacterSize(5f);
            TurnOnTintScreen();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,35>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,43>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,44>"));
            m_Insurance = true;
        }
    }

    /// <summary>
    /// Adds up the first cardCount cards in m_Score, counting 11 to 13 as 10 and aces as 1. It
    /// writes the hard total to slot 6 and, if any ace is present, that total plus 10 to slot 7, so
    /// at most one ace counts as 11. The label shows only 21 when the soft total is 21, shows
    /// "hard/soft" while the soft total is under 21, and otherwise shows the hard total. Example:
    /// A,5 gives 6 and 16 and shows 6/16; A,5,K gives 16 and 26 and shows 16.
    /// </summary>
    private void HandScore(m_Cards[] hand, int cardCount, SpriteText text)
    {
        bool hasAce = false;
        for (int i = 0; i < cardCount; i++)
        {
            if (hand[i].val == 1)
            {
                hasAce = true;
            }
            if (hand[i].val > 10)
            {
                m_Score += 10;
            }
            else
            {
                m_Score += hand[i].val;
            }
        }
        // Writing the totals into slots 6 and 7 is why a hand must hold no more than six cards.
        hand[6].val = m_Score;
        if (hasAce)
        {
            hand[7].val = m_Score + 10;
        }
        if (text)
        {
            string scoreText;
            if (hand[7].val == 21)
            {
                scoreText = hand[7].val.ToString();
            }
            else if (hasAce && hand[7].val < 21)
            {
                scoreText = hand[6].val + "/" + hand[7].val;
            }
            else
            {
                scoreText = hand[6].val.ToString();
            }
            ChangeText(text, scoreText);
        }
        // Leaves m_Score at 0 for the next call.
        m_Score = 0;
    }

    /// <summary>
    /// Called with the player's hand after the opening deal, and with the dealer's hand when
    /// insurance is accepted. A 21 ends the round. With insurance pending, the hole card is
    /// revealed and the player gains half the bet, then loses the full bet: a net -5 on a bet of
    /// 10. Otherwise a dealer 21 pushes, and a player 21 pays 3 to 2 with integer division (a bet
    /// of 10 pays 15, a bet of 5 pays 7). Without a 21 but with insurance pending, half the bet is
    /// lost (a bet of 15 loses 7).
    /// </summary>
    private void CheckBlackjack(m_Cards[] hand)
    {
        if (BestHand(hand) == 21)
        {
            if (m_Insurance)
            {
                UnityEngine.Object.DestroyImmediate(GameObject.FindGameObjectWithTag("FlippedCard"));
                SetLarrysMoney(m_Bet / 2);
                SetLarrysMoney(-m_Bet);
                ChangeText(m_MoneyText, "$" + GetLarrysMoney());
                m_GameInSession = false;
            }
            else if (BestHand(m_DealersHand) == 21)
            {
                m_BJSFXManager.PlayPush();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,40>"));
            }
            else
            {
                m_BJSFXManager.PlayWin();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,34>"));
                SetLarrysMoney(m_Bet * 3 / 2);
            }
            m_ResetGame = true;
        }
        else if (m_Insurance)
        {
            SetLarrysMoney(-m_Bet / 2);
            ChangeText(m_MoneyText, "$" + GetLarrysMoney());
        }
    }

    /// <summary>
    /// Runs after each card drawn to the split hand. A live split hand at six cards only shows the
    /// six-card message; CheckSplitHand pays it later. A bust split hand sets m_SplitBust and costs
    /// one bet at once. If the main hand is bust too, a second bet is taken and the round ends.
    /// Otherwise the round continues in the same order as Stay's end of a hand.
    /// </summary>
    private void CheckSplitResults(m_Cards[] hand, int cardCount, string str, bool splitHand)
    {
        if (BestHand(hand) <= 21 && BestHand(hand) > 0)
        {
            if (cardCount == 6)
            {
                m_BJSFXManager.PlayWin();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,26>"));
            }
        }
        else
        {
            if (!splitHand)
            {
                return;
            }
            m_SplitBust = true;
            SetLarrysMoney(-m_Bet);
            if (m_LarryBust)
            {
                SetLarrysMoney(-m_Bet);
                m_ResetGame = true;
                m_BJSFXManager.PlayBust();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,65>"));
            }
            else if (m_SplitsCardCount > 1)
            {
                m_CheckingHands = true;
                DealersTurn();
                if (!m_LarryBust)
                {
                    CheckWinConditions(m_LarrysHand, "You", m_DoubleDown, m_LarrysCardCount);
                }
                else if (m_LarryBust)
                {
                    m_BJSFXManager.PlayBust();
                    ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,47>"));
                    SetLarrysMoney(-m_Bet);
                }
                ChangeText(m_MoneyText, "$" + GetLarrysMoney());
            }
            else if (!m_WasSplit)
            {
                m_LarrysTurn = false;
                if (!m_LarryBust)
                {
                    DealersTurn();
                    CheckWinConditions(m_LarrysHand, "You", m_DoubleDown, m_LarrysCardCount);
                }
                else
                {
                    m_BJSFXManager.PlayBust();
                    ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,37>"));
                    SetLarrysMoney(-m_Bet);
                }
                ChangeText(m_MoneyText, "$" + GetLarrysMoney());
                m_ResetGame = true;
            }
            else
            {
                // Deals the split hand's second card and moves play to that hand; m_PlaySplitHand
                // makes later hits draw here.
                m_playingMainhand = false;
                m_SplitHand[1] = m_Deck[m_DecksDiscardCount];
                m_DecksDiscardCount++;
                m_SplitsCardCount++;
                CreateCard(m_SplitHand, m_SplitsCardCount - 1, m_SplitCardVec);
                HandScore(m_SplitHand, m_SplitsCardCount, m_SplitText);
                m_PlaySplitHand = true;
            }
        }
    }

    /// <summary>
    /// Ends a round: it clears all three hands including their score slots, zeroes the counters and
    /// flags, refreshes the labels, lowers the bet to the money if needed, reshuffles and destroys
    /// the card objects. It keeps m_Bet, m_Rules and m_MoneyWasChecked, so the next Deal starts a
    /// fresh round at the same stake.
    /// </summary>
    private void Reset()
    {
        for (int i = 0; i < 8; i++)
        {
            m_LarrysHand[i].val = 0;
            m_LarrysHand[i].suit = 0;
            m_LarrysHand[i].IDnum = 0;
            m_LarrysHand[i].isFlipped = false;
            m_LarrysHand[i].SSprite = null;
            m_DealersHand[i].val = 0;
            m_DealersHand[i].suit = 0;
            m_DealersHand[i].IDnum = 0;
            m_DealersHand[i].isFlipped = false;
            m_DealersHand[i].SSprite = null;
            m_SplitHand[i].val = 0;
            m_SplitHand[i].suit = 0;
            m_SplitHand[i].IDnum = 0;
            m_SplitHand[i].isFlipped = false;
            m_SplitHand[i].SSprite = null;
        }
        m_LarrysCardCount = 0;
        m_DealersCardCount = 0;
        m_SplitsCardCount = 0;
        m_DecksDiscardCount = 0;
        m_Score = 0;
        m_BestHand = 0;
        m_MasterCardCounter = 0;
        m_WasSplit = false;
        m_LarrysTurn = true;
        m_PlaySplitHand = false;
        m_LarryBust = false;
        m_SplitBust = false;
        m_ResetGame = false;
        m_GameInSession = false;
        m_DoubleDown = false;
        m_DoubleDownSplit = false;
        m_Insurance = false;
        m_DealPressed = false;
        m_playingMainhand = true;
        m_CheckingHands = false;
        ChangeText(m_BetText, m_Bet.ToString());
        ChangeText(m_LarryText, string.Empty);
        ChangeText(m_SplitText, string.Empty);
        ChangeText(m_OverlayText, string.Empty);
        ChangeText(m_MoneyText, "$" + GetLarrysMoney());
        if (GetLarrysMoney() < m_Bet)
        {
            m_Bet = GetLarrysMoney();
            ChangeText(m_BetText, m_Bet.ToString());
        }
        // Reshuffling with m_DecksDiscardCount back at 0 makes the next round deal from a full
        // deck.
        Shuffle();
        // The face-down cover is removed with DestroyImmediate, while the face cards use Destroy,
        // which takes effect at the end of the frame.
        GameObject flippedCard = GameObject.FindGameObjectWithTag("FlippedCard");
        if (flippedCard)
        {
            UnityEngine.Object.DestroyImmediate(flippedCard);
        }
        foreach (GameObject card in GameObject.FindGameObjectsWithTag("BlackJackCard"))
        {
            UnityEngine.Object.Destroy(card);
        }
        // Restores the spawn points that earlier draws moved.
        m_LarrysCardVec = new Vector3(-5f, -2f, -2f);
        m_SplitCardVec = new Vector3(-5f, 1.5f, -2f);
        m_DealersCardVec = new Vector3(-5f, 5f, -2f);
    }

    /// <summary>
    /// Splits a two-card main hand whose cards score the same (10, J, Q and K all count as 10) when
    /// the money covers twice the bet. The main hand's second card moves to slot 0 of m_SplitHand,
    /// a new card replaces it, and the main hand is played first. If the split is refused an error
    /// sound plays, plus a message when money is short.
    /// </summary>
    private void Split()
    {
        // Like the other button handlers, it ignores input unless the player's verb state is Do.
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }
        if (m_GameInSession && !m_Insurance && !m_WasSplit)
        {
            m_BJSFXManager.PlaySplit();
            int firstValue = m_LarrysHand[0].val;
            if (firstValue > 10)
            {
                firstValue = 10;
            }
            int secondValue = m_LarrysHand[1].val;
            if (secondValue > 10)
            {
                secondValue = 10;
            }
            if (firstValue == secondValue && m_LarrysCardCount == 2 && GetLarrysMoney() >= m_Bet * 2)
            {
                m_BJSFXManager.PlayCard();
                m_SplitHand[0] = m_LarrysHand[1];
                m_SplitsCardCount++;
                m_BJSFXManager.PlayCard();
                m_LarrysHand[1] = m_Deck[m_DecksDiscardCount];
                m_DecksDiscardCount++;
                m_WasSplit = true;
                // The replacement card is spawned one unit left of the spawn point, over the old
                // second card. In a first round the point starts at -5 and two draws move it to
                // -3, so the card lands at x -4 with z -2.2. The point is then restored and moved
                // on in z.
                m_LarrysCardVec.x -= 1f;
                CreateCard(m_LarrysHand, m_LarrysCardCount - 1, m_LarrysCardVec);
                HandScore(m_LarrysHand, m_LarrysCardCount, m_LarryText);
                m_LarrysCardVec.x += 1f;
                m_LarrysCardVec.z -= 0.1f;
                CreateCard(m_SplitHand, m_SplitsCardCount - 1, m_SplitCardVec);
                m_SplitCardVec.x += 1f;
                m_SplitCardVec.z -= 0.1f;
                return;
            }
            if (GetLarrysMoney() < m_Bet * 2)
            {
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,39>"));
            }
        }
        m_BJSFXManager.PlayError();
    }

    /// <summary>
    /// One button with several meanings, picked by state in this order: dismiss the rules, reset a
    /// finished round, settle a split hand after the dealer has played, or play when money is under
    /// 10000 and covers the bet. In play it deals a new round if the main hand is empty, answers a
    /// pending insurance offer, or acts as Hit on the active hand, or as Stay once that hand totals
    /// 21.
    /// </summary>
    private void Deal()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }
        m_BJSFXManager.PlayDeal();
        if (m_Rules)
        {
            m_BJSFXManager.PlayDeal();
            TurnOffTintScreen();
            m_Score = 0;
            m_Rules = false;
            m_OverlayText.SetCharacterSize(7f);
            ChangeText(m_OverlayText, string.Empty);
            ChangeText(m_BetText, m_Bet.ToString());
        }
        else if (m_ResetGame)
        {
            m_BJSFXManager.PlayDeal();
            Reset();
        }
        else if (m_CheckingHands)
        {
            m_BJSFXManager.PlayDeal();
            Stay();
        }
        else if (GetLarrysMoney() < 10000 && m_Bet <= GetLarrysMoney())
        {
            m_BJSFXManager.PlayDeal();
            TurnOffTintScreen();
            ChangeText(m_OverlayText, string.Empty);
            // Slot 0's val is 0 only before a round's first card, so this detects an empty table;
            // CheckIfCanPlay needs at least 2 money.
            if (m_LarrysHand[0].val == 0 && CheckIfCanPlay())
            {
                m_GameInSession = true;
                // Deals alternately: relative to the current index the player gets deck cards 0
                // and 2 and the dealer gets 1 and 3. The dealer's first card, created while
                // m_MasterCardCounter is 1, is covered face down.
                for (int i = 0; i < 2; i++)
                {
                    m_BJSFXManager.PlayCard();
                    m_LarrysHand[m_LarrysCardCount] = m_Deck[m_DecksDiscardCount];
                    CreateCard(m_LarrysHand, m_LarrysCardCount, m_LarrysCardVec);
                    m_LarrysCardVec.x += 1f;
                    m_LarrysCardVec.z -= 0.1f;
                    m_BJSFXManager.PlayCard();
                    m_DealersHand[m_DealersCardCount] = m_Deck[m_DecksDiscardCount + 1];
                    CreateCard(m_DealersHand, m_DealersCardCount, m_DealersCardVec);
                    m_DealersCardVec.x += 1f;
                    m_DealersCardVec.z -= 0.1f;
                    m_LarrysCardCount++;
                    m_DealersCardCount++;
                    m_DecksDiscardCount += 2;
                }
                HandScore(m_LarrysHand, m_LarrysCardCount, m_LarryText);
                HandScore(m_DealersHand, m_DealersCardCount, null);
                // A natural 21 ends the round at once, so insurance is offered only when it did
                // not.
                CheckBlackjack(m_LarrysHand);
                if (!m_ResetGame)
                {
                    Insurance();
                }
            }
            else if (m_WasInput)
            {
                m_DealPressed = true;
            }
            else if (m_ResetGame)
            {
                m_BJSFXManager.PlayDeal();
                if (GetLarrysMoney() < m_Bet)
                {
                    m_Bet = GetLarrysMoney();
                    ChangeText(m_BetText, m_Bet.ToString());
                }
                Reset();
            }
            else if (!CheckIfCanPlay())
            {
                m_BJSFXManager.PlayDeal();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,33>"));
            }
            else if (m_Insurance)
            {
                m_BJSFXManager.PlayDeal();
                TurnOffTintScreen();
                m_OverlayText.SetCharacterSize(7f);
                // Accepting insurance needs more money than one and a half bets, e.g. more than 15
                // for a bet of 10; CheckBlackjack then checks the dealer's hand and charges or
                // settles the insurance.
                if (GetLarrysMoney() > m_Bet + m_Bet / 2)
                {
                    CheckBlackjack(m_DealersHand);
                }
                else
                {
                    m_BJSFXManager.PlayError();
                    ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,39>"));
                }
                m_Insurance = false;
            }
            else if (BestHand(m_LarrysHand) != 21 && m_playingMainhand && !m_CheckingHands)
            {
                Hit();
            }
            else if (BestHand(m_LarrysHand) == 21 && m_playingMainhand)
            {
                Stay();
            }
            else if (m_WasSplit && BestHand(m_SplitHand) != 21 && !m_playingMainhand && !m_CheckingHands)
            {
                Hit();
            }
            else if (m_WasSplit && BestHand(m_SplitHand) == 21 && !m_playingMainhand)
            {
                Stay();
            }
        }
        else if (m_Bet >= GetLarrysMoney())
        {
            m_BJSFXManager.PlayError();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,33>"));
        }
        else if (GetLarrysMoney() >= 10000)
        {
            TurnOnTintScreen();
            m_BJSFXManager.PlayError();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,46>"));
        }
    }

    /// <summary>
    /// Draws one card to the active hand. On the main hand it rescores, stands by itself at six
    /// live cards, and on a bust either settles an unsplit round or, after a split, stands so play
    /// moves to the split hand. On the split hand it draws while that hand is live and under six
    /// cards, and CheckSplitResults reacts to the result. When the split hand can take no more, the
    /// same end-of-hand sequence as Stay runs.
    /// </summary>
    private void Hit()
    {
        if (m_LarrysTurn)
        {
            if (!m_PlaySplitHand)
            {
                m_BJSFXManager.PlayCard();
                m_LarrysHand[m_LarrysCardCount] = m_Deck[m_DecksDiscardCount];
                CreateCard(m_LarrysHand, m_LarrysCardCount, m_LarrysCardVec);
                m_LarrysCardVec.x += 1f;
                m_LarrysCardVec.z -= 0.1f;
                m_LarrysCardCount++;
                m_DecksDiscardCount++;
                HandScore(m_LarrysHand, m_LarrysCardCount, m_LarryText);
                // BestHand returns 0 for a bust, so the check for 0 is needed; 0 would otherwise
                // pass as 21 or less.
                if (BestHand(m_LarrysHand) <= 21 && BestHand(m_LarrysHand) != 0)
                {
                    m_LarryBust = false;
                    if (m_LarrysCardCount == 6)
                    {
                        Stay();
                    }
                }
                else
                {
                    m_LarryBust = true;
                    if (!m_WasSplit)
                    {
                        m_GameInSession = false;
                    }
                }
                if (m_LarryBust)
                {
                    if (!m_WasSplit)
                    {
                        CheckWinConditions(m_LarrysHand, "You", m_DoubleDown, m_LarrysCardCount);
                        // CheckWinConditions only reports a bust, so the stake is taken here.
                        SetLarrysMoney(-m_Bet);
                        m_ResetGame = true;
                    }
                    else
                    {
                        Stay();
                    }
                }
            }
            else if (!m_SplitBust && BestHand(m_SplitHand) <= 21 && m_SplitsCardCount < 6)
            {
                m_BJSFXManager.PlayCard();
                m_SplitHand[m_SplitsCardCount] = m_Deck[m_DecksDiscardCount];
                m_SplitCardVec.x += 1f;
                m_SplitCardVec.z -= 0.1f;
                CreateCard(m_SplitHand, m_SplitsCardCount, m_SplitCardVec);
                m_SplitsCardCount++;
                m_DecksDiscardCount++;
                HandScore(m_SplitHand, m_SplitsCardCount, m_SplitText);
                CheckSplitResults(m_SplitHand, m_SplitsCardCount, "Split hand ", splitHand: true);
            }
            else
            {
                // An empty main hand means no round is in progress, so there is nothing to settle.
                if (m_LarrysHand[0].val == 0)
                {
                    return;
                }
                // Skipped only when both hands are bust, since those losses were already taken.
                if (!m_LarryBust || !m_SplitBust)
                {
                    if (m_SplitsCardCount > 1)
                    {
                        m_CheckingHands = true;
                        DealersTurn();
                        if (!m_LarryBust)
                        {
                            CheckWinConditions(m_LarrysHand, "You", m_DoubleDown, m_LarrysCardCount);
                        }
                        else if (m_LarryBust)
                        {
                            m_BJSFXManager.PlayBust();
                            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,47>"));
                            SetLarrysMoney(-m_Bet);
                        }
                        ChangeText(m_MoneyText, "$" + GetLarrysMoney());
                    }
                    else if (!m_WasSplit)
                    {
                        m_LarrysTurn = false;
                        if (!m_LarryBust)
                        {
                            DealersTurn();
                            CheckWinConditions(m_LarrysHand, "You", m_DoubleDown, m_LarrysCardCount);
                        }
                        else
                        {
                            m_BJSFXManager.PlayBust();
                            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,37>"));
                            SetLarrysMoney(-m_Bet);
                        }
                        ChangeText(m_MoneyText, "$" + GetLarrysMoney());
                        m_ResetGame = true;
                    }
                    else
                    {
                        m_playingMainhand = false;
                        m_SplitHand[1] = m_Deck[m_DecksDiscardCount];
                        m_DecksDiscardCount++;
                        m_SplitsCardCount++;
                        CreateCard(m_SplitHand, m_SplitsCardCount - 1, m_SplitCardVec);
                        HandScore(m_SplitHand, m_SplitsCardCount, m_SplitText);
                        m_PlaySplitHand = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts by state. In the rules it pages through them (m_Score 1, 2, 3, then 0, which shows the
    /// last page). During play it ends the active hand; with insurance pending it declines the
    /// offer. After the dealer has played a split round it settles the split hand. Outside a round
    /// it resets, unless money is 10000 or more.
    /// </summary>
    private void Stay()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }
        if (m_Rules)
        {
            m_BJSFXManager.PlayStay();
            if (m_Score == 1)
            {
                m_OverlayText.SetCharacterSize(5f);
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,14>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,15>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,16>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,45>"));
                m_Score = 2;
            }
            else if (m_Score == 2)
            {
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,18>") + "\n" + LocalizationManager.LocalizeString("<stringid:14,19>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,17>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,45>"));
                m_Score = 3;
            }
            else if (m_Score == 3)
            {
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,20>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,45>"));
                m_Score = 0;
            }
            else
            {
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,21>") + "\n\n" + LocalizationManager.LocalizeString("<stringid:14,22>"));
            }
        }
        else if (m_GameInSession)
        {
            m_BJSFXManager.PlayStay();
            if (!m_Insurance)
            {
                if (!m_ResetGame)
                {
                    // Ends the active hand. With two or more split cards the dealer plays and the
                    // main hand is settled. With no split the dealer plays unless the main hand
                    // busted, the main hand is settled and the round ends. Right after a split, it
                    // deals the split hand's second card and moves play there.
                    if (m_LarrysHand[0].val != 0)
                    {
                        if (m_LarryBust && m_SplitBust)
                        {
                            return;
                        }
                        if (m_SplitsCardCount > 1)
                        {
                            m_CheckingHands = true;
                            DealersTurn();
                            if (!m_LarryBust)
                            {
                                CheckWinConditions(m_LarrysHand, "You", m_DoubleDown, m_LarrysCardCount);
                            }
                            else if (m_LarryBust)
                            {
                                m_BJSFXManager.PlayBust();
                                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,47>"));
                                SetLarrysMoney(-m_Bet);
                            }
                            ChangeText(m_MoneyText, "$" + GetLarrysMoney());
                        }
                        else if (!m_WasSplit)
                        {
                            m_LarrysTurn = false;
                            if (!m_LarryBust)
                            {
                                DealersTurn();
                                CheckWinConditions(m_LarrysHand, "You", m_DoubleDown, m_LarrysCardCount);
                            }
                            else
                            {
                                m_BJSFXManager.PlayBust();
                                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,37>"));
                                SetLarrysMoney(-m_Bet);
                            }
                            ChangeText(m_MoneyText, "$" + GetLarrysMoney());
                            m_ResetGame = true;
                        }
                        else
                        {
                            m_playingMainhand = false;
                            m_SplitHand[1] = m_Deck[m_DecksDiscardCount];
                            m_DecksDiscardCount++;
                            m_SplitsCardCount++;
                            CreateCard(m_SplitHand, m_SplitsCardCount - 1, m_SplitCardVec);
                            HandScore(m_SplitHand, m_SplitsCardCount, m_SplitText);
                            m_PlaySplitHand = true;
                        }
                    }
                    // Returning here keeps Reset for rounds already marked finished.
                    return;
                }
                // A finished round still marked in session, such as after a surrender or a natural
                // 21, is cleared by Stay.
                Reset();
            }
            else
            {
                // Declining insurance only closes the offer; no money moves and the hand goes on.
                TurnOffTintScreen();
                m_OverlayText.SetCharacterSize(7f);
                m_Insurance = false;
                ChangeText(m_OverlayText, string.Empty);
            }
        }
        else if (GetLarrysMoney() >= 10000)
        {
            m_BJSFXManager.PlayError();
        }
        else if (m_WasSplit)
        {
            m_BJSFXManager.PlayStay();
            CheckSplitHand();
        }
        else
        {
            m_BJSFXManager.PlayStay();
            Reset();
        }
    }

    /// <summary>
    /// Removes the face-down cover, then draws until the dealer's best total reaches 17 or six
    /// cards are held. BestHand picks the soft total when it is 21 or less, so A,6 counts as 17 and
    /// the dealer stands. The loop breaks on a bust because a busted hand scores 0, which would
    /// otherwise keep it drawing. The session ends either way.
    /// </summary>
    private void DealersTurn()
    {
        UnityEngine.Object.DestroyImmediate(GameObject.FindGameObjectWithTag("FlippedCard"));
        while (BestHand(m_DealersHand) < 17 && m_DealersCardCount < 6)
        {
            m_BJSFXManager.PlayCard();
            m_DealersHand[m_DealersCardCount] = m_Deck[m_DecksDiscardCount];
            CreateCard(m_DealersHand, m_DealersCardCount, m_DealersCardVec);
            m_DealersCardVec.x += 1f;
            m_DealersCardVec.z -= 0.1f;
            m_DealersCardCount++;
            m_DecksDiscardCount++;
            HandScore(m_DealersHand, m_DealersCardCount, null);
            if (BestHand(m_DealersHand) > 21 || BestHand(m_DealersHand) == 0)
            {
                m_BJSFXManager.PlayWin();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,30>"));
                break;
            }
        }
        m_GameInSession = false;
    }

    /// <summary>
    /// Doubles on a two-card hand whose raw card values add up to 10 or 11, such as 5+6 or A+9,
    /// when the money covers twice the bet; here aces count 1 and face cards keep their raw 11 to
    /// 13. It draws exactly one card, flags the doubled stake and stands. The main hand is tried
    /// first while it is active, then a two-card split hand; otherwise an error sound plays.
    /// </summary>
    private void DoubleDown()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }
        if (!m_Insurance)
        {
            if (m_playingMainhand && (m_LarrysHand[0].val + m_LarrysHand[1].val == 10 || m_LarrysHand[0].val + m_LarrysHand[1].val == 11) && m_LarrysCardCount == 2 && GetLarrysMoney() >= m_Bet * 2)
            {
                m_BJSFXManager.PlayDoubleDown();
                m_LarrysHand[m_LarrysCardCount] = m_Deck[m_DecksDiscardCount];
                m_LarrysCardCount++;
                m_DecksDiscardCount++;
                CreateCard(m_LarrysHand, m_LarrysCardCount - 1, m_LarrysCardVec);
                HandScore(m_LarrysHand, m_LarrysCardCount, m_LarryText);
                m_LarrysCardVec.x += 1f;
                m_LarrysCardVec.z -= 0.1f;
                m_DoubleDown = true;
                // Standing at once ends this hand; the doubled stake is applied when the hand is
                // settled.
                Stay();
                return;
            }
            // A split-hand double is allowed only before the dealer has played, i.e. while
            // m_CheckingHands is false.
            if (!m_CheckingHands && (m_SplitHand[0].val + m_SplitHand[1].val == 10 || m_SplitHand[0].val + m_SplitHand[1].val == 11) && m_SplitsCardCount == 2 && GetLarrysMoney() >= m_Bet * 2)
            {
                m_BJSFXManager.PlayDoubleDown();
                m_SplitHand[m_SplitsCardCount] = m_Deck[m_DecksDiscardCount];
                m_SplitsCardCount++;
                m_DecksDiscardCount++;
                m_SplitCardVec.x += 1f;
                m_SplitCardVec.z -= 0.1f;
                CreateCard(m_SplitHand, m_SplitsCardCount - 1, m_SplitCardVec);
                HandScore(m_SplitHand, m_SplitsCardCount, m_SplitText);
                m_DoubleDownSplit = true;
                Stay();
                return;
            }
            if (GetLarrysMoney() < m_Bet * 2)
            {
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,33>"));
            }
        }
        m_BJSFXManager.PlayError();
    }

    /// <summary>
    /// Starts hold tracking when a press lands on a bet button, unless a text display or an input
    /// block is active. The hit test goes through PlayerController with the Walk verb and
    /// recognises the buttons by GameObject name, so renaming those objects stops hold-to-repeat.
    /// </summary>
    private void StartHolding(Vector3 position)
    {
        if (!TextDisplay.GetInstance().IsActive() && !GameManager.GetInstance().IsBlockInputActive())
        {
            Vector3 worldPosition;
            GameObject hitGameObject = PlayerController.GetInstance().GetHitGameObject(position, out worldPosition, eVerbState.Walk);
            if (hitGameObject != null && (hitGameObject.name == "BetDownButton" || hitGameObject.name == "BetUpButton"))
            {
                m_HoldDownTimer = 0f;
                m_HoldMousePosition = position;
                m_HoldWorldPosition = worldPosition;
                betPressed = true;
                whatPressed = hitGameObject.name;
            }
            else
            {
                betPressed = false;
            }
        }
    }

    private void ResetHolding()
    {
        m_HoldDownTimer = 0f ;
        betPressed = false;
    }

    /// <summary>
    /// Repeats the bet step while the pointer stays within m_HoldVariance pixels of where the press
    /// began. The timer adds each frame's time and fires one step every 0.3 s; any name other than
    /// BetDownButton counts as up. Drifting further ends the hold until a new press.
    /// </summary>
    private void Holding(Vector3 position, string buttonName)
    {
        if (betPressed)
        {
            float xVariance = Mathf.Abs(m_HoldMousePosition.x - position.x);
            float yVariance = Mathf.Abs(m_HoldMousePosition.y - position.y);
            if (xVariance < m_HoldVariance && yVariance < m_HoldVariance)
            {
                m_HoldDownTimer += Time.deltaTime;
                if (m_HoldDownTimer >= m_HoldDownTime)
                {
                    if (buttonName == "BetDownButton")
                    {
                        BetDown();
                    }
                    else
                    {
                        BetUp();
                    }
                    m_HoldDownTimer = 0f;
                }
            }
            else
            {
                betPressed = false;
                ResetHolding();
            }
        }
    }

    /// <summary>
    /// Lowers the bet between rounds by a step that grows with the bet: 2 below 100, 10 from 100,
    /// 20 from 200 and 100 from 1000. Any step that would leave less than 2 is refused. Example:
    /// 100 becomes 90, while 3 stays 3 with an error. A press also dismisses the rules, and the bet
    /// is stored in the game variables each time.
    /// </summary>
    private void BetDown()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }
        if (!m_GameInSession)
        {
            m_BJSFXManager.PlayBetDown();
            if (m_Rules)
            {
                TurnOffTintScreen();
                m_Score = 0;
                m_Rules = false;
                m_OverlayText.SetCharacterSize(7f);
                ChangeText(m_OverlayText, string.Empty);
                ChangeText(m_BetText, m_Bet.ToString());
            }
            int lower = 2;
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
            if (m_Bet - lower >= 2)
            {
                m_Bet -= lower;
                ChangeText(m_BetText, m_Bet.ToString());
                TurnOffTintScreen();
                ChangeText(m_OverlayText, string.Empty);
            }
            else
            {
                m_BJSFXManager.PlayError();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,38>"));
            }
            SetBlackJackBet(m_Bet);
        }
    }

    /// <summary>
    /// Raises the bet between rounds with the same step sizes as BetDown, but from 100 upward it
    /// shrinks the step to land exactly on the player's money. Example: with 205 money, a bet of
    /// 200 has its step of 20 cut to 5 and becomes 205. Below 100 the step stays 2. It is refused
    /// at 10000 money or more.
    /// </summary>
    private void BetUp()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }
        m_BJSFXManager.PlayBetUp();
        if (!m_GameInSession && GetLarrysMoney() < 10000)
        {
            if (m_Rules)
            {
                TurnOffTintScreen();
                m_Score = 0;
                m_Rules = false;
                m_OverlayText.SetCharacterSize(7f);
                ChangeText(m_OverlayText, string.Empty);
                ChangeText(m_BetText, m_Bet.ToString());
            }
            int higher = 2;
            if (m_Bet >= 100 && m_Bet < 200)
            {
                higher = 10;
                // The step is cut to the remaining gap so the bet can reach the money exactly.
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
            if (m_Bet + higher <= GetLarrysMoney())
            {
                m_Bet += higher;
                ChangeText(m_BetText, m_Bet.ToString());
                TurnOffTintScreen();
                ChangeText(m_OverlayText, string.Empty);
            }
            else if (m_Bet + higher == GetLarrysMoney() + 1)
            {
                m_Bet++;
                ChangeText(m_BetText, m_Bet.ToString());
                TurnOffTintScreen();
                ChangeText(m_OverlayText, string.Empty);
            }
            else
            {
                m_BJSFXManager.PlayError();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,33>"));
            }
            SetBlackJackBet(m_Bet);
        }
        else if (GetLarrysMoney() >= 10000)
        {
            m_BJSFXManager.PlayError();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,46>"));
        }
    }

    /// <summary>
    /// Spawns the sprite for hand[cardCount] at cardVec, picking the texture by suit and the atlas
    /// cell by value, and stamps IDnum with the running card counter. When the counter is 1, a
    /// card-back sprite is also spawned 0.05 lower in z over the face. That cover is later found
    /// and removed by its FlippedCard tag, and the slot's SSprite ends up pointing at the face.
    /// </summary>
    private void CreateCard(m_Cards[] hand, int cardCount, Vector3 cardVec)
    {
        if (m_MasterCardCounter == 1)
        {
            GameObject flippedCard = UnityEngine.Object.Instantiate(m_FlippedCardPrefab, new Vector3(cardVec.x, cardVec.y, cardVec.z - 0.05f), Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            hand[cardCount].SSprite = flippedCard.GetComponent<SimpleSprite>();
            hand[cardCount].SSprite.SetTexture(m_CardTexArray[0]);
            hand[cardCount].SSprite.SetUVs(new Rect(m_CardUVs[13].x, m_CardUVs[13].y, 0.25f, 0.25f));
        }
        GameObject card = UnityEngine.Object.Instantiate(m_CardPrefab, cardVec, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
        hand[cardCount].SSprite = card.GetComponent<SimpleSprite>();
        // suit - 1 and val - 1 turn the 1-based card fields into array indices, so an empty slot
        // with suit or val 0 cannot be passed here.
        hand[cardCount].SSprite.SetTexture(m_CardTexArray[hand[cardCount].suit - 1]);
        hand[cardCount].SSprite.SetUVs(new Rect(m_CardUVs[hand[cardCount].val - 1].x, m_CardUVs[hand[cardCount].val - 1].y, 0.25f, 0.25f));
        hand[cardCount].IDnum = m_MasterCardCounter;
        m_MasterCardCounter++;
    }

    /// <summary>
    /// Allowed only on the first two cards of a live round, with no insurance offer and no dealer
    /// ace showing. The player loses half the bet with integer division (a bet of 15 costs 7), and
    /// the round is marked finished.
    /// </summary>
    private void Surrender()
    {
        if (PlayerController.GetInstance() != null && PlayerController.GetInstance().GetVerbState() == eVerbState.Do)
        {
            if (m_LarrysCardCount == 2 && !m_Insurance && m_GameInSession && !m_ResetGame && m_DealersHand[1].val != 1)
            {
                m_BJSFXManager.PlaySurrender();
                SetLarrysMoney(-(m_Bet / 2));
                m_ResetGame = true;
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,49>"));
            }
            else
            {
                m_BJSFXManager.PlayError();
            }
        }
    }

    /// <summary>
    /// The money lives in the TotalMoney game variable, not in this class.
    /// </summary>
    private int GetLarrysMoney()
    {
        return GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney);
    }

    /// <summary>
    /// Adds the signed amount to the stored money, so callers pass a negative value to deduct.
    /// </summary>
    private void SetLarrysMoney(int money)
    {
        GameVariables.GetInstance().UpdateInt(eGameVariable.TotalMoney, money + GetLarrysMoney());
    }

    /// <summary>
    /// Stores the bet so Start can restore it from a saved game.
    /// </summary>
    private void SetBlackJackBet(int bet)
    {
        GameVariables.GetInstance().UpdateInt(eGameVariable.BlackJackBet, bet);
    }

    private int GetBlackJackBet()
    {
        return GameVariables.GetInstance().GetInt(eGameVariable.BlackJackBet);
    }

    private void ChangeText(SpriteText text, string str)
    {
        text.Text = str;
    }

    /// <summary>
    /// 2 matches the lowest bet BetDown allows.
    /// </summary>
    private bool CheckIfCanPlay()
    {
        if (GetLarrysMoney() >= 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Acts only after Deal has recorded a press while m_WasInput was set.
    /// </summary>
    private void WaitForSplitHandCheck()
    {
        if (m_DealPressed)
        {
            CheckSplitHand();
            m_WasInput = false;
        }
    }

    /// <summary>
    /// Settles the split hand after the dealer has played, using m_DoubleDownSplit for the stake.
    /// Six live cards win one bet, a higher total wins, a lower total loses and equal totals push;
    /// a busted dealer scores 0, so a live split hand beats it. A bust split hand only gets a
    /// message, since CheckSplitResults already took that bet. It always clears m_WasSplit and
    /// marks the round finished, so the next Deal resets.
    /// </summary>
    private void CheckSplitHand()
    {
        if (m_SplitsCardCount == 6 && BestHand(m_SplitHand) <= 21 && BestHand(m_SplitHand) != 0)
        {
            SetLarrysMoney(m_Bet);
            m_BJSFXManager.PlayWin();
            ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,26>"));
        }
        else
        {
            if (BestHand(m_SplitHand) < 22 && BestHand(m_SplitHand) > 0)
            {
                if (BestHand(m_DealersHand) <= 21)
                {
                    if (BestHand(m_SplitHand) > BestHand(m_DealersHand))
                    {
                        int winnings = m_Bet;
                        if (!m_DoubleDownSplit)
                        {
                            SetLarrysMoney(m_Bet);
                        }
                        else
                        {
                            SetLarrysMoney(m_Bet * 2);
                            winnings = m_Bet * 2;
                        }
                        m_BJSFXManager.PlayWin();
                        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,26>"));
                    }
                    else if (BestHand(m_SplitHand) < BestHand(m_DealersHand))
                    {
                        if (!m_DoubleDownSplit)
                        {
                            SetLarrysMoney(-m_Bet);
                        }
                        else
                        {
                            SetLarrysMoney(-m_Bet * 2);
                        }
                        m_BJSFXManager.PlayBust();
                        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,27>"));
                    }
                    else if (BestHand(m_SplitHand) == BestHand(m_DealersHand))
                    {
                        m_BJSFXManager.PlayPush();
                        ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,42>"));
                    }
                }
                else
                {
                    m_BJSFXManager.PlayWin();
                    ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,26>"));
                }
            }
            else
            {
                m_BJSFXManager.PlayBust();
                ChangeText(m_OverlayText, LocalizationManager.LocalizeString("<stringid:14,48>"));
            }
        }
        m_WasSplit = false;
        m_ResetGame = true;
    }

    /// <summary>
    /// Half-transparent black over the table while an overlay message or the rules are shown;
    /// TurnOffTintScreen sets the alpha back to 0.
    /// </summary>
    private void TurnOnTintScreen()
    {
        m_ScreenTint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
    }

    private void TurnOffTintScreen()
    {
        m_ScreenTint.renderer.material.color = new Color(0f, 0f, 0f, 0f);
    }

    /// <summary>
    /// Turns a button's glow on when it is ACTIVE and off when it is NORMAL, acting only when a
    /// state differs from the stored previous one. The else-if chain handles at most one button per
    /// frame: the first in the chain whose state differs. OVER is stored only when the previous
    /// state was not NORMAL, so a change from NORMAL to OVER leaves the stored state as it was.
    /// </summary>
    private void CheckButtonState()
    {
        if (PlayerController.GetInstance() == null || PlayerController.GetInstance().GetVerbState() != eVerbState.Do)
        {
            return;
        }
        if (m_DealButton.controlState != m_PrevStateDeal)
        {
            if (m_DealButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_PrevStateDeal = UIButton.CONTROL_STATE.ACTIVE;
                m_DealGlow.renderer.enabled = true;
            }
            else if (m_DealButton.controlState == UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateDeal = UIButton.CONTROL_STATE.NORMAL;
                m_DealGlow.renderer.enabled = false;
            }
            else if (m_DealButton.controlState == UIButton.CONTROL_STATE.OVER && m_PrevStateDeal != UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateDeal = UIButton.CONTROL_STATE.OVER;
                m_DealGlow.renderer.enabled = false;
            }
        }
        else if (m_BetDownButton.controlState != m_PrevStateBetDown)
        {
            if (m_BetDownButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_PrevStateBetDown = UIButton.CONTROL_STATE.ACTIVE;
                m_BetDownGlow.renderer.enabled = true;
            }
            else if (m_BetDownButton.controlState == UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateBetDown = UIButton.CONTROL_STATE.NORMAL;
                m_BetDownGlow.renderer.enabled = false;
            }
            else if (m_BetDownButton.controlState == UIButton.CONTROL_STATE.OVER && m_PrevStateBetDown != UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateBetDown = UIButton.CONTROL_STATE.OVER;
                m_BetDownGlow.renderer.enabled = false;
            }
        }
        else if (m_BetUpButton.controlState != m_PrevStateBetUp)
        {
            if (m_BetUpButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_PrevStateBetUp = UIButton.CONTROL_STATE.ACTIVE;
                m_BetUpGlow.renderer.enabled = true;
            }
            else if (m_BetUpButton.controlState == UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateBetUp = UIButton.CONTROL_STATE.NORMAL;
                m_BetUpGlow.renderer.enabled = false;
            }
            else if (m_BetUpButton.controlState == UIButton.CONTROL_STATE.OVER && m_PrevStateBetUp != UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateBetUp = UIButton.CONTROL_STATE.OVER;
                m_BetUpGlow.renderer.enabled = false;
            }
        }
        else if (m_StayButton.controlState != m_PrevStateStay)
        {
            if (m_StayButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_PrevStateStay = UIButton.CONTROL_STATE.ACTIVE;
                m_StayGlow.renderer.enabled = true;
            }
            else if (m_StayButton.controlState == UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateStay = UIButton.CONTROL_STATE.NORMAL;
                m_StayGlow.renderer.enabled = false;
            }
            else if (m_StayButton.controlState == UIButton.CONTROL_STATE.OVER && m_PrevStateStay != UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateStay = UIButton.CONTROL_STATE.OVER;
                m_StayGlow.renderer.enabled = false;
            }
        }
        else if (m_SplitButton.controlState != m_PrevStateSplit)
        {
            if (m_SplitButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_PrevStateSplit = UIButton.CONTROL_STATE.ACTIVE;
                m_SplitGlow.renderer.enabled = true;
            }
            else if (m_SplitButton.controlState == UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateSplit = UIButton.CONTROL_STATE.NORMAL;
                m_SplitGlow.renderer.enabled = false;
            }
            else if (m_SplitButton.controlState == UIButton.CONTROL_STATE.OVER && m_PrevStateSplit != UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateSplit = UIButton.CONTROL_STATE.OVER;
                m_SplitGlow.renderer.enabled = false;
            }
        }
        else if (m_SurrenderButton.controlState != m_PrevStateSurrender)
        {
            if (m_SurrenderButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_PrevStateSurrender = UIButton.CONTROL_STATE.ACTIVE;
                m_SurrenderGlow.renderer.enabled = true;
            }
            else if (m_SurrenderButton.controlState == UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateSurrender = UIButton.CONTROL_STATE.NORMAL;
                m_SurrenderGlow.renderer.enabled = false;
            }
            else if (m_SurrenderButton.controlState == UIButton.CONTROL_STATE.OVER && m_PrevStateSurrender != UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateSurrender = UIButton.CONTROL_STATE.OVER;
                m_SurrenderGlow.renderer.enabled = false;
            }
        }
        else if (m_DoubleDownButton.controlState != m_PrevStateDoubleDown)
        {
            if (m_DoubleDownButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_PrevStateDoubleDown = UIButton.CONTROL_STATE.ACTIVE;
                m_DoubleDownGlow.renderer.enabled = true;
            }
            else if (m_DoubleDownButton.controlState == UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateDoubleDown = UIButton.CONTROL_STATE.NORMAL;
                m_DoubleDownGlow.renderer.enabled = false;
            }
            else if (m_DoubleDownButton.controlState == UIButton.CONTROL_STATE.OVER && m_PrevStateDoubleDown != UIButton.CONTROL_STATE.NORMAL)
            {
                m_PrevStateDoubleDown = UIButton.CONTROL_STATE.OVER;
                m_DoubleDownGlow.renderer.enabled = false;
            }
        }
    }
}
