/*
 * Keeps the shop exit closed while Larry holds unpaid store goods. Each frame, it enables the
 * shoplift blocker and disables the exit transition when IsShoplifting is true, and does the
 * reverse otherwise. The other private methods block input and send Larry to the death dialogue,
 * play the death music, and reload this shop scene after setting the death flag.
 */
using UnityEngine;

public class QuikMartInteriorDeath : MonoBehaviour {
	public GameObject m_ExitTransition;
	public GameObject m_ShopliftBlock;

	public GameObject m_DeathDialogue;
	
	public AudioPlayer m_DeathMusic;
	
	void Update()
	{
		if( IsShoplifting() )
		{
			m_ExitTransition.SetActive( false );
			m_ShopliftBlock.SetActive( true );
		}
		else
		{
			m_ExitTransition.SetActive( true );
			m_ShopliftBlock.SetActive( false );
		}
	}

	private void TriggerDeath()
	{
		GameManager.GetInstance().BlockInput( true );
		PlayerController.GetInstance().GoToInteractWithObject( m_DeathDialogue );
	}
	
	private bool IsShoplifting()
	{
		// The checks return true on the first unpaid item found. Magazine, condom and box wine
		// count when held and unpaid. Breath spray counts only when its flag marks it as from the
		// mart, so spray from elsewhere never blocks the exit.
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.Magazine,  eInventoryItemState.InInventory ) &&
			!GameVariables.GetInstance().GetBool( eGameVariable.PaidForMagazine ) )
		{
			return true;
		}
		
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.Condom,  eInventoryItemState.InInventory ) &&
			!GameVariables.GetInstance().GetBool( eGameVariable.PaidForCondom ) )
		{
			return true;
		}
		
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.BoxWine,  eInventoryItemState.InInventory ) &&
			!GameVariables.GetInstance().GetBool( eGameVariable.PaidForBoxWine ) )
		{
			return true;
		}
		
		if( InventoryManager.GetInstance().IsItemState( eInventoryItem.BreathSpray,  eInventoryItemState.InInventory ) &&
			GameVariables.GetInstance().GetBool( eGameVariable.BreathSprayFromMart ) &&
			!GameVariables.GetInstance().GetBool( eGameVariable.PaidForBreathSpray ) )
		{
			return true;
		}
		
		return false;
	}
	
	private void PlayDeathMusic()
	{
		m_DeathMusic.PlayOnDemand(0.5f);
	}
	
	private void ResurrectLarry()
	{
		// DeathByClerk is set before the reload so it is already stored when the reloaded scene
		// reads game variables.
		GameVariables.GetInstance().UpdateBool( eGameVariable.DeathByClerk, true );
		GameManager.GetInstance().LoadScene("Room510QuikMartInterior");
	}
}
