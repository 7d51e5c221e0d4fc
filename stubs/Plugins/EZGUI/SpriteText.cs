// Plain stand-in for EZ GUI's SpriteText (AnBSoft), members this game calls: the text a label shows, with plain metrics.
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	// The text shown.
	public string text = "";

	// Height of a character in local units; no font is read, so every character is taken as half as wide.
	public float characterSize = 1.0f;

	// Distance between lines, in character heights.
	public float lineSpacing = 1.1f;

	// Width at which lines wrap, in local units; 0 leaves lines unwrapped.
	public float maxWidth;

	public Color color = Color.white;

	// The font definition the text uses.
	public TextAsset font;

	private Material m_FontMaterial;

	private bool m_Hidden;

	public string Text
	{
		get { return text; }
		set { text = value == null ? "" : value; }
	}

	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}

	public void SetFont(TextAsset newFont, Material fontMaterial)
	{
		font = newFont;
		m_FontMaterial = fontMaterial;
	}

	public void Hide(bool tf)
	{
		m_Hidden = tf;
	}

	public bool IsHidden()
	{
		return m_Hidden;
	}

	// Distance from one line to the next, in local units.
	public float LineSpan
	{
		get { return characterSize * lineSpacing; }
	}

	public int GetDisplayLineCount()
	{
		return GetDisplayLines().Count;
	}

	// Width of the widest line shown, in local units.
	public float TotalWidth
	{
		get
		{
			int longest = 0;
			foreach (string line in GetDisplayLines())
			{
				if (line.Length > longest)
				{
					longest = line.Length;
				}
			}

			return longest * CharacterWidth;
		}
	}

	// TotalWidth in screen pixels, through the main camera.
	public float TotalScreenWidth
	{
		get
		{
			Camera cam = Camera.main;
			if (cam == null)
			{
				return TotalWidth;
			}

			Vector3 left = cam.WorldToScreenPoint(Vector3.zero);
			Vector3 right = cam.WorldToScreenPoint(new Vector3(TotalWidth, 0.0f, 0.0f));
			return System.Math.Abs(right.x - left.x);
		}
	}

	private float CharacterWidth
	{
		get { return characterSize * 0.5f; }
	}

	// The lines shown: the text's own lines, each wrapped at word ends to maxWidth.
	private List<string> GetDisplayLines()
	{
		List<string> lines = new List<string>();
		int maxChars = (maxWidth > 0.0f && CharacterWidth > 0.0f) ? System.Math.Max(1, (int)(maxWidth / CharacterWidth)) : int.MaxValue;

		foreach (string textLine in text.Split('\n'))
		{
			string line = "";
			foreach (string word in textLine.Split(' '))
			{
				if (line.Length == 0)
				{
					line = word;
				}
				else if (line.Length + 1 + word.Length <= maxChars)
				{
					line += " " + word;
				}
				else
				{
					lines.Add(line);
					line = word;
				}
			}

			lines.Add(line);
		}

		return lines;
	}
}
