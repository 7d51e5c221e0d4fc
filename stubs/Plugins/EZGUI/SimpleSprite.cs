// Plain stand-in for EZ GUI's SimpleSprite (AnBSoft), members this game calls: a sprite showing one area of a texture.
using UnityEngine;

public class SimpleSprite : SpriteRoot
{
	private Texture2D m_Texture;

	private Rect m_UVs;

	public void SetTexture(Texture2D tex)
	{
		m_Texture = tex;
	}

	// The area of the texture shown, in UV units.
	public void SetUVs(Rect uv)
	{
		m_UVs = uv;
	}
}
