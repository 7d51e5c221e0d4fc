/*
 * Handles verbs aimed at an item in the inventory menu. StartInventoryInteraction reads the
 * current verb from PlayerController, keeps it in m_VerbState and dispatches Look, Do or
 * InventoryItem. Each handler first tries the item's verb-override components and stops at the
 * first that starts. Without one, Look and Do only log, while InventoryItem shows DoGeneric's
 * per-item reply or a generic two-item message. DoSpecial and DoSceneSpecificInteraction branch on
 * m_VerbState, so they act on the verb from the last StartInventoryInteraction call.
 */
using UnityEngine;

public class InventoryInteraction : MonoBehaviour
{
	public eInventoryItem m_ItemID;
	/// <summary>
	/// Display name used in messages; Start replaces it, so its final value exists only after Start
	/// runs.
	/// </summary>
	public string m_ItemName = string.Empty;
	public InGamePointsManager.eGamePoints pp;
	public int points;
	/// <summary>
	/// Verb captured by the last StartInventoryInteraction call; DoSpecial and
	/// DoSceneSpecificInteraction branch on it.
	/// </summary>
	private eVerbState m_VerbState;
	
	void showPoints()
	{
		
		InGamePointsManager.instance.AddPoints(pp,points);
		
	}
	/// <summary>
	/// A blank name falls back to the enum name of m_ItemID, e.g. Wallet; a name that is set is
	/// passed through LocalizationManager as a key.
	/// </summary>
	void Start()
	{
		// If no name is given, use the Inventory Item ID
		if (m_ItemName == string.Empty)
			m_ItemName = m_ItemID.ToString();
		else
			m_ItemName = LocalizationManager.LocalizeString(m_ItemName);
	}

	public void StartInventoryInteraction()
	{
		m_VerbState = PlayerController.GetInstance().GetVerbState();

		// Only these three verbs apply to inventory items; any other verb does nothing.
		switch (m_VerbState)
		{
		case eVerbState.Look:
			Look();
			break;
		case eVerbState.Do:
			Do();
			break;
		case eVerbState.InventoryItem:
			InventoryItem();
			break;
		}
	}

	void Look()
	{
		// Check for verb overrides first
		VerbOverrideLook[] verbList = gameObject.GetComponents<VerbOverrideLook>();
		
		if (verbList.Length > 0 && RunVerbInteraction(verbList))
			return;

		Debug.Log("Missing 'look' line for " + m_ItemID);
	}
	
	void Do()
	{
		// Check for verb overrides first
		VerbOverrideDo[] verbList = gameObject.GetComponents<VerbOverrideDo>();
		
		if (verbList.Length > 0 && RunVerbInteraction(verbList))
			return;

		Debug.Log("Missing 'do' line for " + m_ItemID);
	}
	
	void InventoryItem()
	{
		// Check for verb overrides first
		VerbOverrideInventoryItem[] verbList = gameObject.GetComponents<VerbOverrideInventoryItem>();
		
		if (verbList.Length > 0 && RunVerbInteraction(verbList))
			return;

		// The other item is the one being combined with this one, as reported by InventoryMenu. If
		// DoGeneric has no reply for it, the generic message puts the other item's name in %Item1
		// and this item's name in %Item2.
		if (!DoGeneric())
		{
			eInventoryItem otherItemID = InventoryMenu.GetInstance().GetOtherItemID();

			string response = LocalizationManager.LocalizeString("<stringid:3,7>");
			response = response.Replace("%Item1", InventoryMenu.GetInstance().GetItemName(otherItemID));
			response = response.Replace("%Item2", m_ItemName);

			TextDisplay.GetInstance().ShowSpeakerText(response, eTextSpeaker.Narrator, null, false);
		}
	}
	
