// Plain stand-in for EZ GUI's UIListItemContainer (AnBSoft), members this game calls: a list item holding other controls.
using UnityEngine;

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	// The item's text (kept here and given to spriteText).
	public string text = "";

	// The label that shows the item's text.
	public SpriteText spriteText;

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : text; }
		set
		{
			text = value;
			if (spriteText != null)
			{
				spriteText.Text = value;
			}
		}
	}

	// Makes the object a child of the container.
	public void MakeChild(GameObject go)
	{
		go.transform.parent = transform;
	}
}
