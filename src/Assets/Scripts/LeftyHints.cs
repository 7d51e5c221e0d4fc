/*
 * Tracks sixteen hints, indexed by eMapMenu values, each with a purchased flag and an enabled
 * flag. Start creates them with four disabled. CheckHints then turns enabled flags on or off from
 * game progress, GetNewHintIndex buys the first available hint, and GetRandomHintIndex picks one
 * already bought. The single instance is reached through GetInstance, and any caller can set both
 * flags directly with SetHintStatus.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeftyHints : MonoBehaviour 
{
    static LeftyHints m_Instance;

    public class Hint
    {
        public bool purchased;
        public bool enabled;
    }

    /// <summary>
    /// Entries stay null until Start fills them, so GetNewHintIndex, GetRandomHintIndex, CheckHints
    /// and SetHintStatus must not run before then.
    /// </summary>
    private Hint[] m_HintsArray = new Hint[16];

    void Awake()
    {
        if (m_Instance == null) m_Instance = this;
        else
        {
            Destroy(gameObject);
            Debug.LogWarning("Tried to create another LeftyHints.");
        }
    }

    public static LeftyHints GetInstance()
    {
        return m_Instance;
    }

    public Hint[] GetHintsArray()
    {
        return m_HintsArray;
    }

	void Start ()
    {
        // These are the indices of the hints that start out disabled until unlocked
        List<int> defaultHintsEnabledList = new List<int>();
        // CheckHints is what later enables each of these four once its condition holds; every hint
        // starts unpurchased.
        defaultHintsEnabledList.Add((int)eMapMenu.SCHLAG);
        defaultHintsEnabledList.Add((int)eMapMenu.HAMMER);
        defaultHintsEnabledList.Add((int)eMapMenu.BUFFY);
        defaultHintsEnabledList.Add((int)eMapMenu.HELIUM);

        for (int i = 0; i < m_HintsArray.Length; i++) 
        {
            m_HintsArray [i] = new Hint ();
            m_HintsArray [i].purchased = false;

            if (defaultHintsEnabledList.Contains(i))
                m_HintsArray [i].enabled = false;
            else
                m_HintsArray [i].enabled = true;
        }
	}

    /// <summary>
    /// Scans in index order, marks the lowest enabled, unpurchased hint as purchased and returns
    /// its index. When none remain it returns -1 and changes nothing.
    /// </summary>
    public int GetNewHintIndex()
    {
        for(int i = 0; i < m_HintsArray.Length; i++)
        {
            if( m_HintsArray[i].enabled && !m_HintsArray[i].purchased)
            {
                m_HintsArray[i].purchased = true;
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Starts at a random index (Random.Range with ints excludes the upper bound, giving 0 to 15)
    /// and walks forward with wraparound to the first hint that is both enabled and purchased.
    /// Example: starting at 14 with only hint 2 qualifying, it checks 14, 15, 0, 1 and 2, then
    /// returns 2. hintsChecked counts the entries examined; once 16 have failed, the test 16 &gt;=
    /// 16 returns -1.
    /// </summary>
    public int GetRandomHintIndex()
    {
        int hintIndex = UnityEngine.Random.Range(0, m_HintsArray.Length);
        Hint hint = m_HintsArray[hintIndex];
        int hintsChecked = 1;
        while(!(hint.enabled && hint.purchased))
        {
            // no hint is both enabled and purchased
            if( hintsChecked++ >= m_HintsArray.Length )
            {
                return -1;
            }
            hintIndex++;
            if( hintIndex >= m_HintsArray.Length)
            {
                hintIndex = 0;
            }
            hint = m_HintsArray[hintIndex];
        }
        return hintIndex;
    }

    /// <summary>
    /// Only updates enabled flags, never purchased ones. Here TAXI, BLING and CULT can only be
    /// switched off, and SCHLAG, HAMMER, BUFFY and HELIUM only switched on, so after a change each
    /// flag stays as it is unless SetHintStatus changes it.
    /// </summary>
    public void CheckHints()
    {
        // "TAXI"
        if (GameVariables.GetInstance().GetInt(eGameVariable.TaxiUseCount) > 0)
        {
            m_HintsArray[(int)eMapMenu.TAXI].enabled = false;
        }

        // "BLING"
        if (InventoryManager.GetInstance().IsItemState(eInventoryItem.DiamondRing, eInventoryItemState.InScene) == false)
        {
            m_HintsArray[(int)eMapMenu.BLING].enabled = false;
        }

        // "CULT"
        if (InventoryManager.GetInstance().IsItemState(eInventoryItem.Civet, eInventoryItemState.InScene) == false)
        {
            m_HintsArray[(int)eMapMenu.CULT].enabled = false;
        }

        // "SCHLAG"
        if ( InventoryManager.GetInstance().IsItemState(eInventoryItem.HotSauce, eInventoryItemState.InInventory) && GameVariables.GetInstance().GetBool(eGameVariable.BeenBackstage))
        {
            m_HintsArray[(int)eMapMenu.SCHLAG].enabled = true;
        }

        // "HAMMER"
        if ( InventoryManager.GetInstance().IsItemState(eInventoryItem.BungeeA, eInventoryItemState.InScene) == false && 
             GameVariables.GetInstance().GetBool(eGameVariable.ShowBarUpstairsRoomIntro) == false &&
             GameVariables.GetInstance().GetBool(eGameVariable.WindowBroken) == false)
        {
            m_HintsArray[(int)eMapMenu.HAMMER].enabled = true;
        }

        // "BUFFY"
        if (InventoryManager.GetInstance().IsItemState(eInventoryItem.SpanishFly, eInventoryItemState.InInventory))
        {
            m_HintsArray[(int)eMapMenu.BUFFY].enabled = true;
        }

        // "HELIUM"
        if (GameVariables.GetInstance().GetBool(eGameVariable.TalkedToJasmine) && !GameVariables.GetInstance().GetBool(eGameVariable.GavePerfumeToJasmine) && !InventoryManager.GetInstance().IsItemState(eInventoryItem.Perfume, eInventoryItemState.InInventory))
        {
            m_HintsArray[(int)eMapMenu.HELIUM].enabled = true;
        }
    }

    /// <summary>
    /// Indices outside 0 to 15 are ignored without any error.
    /// </summary>
    public void SetHintStatus(int arrayIndex, bool enabled, bool purchased)
    {
        if (arrayIndex >= 0 && arrayIndex < m_HintsArray.Length)
        {
            m_HintsArray[arrayIndex].enabled = enabled;
            m_HintsArray[arrayIndex].purchased = purchased;
        }
    }
}