	/// <summary>
	/// Same first-to-start rule as in InteractiveObjects: stops at the first override whose
	/// StartVerbActions returns true, and returns false for an empty list.
	/// </summary>
	bool RunVerbInteraction(VerbOverrideBase[] verbList)
	{
		foreach (VerbOverrideBase verb in verbList)
		{
			if (verb.StartVerbActions())
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Hides the menu, then hands the current scene name and the item pair to InventoryManager.
	/// </summary>
	void DoSceneSpecificInteraction()
	{
		InventoryMenu.GetInstance().Hide();
		
		string sceneName = GameVariables.GetInstance().GetString(eGameVariable.CurrentSceneName);
		
		// The second item is None unless the verb was InventoryItem, so Look and Do pass a single
		// item.
		eInventoryItem otherItem = eInventoryItem.None;
		if (m_VerbState == eVerbState.InventoryItem)
			otherItem = InventoryMenu.GetInstance().GetOtherItemID();
		
		InventoryManager.GetInstance().DoSceneSpecificInteraction(sceneName, m_ItemID, otherItem);
	}
	
	/// <summary>
	/// Shows state-dependent text for a few items, chosen by verb; items and pairs not listed here
	/// show nothing.
	/// </summary>
	void DoSpecial()
	{
		switch (m_VerbState)
		{
		case eVerbState.Look:
		{
			if (m_ItemID == eInventoryItem.Wallet)
			{
				string walletMoney = LocalizationManager.LocalizeString("<stringid:3,238>");
				// Replace fills %Money with the TotalMoney variable.
				int money = GameVariables.GetInstance().GetInt(eGameVariable.TotalMoney);
				walletMoney = walletMoney.Replace("%Money", money.ToString());
				TextDisplay.GetInstance().ShowSpeakerText(walletMoney, eTextSpeaker.Narrator, null, false);
			}
			else if (m_ItemID == eInventoryItem.EmptyBottle)
			{
				// Counts how many of the four bottle-content flags are true; each bool converts to
				// 0 or 1.
				int totalBottles = 0;
				totalBottles += System.Convert.ToInt32(GameVariables.GetInstance().GetBool(eGameVariable.BottleWithCivet));
				totalBottles += System.Convert.ToInt32(GameVariables.GetInstance().GetBool(eGameVariable.BottleWithJasmine));
				totalBottles += System.Convert.ToInt32(GameVariables.GetInstance().GetBool(eGameVariable.BottleWithAmbergris));
				totalBottles += System.Convert.ToInt32(GameVariables.GetInstance().GetBool(eGameVariable.BottleWithVodka));

				string invBottles = string.Empty;
				if (totalBottles == 0 || totalBottles == 4)
				{
					// Do nothing special -- exactly 0 or 4 of the ingredients in the bottle, so we show the default message
					return;
				}
				else if (totalBottles == 1)
				{
					invBottles = LocalizationManager.LocalizeString("<stringid:3,87>");
				}
				else if (totalBottles == 2)
				{
					invBottles = LocalizationManager.LocalizeString("<stringid:3,88>");
				}
				else if (totalBottles == 3)
				{
					invBottles = LocalizationManager.LocalizeString("<stringid:3,89>");
				}

				// Names are stored in the same order as the flags, so index i matches flag i in
				// the loop below.
				string[] ingredients = new string[4];
				ingredients[0] = InventoryMenu.GetInstance().GetItemName(eInventoryItem.Civet);
				ingredients[1] = InventoryMenu.GetInstance().GetItemName(eInventoryItem.JasmineFlowers);
				ingredients[2] = InventoryMenu.GetInstance().GetItemName(eInventoryItem.Ambergris);
				ingredients[3] = InventoryMenu.GetInstance().GetItemName(eInventoryItem.Vodka);

				// Assumes the four bottle flags are consecutive eGameVariable values starting at
				// BottleWithCivet, in Civet, Jasmine, Ambergris, Vodka order. Example: with
				// Jasmine and Vodka set, the total is 2; i=1 fills %Item1 with the jasmine name,
				// i=3 fills %Item2 with the vodka name, then the loop breaks.
				int startIndex = (int)eGameVariable.BottleWithCivet;
				int bottleCounter = 0;
				for (int i = 0; i < 4; i++)
				{
					eGameVariable bottleVar = (eGameVariable)(startIndex + i);
					// The totalBottles > bottleCounter check keeps the placeholder count within
					// the one, two or three slots the chosen template has.
					if (GameVariables.GetInstance().GetBool(bottleVar) && totalBottles > bottleCounter)
					{
						bottleCounter++;
						
						if (bottleCounter == 1)
							invBottles = invBottles.Replace("%Item1", ingredients[i]);
						else if (bottleCounter == 2)
							invBottles = invBottles.Replace("%Item2", ingredients[i]);
						else if (bottleCounter == 3)
							invBottles = invBottles.Replace("%Item3", ingredients[i]);
							
						// Stops once every set flag has been placed, skipping the remaining reads.
						if (totalBottles == bottleCounter)
							break;
					}
				}
				
				TextDisplay.GetInstance().ShowSpeakerText(invBottles, eTextSpeaker.Narrator, null, false);
			}

			break;
		}
		case eVerbState.Do:
		{
			if (m_ItemID == eInventoryItem.BreathSpray)
			{
				string sprayText = LocalizationManager.LocalizeString("<stringid:3,25>");
				int breathSprayUses = GameVariables.GetInstance().GetInt(eGameVariable.BreathSprayUses);
				// Replace swaps every % in the text for the remaining-uses count.
				sprayText = sprayText.Replace("%", breathSprayUses.ToString());
				
				TextDisplay.GetInstance().ShowSpeakerText(sprayText, eTextSpeaker.Narrator, null, false);
			}
			    
			break;
		}
		case eVerbState.InventoryItem:
		{
			eInventoryItem otherItemID = InventoryMenu.GetInstance().GetOtherItemID();

			if (m_ItemID == eInventoryItem.BungeeComboAB ||
			    m_ItemID == eInventoryItem.BungeeComboALong ||
			    m_ItemID == eInventoryItem.BungeeComboBLong)
			{

				// A combined bungee used with a single bungee shows a message naming the single
				// one; other pairs show nothing here.
				if (otherItemID == eInventoryItem.BungeeA ||
					otherItemID == eInventoryItem.BungeeB ||
				    otherItemID == eInventoryItem.BungeeLong)
				{
					string nothingHappens = LocalizationManager.LocalizeString("<stringid:3,29>");
					nothingHappens = nothingHappens.Replace("%", InventoryMenu.GetInstance().GetItemName(otherItemID));
					TextDisplay.GetInstance().ShowSpeakerText(nothingHappens, eTextSpeaker.Narrator, null, false);
				}
			}
			else if (m_ItemID == eInventoryItem.BungeeA || 
				m_ItemID == eInventoryItem.BungeeB ||
				m_ItemID == eInventoryItem.BungeeLong)
			{
				// Two single bungees give a message with %Bungee1 as the other item and %Bungee2
				// as this one.
				if (otherItemID == eInventoryItem.BungeeA || 
					otherItemID == eInventoryItem.BungeeB ||
				    otherItemID == eInventoryItem.BungeeLong)
				{
					string nothingHappens = LocalizationManager.LocalizeString("<stringid:3,30>");
					nothingHappens = nothingHappens.Replace("%Bungee1", InventoryMenu.GetInstance().GetItemName(otherItemID));
					nothingHappens = nothingHappens.Replace("%Bungee2", m_ItemName);
					TextDisplay.GetInstance().ShowSpeakerText(nothingHappens, eTextSpeaker.Narrator, null, false);
				}
			}
			else if (m_ItemID == eInventoryItem.EmptyBottle)
			{
				if (otherItemID == eInventoryItem.Civet ||
					otherItemID == eInventoryItem.JasmineFlowers ||
					otherItemID == eInventoryItem.Ambergris ||
					otherItemID == eInventoryItem.Vodka)
				{
					// Any one of the four ingredients used on the empty bottle hands off to
					// InventoryMenu.MakePerfume.
					InventoryMenu.GetInstance().MakePerfume();
				}
			}
			    
			break;
		}
		}
	}
	
	/// <summary>
	/// Looks up a fixed reply keyed only on the other item, then puts this item's name in place of
	/// every %. Returns false and shows nothing when the other item has no case, such as None.
	/// </summary>
	bool DoGeneric()
	{
		eInventoryItem otherItemID = InventoryMenu.GetInstance().GetOtherItemID();
		string itemResponse = string.Empty;

		switch (otherItemID)
		{
		case eInventoryItem.BreathSpray:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,100>");
			break;
		case eInventoryItem.Wallet:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,101>");
			break;
		case eInventoryItem.Whiskey:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,102>");
			break;
		case eInventoryItem.Password:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,103>");
			break;
		case eInventoryItem.Vodka:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,104>");
			break;
		case eInventoryItem.BoxWine:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,105>");
			break;
		case eInventoryItem.Coaster:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,106>");
			break;
		case eInventoryItem.DeadRemote:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,107>");
			break;
		case eInventoryItem.WorkingRemote:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,109>");
			break;
		case eInventoryItem.DiamondRing:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,110>");
			break;
		case eInventoryItem.Batteries:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,111>");
			break;
		case eInventoryItem.HotSauce:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,112>");
			break;
		case eInventoryItem.EmptyBottle:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,113>");
			break;
		case eInventoryItem.Perfume:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,114>");
			break;
		case eInventoryItem.JasmineFlowers:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,115>");
			break;
		case eInventoryItem.Ambergris:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,116>");
			break;
		case eInventoryItem.CandyBox:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,117>");
			break;
		case eInventoryItem.Rose:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,118>");
			break;
		case eInventoryItem.SpanishFly:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,119>");
			break;
		case eInventoryItem.Hammer:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,120>");
			break;
		case eInventoryItem.DeadSquid:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,121>");
			break;
		case eInventoryItem.Civet:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,122>");
			break;
		case eInventoryItem.LatexRepairKit:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,123>");
			break;
		case eInventoryItem.BlowUpDoll:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,124>");
			break;
		case eInventoryItem.PatchedBlowUpDoll:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,125>");
			break;
		case eInventoryItem.Condom:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,126>");
			break;
		case eInventoryItem.Key:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,127>");
			break;
		case eInventoryItem.BungeeComboAll:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,128>");
			break;
		case eInventoryItem.BungeeComboAB:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,129>");
			break;
		// The two long-bungee combos share one reply, as do BungeeA and BungeeB below.
		case eInventoryItem.BungeeComboALong:
			/* fall through */
		case eInventoryItem.BungeeComboBLong:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,130>");
			break;
		case eInventoryItem.BungeeA:
			/* fall through */
		case eInventoryItem.BungeeB:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,131>");
			break;
		case eInventoryItem.BungeeLong:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,132>");
			break;
		case eInventoryItem.PocketKnife:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,134>");
			break;
		case eInventoryItem.HeliumTank:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,135>");
			break;
		case eInventoryItem.DiscoPass:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,136>");
			break;
		case eInventoryItem.Apple:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,137>");
			break;
		case eInventoryItem.Coveralls:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,138>");
			break;
		case eInventoryItem.Magazine:
			itemResponse = LocalizationManager.LocalizeString("<stringid:3,139>");
			break;
		}
		
		// An empty reply marks an unlisted item, letting InventoryItem show its generic message
		// instead.
		if (itemResponse == string.Empty)
			return false;

		itemResponse = itemResponse.Replace("%", m_ItemName);
		TextDisplay.GetInstance().ShowSpeakerText(itemResponse, eTextSpeaker.Narrator, null, false);
		return true;
	}
}
