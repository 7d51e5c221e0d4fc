// Plain stand-in for EZ GUI's SpriteRoot (AnBSoft): the shared part of its sprites and controls (colour, size, hidden).
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	// The sprite's tint.
	public Color color = Color.white;

	// The sprite's width in local units.
	public float width = 1.0f;

	private bool m_Hidden;

	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public virtual void SetColor(Color c)
	{
		color = c;
	}

	// Hides the sprite (true) or shows it again (false).
	public virtual void Hide(bool tf)
	{
		m_Hidden = tf;
	}

	public bool IsHidden()
	{
		return m_Hidden;
	}
}
