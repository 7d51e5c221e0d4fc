// Plain stand-in for EZ GUI's UIScrollList (AnBSoft), members this game calls: a scrolling list of items.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	private List<IUIListObject> m_Items = new List<IUIListObject>();

	private float m_ScrollPosition;

	public int Count
	{
		get { return m_Items.Count; }
	}

	// How far the list is scrolled, from 0 (top) to 1 (end).
	public float ScrollPosition
	{
		get { return m_ScrollPosition; }
		set { m_ScrollPosition = value < 0.0f ? 0.0f : (value > 1.0f ? 1.0f : value); }
	}

	public void ScrollListTo(float pos)
	{
		ScrollPosition = pos;
	}

	// Adds the list item on the object at the end of the list.
	public void AddItem(GameObject itemGO)
	{
		foreach (Component component in itemGO.GetComponents<Component>())
		{
			IUIListObject item = component as IUIListObject;
			if (item != null)
			{
				AddItem(item);
				return;
			}
		}
	}

	public void AddItem(IUIListObject item)
	{
		InsertItem(item, m_Items.Count);
	}

	// Puts the item at that position; its object goes under the list, at the list's own position.
	public void InsertItem(IUIListObject item, int position)
	{
		item.gameObject.transform.parent = transform;
		item.gameObject.transform.localPosition = Vector3.zero;
		m_Items.Insert(position, item);
	}

	public IUIListObject GetItem(int index)
	{
		return m_Items[index];
	}

	public void RemoveItem(int index, bool destroy)
	{
		IUIListObject item = m_Items[index];
		m_Items.RemoveAt(index);
		if (destroy)
		{
			Destroy(item.gameObject);
		}
	}

	public void ClearList(bool destroy)
	{
		while (m_Items.Count > 0)
		{
			RemoveItem(m_Items.Count - 1, destroy);
		}
	}
}
