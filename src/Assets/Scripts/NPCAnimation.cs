/*
 * Plays an NPC's sprite animations and their timed sound effects. Start instantiates each prefab
 * entry as a child SuperSprite and appends it to m_AnimationList. Entries built from prefabs
 * therefore come after any set in the inspector, and every index-based call uses that combined
 * order. Update draws a weighted random idle when nothing has been chosen or an idle has finished,
 * and counts down delayed sounds. Other scripts retag entries as Idle, Special or Phonemes with
 * SetAnimationParameters to control what PlayIdle and PlayPhonemes may choose. m_StopAll freezes
 * automatic idles until SetCurrentAnimation runs again.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCAnimation : MonoBehaviour
{
    /// <summary>
    /// One sound tied to an animation, played m_SoundDelay seconds after the animation starts.
    /// m_Played marks that a delayed copy has started, so Update can wait for it to finish before
    /// dropping it.
    /// </summary>
    [System.Serializable]
    public class SoundData
    {
        public AudioSource  m_SoundEffect;
        public float 		m_SoundDelay;
        [HideInInspector]
        public bool         m_Played = false;
    }

    [System.Serializable]
    public class AnimationPrefabData
    {
        public GameObject                   m_AnimationPrefab;
        public eAnimationType               m_AnimationType;
        /// <summary>
        /// For Idle entries this is a weight in PlayIdle's cumulative draw against Random.value.
        /// For Special entries, a value of exactly 1.0 marks the fallback still pose.
        /// </summary>
        public float                        m_Frequency;
        public List<SoundData>              m_SoundList = new List<SoundData>();
    }

    [System.Serializable]
    public class AnimationData
    {
        public SuperSprite                  m_SuperSprite;
        public eAnimationType               m_AnimationType;
        public float                        m_Frequency;
        public List<SoundData>              m_SoundList = new List<SoundData>();
    }

    public enum eAnimationType
    {
        Idle,
        Special,
        Phonemes
    }

	/// <summary>
	/// When set, playing an animation hides Larry's normal sprite, and stopping the current one
	/// shows it again.
	/// </summary>
	public bool                         m_ForLarry;
	/// <summary>
	/// When set, Update reparents every animation under Larry's basic animation object once it
	/// becomes available.
	/// </summary>
	public bool                         m_StickToLarry;
	private bool                        m_SetupLarry;

    public List<AnimationPrefabData>    m_AnimationPrefabList;
    public List<AnimationData>          m_AnimationList;

    private AnimationData               m_CurrentAnimData;
    private LinkedList<SoundData>       m_PlayingSoundList = new LinkedList<SoundData>();

    private bool                        m_PlayIdleNext = false;
    private bool                        m_StopAll = false;

    /// <summary>
    /// Update lets two frames pass before choosing any idle.
    /// </summary>
    private int                         m_FrameCount;

    void Start()
    {
        if (m_AnimationPrefabList.Count> 0)
        {
            for (int i = 0; i < m_AnimationPrefabList.Count; ++i)
            {
                // Each prefab is placed as a child at the local origin with unit scale. It needs a
                // SuperSprite component, because every later call goes through m_SuperSprite.
                GameObject aAnimation = Instantiate(m_AnimationPrefabList[i].m_AnimationPrefab) as GameObject;
                aAnimation.transform.parent = gameObject.transform;
                aAnimation.transform.localPosition = Vector3.zero;
                aAnimation.transform.localScale = Vector3.one;

                AnimationData aData = new AnimationData();
                aData.m_SuperSprite = aAnimation.GetComponent<SuperSprite>();
                aData.m_AnimationType = m_AnimationPrefabList[i].m_AnimationType;
                aData.m_Frequency = m_AnimationPrefabList[i].m_Frequency;

                for (int j = 0; j < m_AnimationPrefabList[i].m_SoundList.Count; ++j)
                {
                    // The SoundData objects are shared with the prefab entry by reference.
                    aData.m_SoundList.Add(m_AnimationPrefabList[i].m_SoundList[j]);
                }

                m_AnimationList.Add(aData);
            }
        }

		if (m_StickToLarry)
			m_SetupLarry = true;
    }

    void Update()
    {
		// After a safe amount of time to wait for Larry to become fully initialized...
		if (m_SetupLarry && PlayerController.GetInstance() != null && PlayerController.GetInstance().GetLarryBasicAnims() != null)
		{
			m_SetupLarry = false;
			for(int i = 0; i < m_AnimationList.Count; ++i)
			{
				m_AnimationList[i].m_SuperSprite.transform.parent = PlayerController.GetInstance().GetLarryBasicAnims().transform;
				m_AnimationList[i].m_SuperSprite.transform.localPosition = Vector3.zero;
				m_AnimationList[i].m_SuperSprite.transform.localScale = Vector3.one;
			}
		}

        if (m_StopAll)
            return;

        if (m_FrameCount < 2)
        {
            m_FrameCount++;
            return;
        }

        // If nothing has been chosen yet, an idle is drawn. PlayIdleNext waits for the current
        // animation to end before drawing an idle, and a finished Idle is followed by a new draw.
        // A Special or Phonemes animation otherwise stays until another call changes it.
        if (m_CurrentAnimData == null)
        {
            PlayIdle();
        }
        else if (m_PlayIdleNext)
        {
            if (!m_CurrentAnimData.m_SuperSprite.IsAnimating())
            {
                PlayIdle();
                m_PlayIdleNext = false;
            }
        }
        else if (m_CurrentAnimData.m_AnimationType == eAnimationType.Idle &&
            !m_CurrentAnimData.m_SuperSprite.IsAnimating())
        {
            PlayIdle();
        }

        if (m_PlayingSoundList.Count > 0)
        {
            // The next node is saved before any removal, so removing the current node does not
            // break the walk.
            LinkedListNode<SoundData> aNode = m_PlayingSoundList.First;

            while (aNode != null)
            {
                LinkedListNode<SoundData> aCur = aNode;
                aNode = aNode.Next;

                // Each entry moves through three stages: its delay counts down, it plays once, and
                // it leaves the list once its AudioSource stops playing.
                if (aCur.Value.m_SoundDelay > 0.0f)
                {
                    aCur.Value.m_SoundDelay -= Time.deltaTime;
                }
                else
                {
					if (!aCur.Value.m_Played)
					{
                    	aCur.Value.m_SoundEffect.Play();
                   		aCur.Value.m_Played = true;
                    }
                    else
                    {
                    	// Remove sound from list if its done!
                    	if (!aCur.Value.m_SoundEffect.isPlaying)
                        	m_PlayingSoundList.Remove(aCur);
                    }
                }
            }
        }
    }

    public void SetAnimationParameters(int i, eAnimationType animType, float freq)
    {
        // An index out of range is ignored without any error.
        if (i >= 0 && i < m_AnimationList.Count)
        {
            m_AnimationList[i].m_AnimationType  = animType;
            m_AnimationList[i].m_Frequency      = freq;
        }
    }

    /*
     * Animation Functions
     */
     public void StopCurrentAnimation()
     {
         // Stops and hides the current sprite and cancels pending delayed sounds, but
         // m_CurrentAnimData keeps pointing at it.
         if (m_CurrentAnimData != null && m_CurrentAnimData.m_SuperSprite != null)
         {
			if (m_ForLarry)
				PlayerController.GetInstance().HideNormalLarry(false);
				
             m_CurrentAnimData.m_SuperSprite.StopAnim();
             m_CurrentAnimData.m_SuperSprite.Hide(true);
             
             StopSFX();
         }
     }
     
    void SetCurrentAnimation(AnimationData animData, bool lastFrame = false)
    {
        m_StopAll = false;

        // The old animation is stopped and hidden only when the sprite differs. Replaying the same
        // sprite just restarts it at frame 0.
        if (m_CurrentAnimData == null || m_CurrentAnimData.m_SuperSprite == null ||
            m_CurrentAnimData.m_SuperSprite != animData.m_SuperSprite)
        {
            StopCurrentAnimation();
            m_CurrentAnimData = animData;
        }

        m_CurrentAnimData.m_SuperSprite.DoAnim(0);

        if (lastFrame)
        {
            m_CurrentAnimData.m_SuperSprite.StopAnim();
        }
        else
        {
            // Delayed sounds are copied into new SoundData objects so that the countdown never
            // changes the configured delay. Zero-delay sounds play at once, and StopSFX first
            // cancels any delayed sounds still pending.
            if (m_CurrentAnimData.m_SoundList.Count > 0)
            {
                StopSFX();

                foreach (SoundData aData in m_CurrentAnimData.m_SoundList)
                {
                    if (aData.m_SoundEffect != null)
                    {
                        if (aData.m_SoundDelay > 0)
                        {
                            SoundData aSound = new SoundData();
                            aSound.m_SoundEffect = aData.m_SoundEffect;
                            aSound.m_SoundDelay = aData.m_SoundDelay;

                            m_PlayingSoundList.AddLast(aSound);
                        }
                        else
                        {
                            aData.m_SoundEffect.Play();
                        }
                    }
                }
            }
        }
		
		if (m_ForLarry)
			PlayerController.GetInstance().HideNormalLarry(true);
    }

    public void PlayIdle()
    {
        // Draws one Random.value and adds up the weights of Idle entries with positive frequency.
        // The first entry whose running total reaches the draw is played. Example: weights 0.35,
        // 0.30, 0.35 and a draw of 0.5 give totals 0.35 then 0.65, so the second entry plays. If
        // the weights never reach the draw, the first positive Idle entry plays. If there are no
        // such entries, the first Special entry with frequency 1.0 is used.
        float aTotal = 0.0f;
        float aRand = Random.value;

        AnimationData aDefaultIdleData = null;
        AnimationData aSpecialIdleData = null;

        for (int i = 0; i < m_AnimationList.Count; ++i)
        {
            if (m_AnimationList[i].m_AnimationType == eAnimationType.Idle)
            {
                if (m_AnimationList[i].m_Frequency > 0.0f)
                {
                    if (aDefaultIdleData == null)
                    {
                        aDefaultIdleData = m_AnimationList[i];
                    }

                    aTotal += m_AnimationList[i].m_Frequency;

                    if (aRand <= aTotal)
                    {
                        // Clearing the fallback after a hit stops the code after the loop from
                        // starting a second animation.
                        aDefaultIdleData = null;
                        SetCurrentAnimation(m_AnimationList[i]);
                        break;
                    }
                }
            }
            else if (m_AnimationList[i].m_AnimationType == eAnimationType.Special &&
                m_AnimationList[i].m_Frequency == 1.0f)
            {
                if (aSpecialIdleData == null)
                {
                    aSpecialIdleData = m_AnimationList[i];
                }
            }
        }

        if (aDefaultIdleData != null)
        {
            SetCurrentAnimation(aDefaultIdleData);
        }
        else if (aSpecialIdleData != null)
        {
            // This assigns the entry directly instead of calling SetCurrentAnimation. The previous
            // sprite is therefore not stopped or hidden, no sounds play, m_StopAll is unchanged
            // and the m_ForLarry hide is skipped.
            m_CurrentAnimData = aSpecialIdleData;
            m_CurrentAnimData.m_SuperSprite.DoAnim(0);
            m_CurrentAnimData.m_SuperSprite.StopAnim();
        }
    }

    public void PlayAnimationAtIndex(int animIndex, bool lastFrame = false)
    {
        // The index is not range-checked; the null test only covers an empty slot.
        if (m_AnimationList[animIndex] != null)
        {
            SetCurrentAnimation(m_AnimationList[animIndex], lastFrame);
        }
    }

    public void PlayIdleNext()
    {
        m_PlayIdleNext = true;
    }

    public bool IsAnimatingAtIndex(int animIndex)
    {
        if (m_AnimationList[animIndex] != null)
        {
            return m_AnimationList[animIndex].m_SuperSprite.IsAnimating();
        }
        return false;
    }

    public void StopAll()
    {
        StopCurrentAnimation();
        m_StopAll = true;
    }

    void HideCurrentAnimation()
    {
        m_CurrentAnimData.m_SuperSprite.Hide(true);
    }

    public void UnhideCurrentAnimation()
    {
        m_CurrentAnimData.m_SuperSprite.Hide(false);
    }

    public float GetAnimationAudioTime(int animIndex)
    {
        if (m_AnimationList[animIndex] != null)
        {
            List<SoundData> aList = m_AnimationList[animIndex].m_SoundList;

            if (aList.Count > 0)
            {
                // Only the last sound counts, as its delay plus clip length. For example, a delay
                // of 0.5 and a 2.0-second clip give 2.5. The result is 0 when the list is empty.
                int aIndex = aList.Count - 1;
                return aList[aIndex].m_SoundDelay + aList[aIndex].m_SoundEffect.clip.length;
            }
        }

        return 0.0f;
    }

    /*
     * Phonemes
     */
    public void PlayPhonemesAtIndex(int index)
    {
        if (m_AnimationList[index].m_AnimationType == eAnimationType.Phonemes)
        {
            PlayAnimationAtIndex(index);
        }
    }

    public bool PlayPhonemes()
    {
        // Lip-sync starts only when animations are not halted, the current sprite is visible and
        // an Idle is current. It picks the first Phonemes entry in list order and returns whether
        // it switched.
        if (!m_StopAll && m_CurrentAnimData != null &&
            !m_CurrentAnimData.m_SuperSprite.IsHidden() && m_CurrentAnimData.m_AnimationType == eAnimationType.Idle)
        {
            foreach (AnimationData aData in m_AnimationList)
            {
                if (aData.m_AnimationType == eAnimationType.Phonemes)
                {
                    SetCurrentAnimation(aData);
                    return true;
                }
            }
        }

        return false;
    }

    public void StopPhonemes()
    {
        // Acts only while a Phonemes animation is current, and then goes back to a newly drawn
        // idle.
        if (m_CurrentAnimData != null && m_CurrentAnimData.m_AnimationType == eAnimationType.Phonemes)
        {
            StopCurrentAnimation();
            PlayIdle();
        }
    }

    /*
     * Misc
     */
    void StopSFX()
    {
        if (m_PlayingSoundList.Count > 0)
        {
            foreach (SoundData aData in m_PlayingSoundList)
            {
                // Only delayed sounds still in the list are stopped. Zero-delay sounds started
                // directly keep playing.
                aData.m_SoundEffect.Stop();
            }

            m_PlayingSoundList.Clear();
        }
    }
}
