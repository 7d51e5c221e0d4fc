/*
 * Handles paying at a counter. TotalPurchase adds up the prices of items that are held but not yet
 * paid for. DoWalletDialogue stores that total and picks one of three dialogues by comparing it
 * with the player's money. ShowTotalCost shows the stored total in a panel. HideTotalCost hides
 * the panel, marks the held items as paid and takes the stored total from the player's money.
 */
using UnityEngine;

public class NPCClerk : MonoBehaviour
{
	public NPCAnimation m_NPCAnimation;
	
	public GameObject m_BreathSprayDialogue;
	public GameObject m_CannotPayDialogue;
	public GameObject m_CanPayDialogue;
	public GameObject m_NoPurchaseDialogue;
	
	public UIBistateInteractivePanel m_MoneyPanel;
	public SpriteText m_MoneyText;
	
	public GameObject m_GunSmoke;
	
	/// <summary>
	/// DoWalletDialogue sets this value and ShowTotalCost and HideTotalCost read it, so the wallet
	/// dialogue must run before either of them.
	/// </summary>
	private int m_TotalCost;
	
	private void DoWalletDialogue()
	{
		m_TotalCost = TotalPurchase();
		// The total is never negative; zero means nothing is unpaid. Example: a total of 30 with
		// 25 money picks the cannot-pay dialogue.
		if( m_TotalCost == 0 )
		{
			PlayerController.GetInstance().GoToInteractWithObject( m_NoPurchaseDialogue );
		}
		else if( m_TotalCost > 0 )
		{
			if( GameVariables.GetInstance().GetInt( eGameVariable.TotalMoney ) < m_TotalCost )
			{
				PlayerController.GetInstance().GoToInteractWithObject( m_CannotPayDialogue );
			}
			else
			{
				PlayerController.GetInstance().GoToInteractWithObject( m_CanPayDialogue );
			}
		}
	}
	
	private void DoBreathSprayDialogue()
	{
		PlayerController.GetInstance().GoToInteractWithObject( m_BreathSprayDialogue );
	}
	
	/// <summary>
	/// Prices are magazine 10, condom 15, box wine 20 and breath spray 3. An item counts only while
	/// it is held and unpaid, and the breath spray also needs BreathSprayFromMart. A held magazine
	/// and box wine give 30.
	/// </summary>
	private int TotalPurchase()
	{
		int total = 0;
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.Magazine, eInventoryItemState.InInventory ) &&
			GameVariables.GetInstance().GetBool( eGameVariable.PaidForMagazine ) == false )
		{
			total += 10;
		}
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.Condom, eInventoryItemState.InInventory ) &&
			GameVariables.GetInstance().GetBool( eGameVariable.PaidForCondom ) == false )
		{
			total += 15;
		}
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.BoxWine, eInventoryItemState.InInventory ) &&
			GameVariables.GetInstance().GetBool( eGameVariable.PaidForBoxWine ) == false )
		{
			total += 20;
		}
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.BreathSpray, eInventoryItemState.InInventory ) && 
			GameVariables.GetInstance().GetBool( eGameVariable.BreathSprayFromMart ) &&
			GameVariables.GetInstance().GetBool( eGameVariable.PaidForBreathSpray ) == false )
		{
			total += 3;
		}
		return total;
	}
	
	private void ShowTotalCost()
	{
		// Resets the panel scale before Reveal. A total of 30 shows as "$30".
		m_MoneyPanel.gameObject.transform.localScale = Vector3.one;
		m_MoneyText.Text = "$" + m_TotalCost;
		m_MoneyPanel.Reveal();
	}
	
	private void HideTotalCost()
	{
		m_MoneyPanel.Hide();
		
		// Each held item is marked paid, so the next TotalPurchase does not charge it again. The
		// stored total is then taken from TotalMoney.
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.Magazine, eInventoryItemState.InInventory ) )
		{
			GameVariables.GetInstance().UpdateBool( eGameVariable.PaidForMagazine, true );
		}
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.Condom, eInventoryItemState.InInventory ) )
		{
			GameVariables.GetInstance().UpdateBool( eGameVariable.PaidForCondom, true );
		}
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.BoxWine, eInventoryItemState.InInventory ) )
		{
			GameVariables.GetInstance().UpdateBool( eGameVariable.PaidForBoxWine, true );
		}
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.BreathSpray, eInventoryItemState.InInventory ) && 
			GameVariables.GetInstance().GetBool( eGameVariable.BreathSprayFromMart ) )
		{
			GameVariables.GetInstance().UpdateBool( eGameVariable.PaidForBreathSpray, true );
		}
		
		int playerMoney = GameVariables.GetInstance().GetInt( eGameVariable.TotalMoney );
		playerMoney -= m_TotalCost;
		GameVariables.GetInstance().UpdateInt( eGameVariable.TotalMoney, playerMoney );
	}
	
	private void SetShootingIdle()
	{
		// Stops the gun smoke emission, then sets up the animation parameters for the idle pose.
		m_GunSmoke.GetComponent<ParticleSystem>().enableEmission = false;
		m_NPCAnimation.SetAnimationParameters( 0, NPCAnimation.eAnimationType.Special, 0.0f  );
		m_NPCAnimation.SetAnimationParameters( 4, NPCAnimation.eAnimationType.Special, 0.0f  );
		m_NPCAnimation.SetAnimationParameters( 5, NPCAnimation.eAnimationType.Idle, 1.0f );
		m_NPCAnimation.SetAnimationParameters( 6, NPCAnimation.eAnimationType.Phonemes, 0.0f  );
		m_NPCAnimation.PlayIdle();
	}
	
	private void StartGunSmoke()
	{
		m_GunSmoke.SetActive( true );
	}
}
