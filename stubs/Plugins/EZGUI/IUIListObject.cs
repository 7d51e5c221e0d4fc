// Plain stand-in for EZ GUI's IUIListObject (AnBSoft): an item a UIScrollList holds.
using UnityEngine;

public interface IUIListObject
{
	// The text the item shows.
	string Text { get; set; }

	// The object the item is on.
	GameObject gameObject { get; }
}
