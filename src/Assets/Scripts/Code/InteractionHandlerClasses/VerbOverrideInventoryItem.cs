/*
 * Limits a verb override to one inventory item. Unless m_Generic is set, both IsValid and
 * StartVerbActions require the selected item's ID to equal m_InventoryItem before the base checks
 * and actions run.
 */
using UnityEngine;

/// <summary>
/// A container for most of what a verb override needs to manage interactions.
/// </summary>
public class VerbOverrideInventoryItem : VerbOverrideBase
{
	[HideInInspector] public eInventoryItem m_InventoryItem = eInventoryItem.None;
	
	[HideInInspector] public bool m_ForNPC = false;
	[HideInInspector] public bool m_Generic = true;
	
	public override bool IsValid()
	{
		if ( m_Generic || m_InventoryItem == InventoryManager.GetInstance().GetSelectedItem().itemID)
		{
			if ( base.IsValid())
			{
				return true;
			}
		}
		
		return false;
	}
	
	public override bool StartVerbActions()
	{
		if (m_Generic)
		{
			if ( m_ForNPC )
			{
				// When the base checks pass and AnyNPCGeneric is true, this returns true without
				// running any actions. Otherwise the base start runs.
				if ( base.IsValid() && InventoryMenu.GetInstance().AnyNPCGeneric())
				{
				return true;						
				}
				else
				{
				return base.StartVerbActions();
				}
			}
			else
			{
				return base.StartVerbActions();
			}
		}
		else if ( m_InventoryItem == InventoryManager.GetInstance().GetSelectedItem().itemID)
		{
			return base.StartVerbActions();		
		}
		
		return false;
	}
}
