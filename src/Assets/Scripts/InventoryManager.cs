/*
 * Keeps the game's item inventory as one InventoryItem per eInventoryItem value, each with a state
 * and an icon, plus the item the player currently has selected. Start builds the list from
 * hard-coded defaults and asks InventoryMenu to redraw. After that, callers read and change items
 * through IsItemState and SetItemState, which index the list by the enum's integer value.
 * SetItemState is the one path for moving items: it deselects an item that leaves the inventory,
 * refreshes InventoryMenu when the inventory's contents change, then awards points and
 * achievements for an item that has just entered it. Selecting an item changes PlayerController's
 * verb state and shows the chosen icon on VerbMenu and RadialMenu.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryManager : MonoBehaviour
{
    public AudioSource m_SFXPickUp;
 
    /// <summary>
    /// The single live instance, set by the first Awake and returned by GetInstance, which yields
    /// null before any instance has woken.
    /// </summary>
    static InventoryManager m_Instance;

    /// <summary>
    /// Entry i holds the item whose eInventoryItem value is i. This holds only because
    /// MakeDefaultInventoryList adds items in value order from 0, so the enum's values must stay
    /// contiguous from 0. The list is empty until Start runs, and indexing it earlier throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    List<InventoryItem> m_InventoryItemsList = new List<InventoryItem>();
    /// <summary>
    /// Null when nothing is selected; SetItemState clears it through DeselectItem when the selected
    /// item leaves the inventory.
    /// </summary>
    InventoryItem m_SelectedItem = null;

    /// <summary>
    /// One inventory slot: which item it is, where it currently is (InInventory, InScene, Nowhere
    /// and any other state the enum defines) and the icon shown for it.
    /// </summary>
    public class InventoryItem
    {
        public eInventoryItem itemID;
        public eInventoryItemState itemState;
        public Texture2D itemImage;
    }

    /// <summary>
    /// Keeps the first InventoryManager as the instance and destroys the whole GameObject of any
    /// later one, so other components on that object are destroyed too.
    /// </summary>
    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        else
        {
            Destroy(gameObject);
            Debug.LogWarning("Tried to create another InventoryManager.");
        }
    }

    public static InventoryManager GetInstance()
    {
        return m_Instance;
    }

    // Use this for initialization
    void Start ()
    {
        // The list is built in Start rather than Awake, so other components' Awake code must not
        // query items. The menu refresh follows so that it draws the freshly built list.
        MakeDefaultInventoryList();
        if (InventoryMenu.GetInstance() != null)
        {
            InventoryMenu.GetInstance().RefreshInventory();
        }
    }

    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// Puts every item after None into the inventory through SetItemState, so each one also
    /// triggers the normal refresh, points and achievement checks. The bound is the list's count,
    /// which equals the number of enum values once Start has run; before that the loop does
    /// nothing.
    /// </summary>
    void InventoryCheat()
    {
        for (int i = ((int)eInventoryItem.None) + 1; i < m_InventoryItemsList.Count; i++ )
        {
            eInventoryItem itemID = (eInventoryItem)i;
            SetItemState(itemID, eInventoryItemState.InInventory);
        }
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see later state changes and any edits they
    /// make affect this manager.
    /// </summary>
    public List<InventoryItem> GetInventoryItemsList()
    {
        return m_InventoryItemsList;
    }

    public InventoryItem GetSelectedItem()
    {
        return m_SelectedItem;
    }

    /// <summary>
    /// Stores whatever item is passed without checking its state, then switches the player's verb
    /// to InventoryItem.
    /// </summary>
    public void SelectItem(InventoryItem selectedItem)
    {
        m_SelectedItem = selectedItem;
        PlayerController.GetInstance().SetVerbState(eVerbState.InventoryItem, true);
    }

    /// <summary>
    /// Does not change the selection. It turns on the item icon in both VerbMenu and RadialMenu,
    /// sets each material's texture to the selected item's icon, and returns that icon. With no
    /// selection it touches nothing and returns null.
    /// </summary>
    public Texture2D SetSelectedItemImage()
    {
        if (m_SelectedItem != null)
        {
            VerbMenu.GetInstance().m_InventoryItemImage.gameObject.SetActive(true);
            VerbMenu.GetInstance().m_InventoryItemImage.renderer.material.mainTexture = m_SelectedItem.itemImage;

            // Also display the inventory item on the circle menu
            RadialMenu.GetInstance().m_InventoryItemImage.gameObject.SetActive(true);
            RadialMenu.GetInstance().m_InventoryItemImage.renderer.material.mainTexture = m_SelectedItem.itemImage;


            return m_SelectedItem.itemImage;
        }

        return null;
    }

    /// <summary>
    /// Always clears the selection. The verb state changes only if PlayerController exists and its
    /// verb is still InventoryItem, so a verb the player chose after selecting is left alone. With
    /// the inventory menu showing, the verb becomes PickUp; otherwise it becomes Look, each with
    /// the flag shown.
    /// </summary>
    public void DeselectItem()
    {
        m_SelectedItem = null;
        if (PlayerController.GetInstance() != null && PlayerController.GetInstance().GetVerbState() == eVerbState.InventoryItem)
        {
            if (InventoryMenu.GetInstance().IsShowing())
            {
                PlayerController.GetInstance().SetVerbState(eVerbState.PickUp, false);
            }
            else
            {
                PlayerController.GetInstance().SetVerbState(eVerbState.Look, true);
            }
        }
    }

    /// <summary>
    /// Compares the stored state at the item's list index. An enum value outside the list's range
    /// throws instead of returning false.
    /// </summary>
    public bool IsItemState(eInventoryItem itemID, eInventoryItemState checkItemState)
    {
        int index = (int)itemID;

        if (m_InventoryItemsList[index].itemState == checkItemState)
            return true;

        return false;
    }

    /// <summary>
    /// Example: moving Apple from InScene to InInventory skips the deselect block, flags a refresh
    /// because the new state is InInventory, stores the state, redraws the menu, then awards the
    /// Apple points. Moving it back to InScene deselects it if it was selected and refreshes again,
    /// while the points and achievement checks return at once.
    /// </summary>
    public void SetItemState(eInventoryItem itemID, eInventoryItemState newItemState)
    {
        int index = (int)itemID;

        // If changing out of inventory, deselect item first so we don't get an invalid index
        if (m_InventoryItemsList[index].itemState == eInventoryItemState.InInventory)
        {
            // Setting an item that is already in the inventory to InInventory does nothing, so
            // there is no refresh and no repeat of points or achievements.
            if (newItemState == eInventoryItemState.InInventory)
            {
                return;
            }

            // Compared by itemID, so the selection is cleared even if it refers to a different
            // InventoryItem object for the same item.
            if (m_SelectedItem != null && m_SelectedItem.itemID == itemID)
            {
                DeselectItem();
            }
        }

        bool needInventoryMenuRefresh = false;

        // If changing to or from in inventory, refresh inventory menu
        // Compress it down to skip all the steps between, just going to and from inventory states
        if ((newItemState == eInventoryItemState.InInventory || m_InventoryItemsList[index].itemState == eInventoryItemState.InInventory))
            needInventoryMenuRefresh = true;

        // The old state must be read above, before this overwrite; the checks below see only the
        // new state.
        m_InventoryItemsList[index].itemState = newItemState;

        if (needInventoryMenuRefresh && InventoryMenu.GetInstance() != null)
        {
            InventoryMenu.GetInstance().RefreshInventory();
        }

        // Both run on every change but act only when the new state is InInventory. Given the early
        // return above, awards happen only when an item enters the inventory from some other
        // state.
        CheckGamePoints(m_InventoryItemsList[index]);
        CheckAchievements(m_InventoryItemsList[index]);
    }

    /// <summary>
    /// Clears and rebuilds the list with a fresh item for each enum value, so calling it again
    /// throws away every item state reached so far.
    /// </summary>
    void MakeDefaultInventoryList()
    {
        m_InventoryItemsList.Clear();

        // The count of enum values is the exclusive upper bound. The cast (eInventoryItem)i below
        // assumes the values run from 0 to count-1.
        int lastInventoryItemIndex = System.Enum.GetValues(typeof(eInventoryItem)).Length;
        for (int i = 0; i < lastInventoryItemIndex; i++)
        {
            // A new object for each entry, so no two items share state.
            InventoryItem item = new InventoryItem();
            item.itemID = (eInventoryItem)i;
            SetDefaultInventoryItem(item);

            m_InventoryItemsList.Add(item);
        }
    }
    
    /// <summary>
    /// Sets an item's starting state and icon from a hard-coded table. Resources.Load looks the
    /// path up under a Resources folder, and the as cast gives null if nothing is found or the
    /// asset is not a Texture2D. An item with no case here keeps the enum's default state and gets
    /// only the fallback icon below.
    /// </summary>
    void SetDefaultInventoryItem(InventoryItem item)
    {
        switch (item.itemID)
        {
            // None is a placeholder entry: it starts Nowhere and is the only item left without an
            // icon.
            case eInventoryItem.None:
                item.itemState = eInventoryItemState.Nowhere;
                break;
            // Wallet and BreathSpray start in the inventory. InScene items are picked up later,
            // and Nowhere items stay out of both until SetItemState moves them.
            case eInventoryItem.Wallet:
                item.itemState = eInventoryItemState.InInventory;
                item.itemImage = Resources.Load("InventoryIcons/wallet_nomoney") as Texture2D;
                break;
            case eInventoryItem.BreathSpray:
                item.itemState = eInventoryItemState.InInventory;
                item.itemImage = Resources.Load("InventoryIcons/breathSpray") as Texture2D;
                break;

            case eInventoryItem.Apple:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/apple") as Texture2D;
                break;
            case eInventoryItem.DiamondRing:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/ring") as Texture2D;
                break;
            case eInventoryItem.Whiskey:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/whiskeyFullShot") as Texture2D;
                break;
            case eInventoryItem.Rose:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/rose") as Texture2D;
                break;
            case eInventoryItem.Condom:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/condom") as Texture2D;
                break;
            case eInventoryItem.CandyBox:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/candyBox") as Texture2D;
                break;
            case eInventoryItem.DiscoPass:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/discoPass") as Texture2D;
                break;
            case eInventoryItem.PocketKnife:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/pocketKnife") as Texture2D;
                break;
            case eInventoryItem.BoxWine:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/boxOWine") as Texture2D;
                break;
            case eInventoryItem.Magazine:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/BigUnsMagazine") as Texture2D;
                break;
            case eInventoryItem.Hammer:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/hammer") as Texture2D;
                break;
            case eInventoryItem.SpanishFly:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/spanishFly") as Texture2D;
                break;
            case eInventoryItem.BungeeA:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/bungeeShort") as Texture2D;
                break;
            case eInventoryItem.BungeeB:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/bungeeShort2") as Texture2D;
                break;
            case eInventoryItem.BungeeLong:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/bungeeLong") as Texture2D;
                break;
            case eInventoryItem.BungeeComboAll:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/bungeeComboAll") as Texture2D;
                break;
            case eInventoryItem.BungeeComboALong:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/bungeeComboShortLong") as Texture2D;
                break;
            // Shares the same icon as BungeeComboALong.
            case eInventoryItem.BungeeComboBLong:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/bungeeComboShortLong") as Texture2D;
                break;
            case eInventoryItem.BungeeComboAB:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/bungeeComboGood") as Texture2D;
                break;
            case eInventoryItem.HotSauce:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/hotSauce") as Texture2D;
                break;
            case eInventoryItem.DeadSquid:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/deadSquid") as Texture2D;
                break;
            case eInventoryItem.Civet:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/civet") as Texture2D;
                break;
            case eInventoryItem.JasmineFlowers:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/jasmineFlowers") as Texture2D;
                break;
            case eInventoryItem.Ambergris:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/ambergris") as Texture2D;
                break;
            case eInventoryItem.EmptyBottle:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/emptyHotSauce") as Texture2D;
                break;
            case eInventoryItem.Perfume:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/eauDLarry") as Texture2D;
                break;
            case eInventoryItem.Vodka:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/vodkaShot") as Texture2D;
                break;
            case eInventoryItem.Coveralls:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/coveralls") as Texture2D;
                break;
            case eInventoryItem.Key:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/key") as Texture2D;
                break;
            case eInventoryItem.LatexRepairKit:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/latexRepairKit") as Texture2D;
                break;
            case eInventoryItem.Coaster:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/coasterFront") as Texture2D;
                break;
            case eInventoryItem.CageCombination:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/backOfCoaster") as Texture2D;
                break;
            case eInventoryItem.Vibrator:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/vibrator") as Texture2D;
                break;
            case eInventoryItem.Batteries:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/batteries") as Texture2D;
                break;
            case eInventoryItem.DeadRemote:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/remotecontrol") as Texture2D;
                break;
            case eInventoryItem.WorkingRemote:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/remotecontrolWorking") as Texture2D;
                break;
            case eInventoryItem.BlowUpDoll:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/blowupdollDeflated") as Texture2D;
                break;
            case eInventoryItem.HeliumTank:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/heliumTank") as Texture2D;
                break;
            case eInventoryItem.PatchedBlowUpDoll:
                item.itemState = eInventoryItemState.Nowhere;
                item.itemImage = Resources.Load("InventoryIcons/blowupdollDeflatedPatched") as Texture2D;
                break;
            case eInventoryItem.Password:
                item.itemState = eInventoryItemState.InScene;
                item.itemImage = Resources.Load("InventoryIcons/kenSentMe") as Texture2D;
                break;
        }

        // Any real item whose icon was never assigned or failed to load gets the NoImage icon
        // instead of null.
        if (item.itemID != eInventoryItem.None && item.itemImage == null)
        {
            item.itemImage = Resources.Load("InventoryIcons/NoImage") as Texture2D;
        }
    }

    /// <summary>
    /// Runs scene-specific reactions to using one item on another, keyed on the exact scene name
    /// string. On the rooftop, only the HeliumTank used on either doll does anything: the unpatched
    /// doll leads to the death dialogue and the patched one to the landing dialogue, and all other
    /// pairs do nothing. In the QuikMart interior every call opens the magazine view, whatever the
    /// item IDs are.
    /// </summary>
    public void DoSceneSpecificInteraction(string sceneName, eInventoryItem targetItemID, eInventoryItem selectedItemID)
    {
        if (sceneName == "Room380Rooftop")
        {
            if (selectedItemID == eInventoryItem.HeliumTank)
            {
                if (targetItemID == eInventoryItem.BlowUpDoll)
                {
                    RooftopOlga.GetInstance().DoDeathDialogue();
                }
                else if (targetItemID == eInventoryItem.PatchedBlowUpDoll)
                {
                    RooftopOlga.GetInstance().DoLandDialogue();
                }
            }
        } 
        else if (sceneName == "Room510QuikMartInterior")
        {
            QuikMartInteriorMagazine.GetInstance().LookAtMagazine();
        }
    }

    /// <summary>
    /// Returns unless the item is now in the inventory. Each listed item earns one named
    /// achievement, and items with no case earn nothing.
    /// </summary>
    void CheckAchievements(InventoryItem item)
    {
        if (item.itemState != eInventoryItemState.InInventory)
            return;
        
        switch (item.itemID)
        {
            case eInventoryItem.Hammer:
                AchievementsManager.GetInstance().EarnAchievement(eAchievement.ToolGrabber);
                break;

            case eInventoryItem.HotSauce:
                if (item.itemState == eInventoryItemState.InInventory)
                    AchievementsManager.GetInstance().EarnAchievement(eAchievement.ThatllDoPig);
                break;

            case eInventoryItem.PocketKnife:
                AchievementsManager.GetInstance().EarnAchievement(eAchievement.EnablerOfTheYear);
                break;

            case eInventoryItem.Civet:
                AchievementsManager.GetInstance().EarnAchievement(eAchievement.MakingFriends);
                break;
            case eInventoryItem.Perfume:
                AchievementsManager.GetInstance().EarnAchievement(eAchievement.FrontierPharmacist);
                break;

            case eInventoryItem.SpanishFly:
                AchievementsManager.GetInstance().EarnAchievement(eAchievement.LawAndOrder1);
                break;

            case eInventoryItem.PatchedBlowUpDoll:
                AchievementsManager.GetInstance().EarnAchievement(eAchievement.HandyToHaveAround);
                break;

        }
    }

    /// <summary>
    /// Adds a fixed score for each listed item once it is in the inventory, from 100 up to 700 for
    /// PatchedBlowUpDoll. Several entries credit a points entry named for an earlier action rather
    /// than the pickup itself, for example Civet credits Use_Squid_on_Cat, so those points land
    /// when the resulting item appears.
    /// </summary>
    void CheckGamePoints(InventoryItem item)
    {
        if (item.itemState != eInventoryItemState.InInventory)
            return;

        switch (item.itemID)
        {
            case eInventoryItem.DiamondRing:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Ring_from_Leftys_bathroom, 100);
                break;
            case eInventoryItem.Rose:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Rose, 100);
                break;
            case eInventoryItem.Password:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Password, 200);
                break;
            case eInventoryItem.Batteries:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Open_the_Vibrator_in_Inventory, 200);
                break;
            case eInventoryItem.CandyBox:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Candy_from_the_Hookers_table, 100);
                break;
            case eInventoryItem.JasmineFlowers:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_Jasmine_Blossoms_from_fence, 200);
                break;
            case eInventoryItem.DeadRemote:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Dead_Remote_Control, 100);
                break;
            case eInventoryItem.DiscoPass:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Disco_Pass, 200);
                break;
            case eInventoryItem.HotSauce:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_Hot_Sauce_Bottle, 200);
                break;
            case eInventoryItem.Coveralls:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Coveralls, 200);
                break;
            case eInventoryItem.Apple:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Apple, 200);
                break;
            case eInventoryItem.Key:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Key_from_the_Coveralls, 300);
                break;
            case eInventoryItem.Magazine:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Magazine_from_Come_n_Go, 100);
                break;
            case eInventoryItem.BoxWine:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_the_Wine, 200);
                break;
            case eInventoryItem.HeliumTank:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_Helium_Tank_from_the_Cabaret, 200);
                break;
            case eInventoryItem.BlowUpDoll:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_Olga_from_Penthouse_Bedroom_closet, 200);
                break;
            case eInventoryItem.PatchedBlowUpDoll:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Use_the_Latex_Repair_Kit_on_Olga, 700);
                break;
            case eInventoryItem.Ambergris:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Use_Hot_Sauce_on_whale, 500);
                break;
            case eInventoryItem.Civet:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Use_Squid_on_Cat, 500);
                break;
            case eInventoryItem.PocketKnife:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Give_the_Wine_to_the_Bum, 300);
                break;
            case eInventoryItem.SpanishFly:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Use_the_Bungee_Combo_on_fire_escape , 500);
                break;
            case eInventoryItem.Vibrator:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Use_the_Combination_on_the_toy_storage, 200);
                break;
            case eInventoryItem.Hammer:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Fall_through_fire_escape, 100);
                break;
            case eInventoryItem.LatexRepairKit:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_Latex_Repair_Kit, 200);
                break;
            case eInventoryItem.DeadSquid:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Get_Squid_from_Jasmines_creel, 200);
                break;
            case eInventoryItem.WorkingRemote:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Use_the_Batteries_on_the_Remote, 200);
                break;
            case eInventoryItem.BungeeComboAB:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Combine_the_two_short_Bungee_Cords, 200);
                break;

            case eInventoryItem.Perfume:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Complete_eau_dLarry, 200);
                break;
            case eInventoryItem.BungeeLong:
                InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Take_the_Bungee_Cords_from_Fawns_bed, 200);
                break;

            case eInventoryItem.Condom:

                // Each time the Condom enters the inventory, the first unclaimed of three entries
                // is awarded: 300 for the first, then 100, then 100, and nothing after that.
                // Example: with Buy_the_Condom already recorded and Buy_another_condom not, the
                // second branch adds 100. The last two checks name separate members whose names
                // differ only in the case of one letter.
                if (InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Buy_the_Condom) == false)
                {
                    InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Buy_the_Condom, 300);
                }
                else if (InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Buy_another_condom) == false)
                {
                    InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Buy_another_condom, 100);
                }
                else if (InGamePointsManager.instance.checkStatus(InGamePointsManager.eGamePoints.Buy_another_Condom) == false)
                {
                    InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Buy_another_Condom, 100);
                }

                break;
        }
    }
}
