// Plain stand-in for EZ GUI's SuperSprite (AnBSoft), members this game calls: plays, stops and hides its animations.
using UnityEngine;

public class SuperSprite : MonoBehaviour
{
	// The animations the scene gives it; an index with no entry plays a blank animation (length 0).
	public SuperSpriteAnim[] animations = new SuperSpriteAnim[0];

	private int m_CurrentIndex = -1;

	private bool m_Playing;

	private float m_StartTime;

	private bool m_Hidden;

	// Plays the animation at this index from its start, and shows the sprite.
	public void PlayAnim(int index)
	{
		m_CurrentIndex = index;
		m_Playing = true;
		m_StartTime = Time.realtimeSinceStartup;
		m_Hidden = false;
	}

	// Plays the animation at this index unless it is playing already.
	public void DoAnim(int index)
	{
		if (m_CurrentIndex != index || !IsAnimating())
		{
			PlayAnim(index);
		}
	}

	// Stops the animation where it is; the sprite stays shown.
	public void StopAnim()
	{
		m_Playing = false;
	}

	// True until the animation has played its length (realtime, as EZ GUI's animation pump): a blank one ends
	// at the next frame.
	public bool IsAnimating()
	{
		if (!m_Playing)
		{
			return false;
		}

		float elapsed = Time.realtimeSinceStartup - m_StartTime;
		if (elapsed > 0.0f && elapsed >= GetLength(m_CurrentIndex))
		{
			m_Playing = false;
		}

		return m_Playing;
	}

	public void Hide(bool tf)
	{
		m_Hidden = tf;
	}

	public bool IsHidden()
	{
		return m_Hidden;
	}

	private float GetLength(int index)
	{
		if (animations != null && index >= 0 && index < animations.Length && animations[index] != null)
		{
			return animations[index].length;
		}

		return 0.0f;
	}
}
