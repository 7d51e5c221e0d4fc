/*
 * Starts and stops a speaker's talking animation, using the NPC animation when one is set and
 * otherwise the sprite, which is also hidden when talking stops.
 */
using UnityEngine;

public class SpeakerObject : MonoBehaviour
{
	public NPCAnimation m_NPCAnimation;

	public int m_AnimIndex = -1;

	public SuperSprite m_SuperSprite;

	public void PlayPhonemes()
	{
		if (this.m_NPCAnimation != null)
		{
			// An index of -1 plays the default phonemes, and any other value picks that animation.
			if (this.m_AnimIndex == -1)
			{
				this.m_NPCAnimation.PlayPhonemes();
			}
			else
			{
				this.m_NPCAnimation.PlayPhonemesAtIndex(this.m_AnimIndex);
			}
		}
		else if (this.m_SuperSprite != null)
		{
			this.m_SuperSprite.DoAnim(0);
		}
	}

	public void StopPhonemes()
	{
		if (this.m_NPCAnimation != null)
		{
			this.m_NPCAnimation.StopPhonemes();
		}
		else if (this.m_SuperSprite != null)
		{
			this.m_SuperSprite.StopAnim();
			this.m_SuperSprite.Hide(true);
		}
	}
}
