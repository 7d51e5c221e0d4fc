/*
 * Drives Larry's sprite animations and idle sounds. Start instantiates each prefab as a child
 * SuperSprite. Update keeps idles cycling, counts down idle sounds and scales walk framerate by
 * Larry's speed. Every switch goes through SetCurrentAnimation, which stops and hides the previous
 * sprite and its sound. m_HideLarry blocks all playback, and while hidden, phoneme calls go to the
 * LarryPhonemesOverride instead.
 */
using UnityEngine;
using System;

public class LarryBasicAnims : MonoBehaviour 
{
    /// <summary>
    /// Walk framerate is this times the speed mod, truncated to an int: a mod of 1.5 gives 60 fps
    /// and 1.27 gives 50.
    /// </summary>
    private const int m_BaseFPS = 40;

    public GameObject m_IdleAPrefab;
    public GameObject m_IdleBPrefab;
    public GameObject m_IdleCPrefab;
    public GameObject m_IdleDPrefab;
    public GameObject m_WalkBackPrefab;
    public GameObject m_WalkFrontPrefab;
    public GameObject m_WalkSidePrefab;
    public GameObject m_IdlePhonemesPrefab;

    public NPCAnimation.SoundData m_IdleB_SFX;
    public NPCAnimation.SoundData m_IdleC_SFX;
    public NPCAnimation.SoundData m_IdleD_SFX;

    /// <summary>
    /// Per-play copy of an idle's sound data, so countdowns never touch the inspector values; null
    /// means no pending sound.
    /// </summary>
    private NPCAnimation.SoundData m_CurrentSFX;

    private SuperSprite m_IdleA;
    private SuperSprite m_IdleB;
    private SuperSprite m_IdleC;
    private SuperSprite m_IdleD;
    private SuperSprite m_WalkBack;
    private SuperSprite m_WalkFront;    
    private SuperSprite m_WalkSide;
    private SuperSprite m_IdlePhonemes;

    private SuperSprite m_CurrentAnimation;

    private bool m_HideLarry;

	// Use this for initialization
	private void Start () 
    {
        InstantiateAnimation(m_IdleAPrefab, out m_IdleA);
        InstantiateAnimation(m_IdleBPrefab, out m_IdleB);
        InstantiateAnimation(m_IdleCPrefab, out m_IdleC);
        InstantiateAnimation(m_IdleDPrefab, out m_IdleD);
        InstantiateAnimation(m_WalkBackPrefab, out m_WalkBack);
        InstantiateAnimation(m_WalkFrontPrefab, out m_WalkFront);
        InstantiateAnimation(m_WalkSidePrefab, out m_WalkSide);
        InstantiateAnimation(m_IdlePhonemesPrefab, out m_IdlePhonemes);
        
        PlayIdle();
	}

    /// <summary>
    /// Parenting at local origin with unit scale lets each sprite follow Larry's position and the
    /// mirrored x scale used for facing.
    /// </summary>
    private void InstantiateAnimation(GameObject animPrefab, out SuperSprite animSS)
    {
        GameObject anim = Instantiate(animPrefab) as GameObject;
        anim.transform.parent = gameObject.transform;
        anim.transform.localPosition = Vector3.zero;
        anim.transform.localScale = new Vector3(1f, 1f, 1f);
        animSS = anim.GetComponent<SuperSprite>();
    }

	// Update is called once per frame
	private void Update () 
    {
        if (IsLarryHidden() == false)
        {
            if (PlayerController.GetInstance().IsIdling() == true)
            {
                // The talking animation is left running; StopPhonemes returns Larry to idle.
                if(m_CurrentAnimation != m_IdlePhonemes)
                {
                    if(m_CurrentAnimation == null)
                    {
                        PlayIdle();
                    }
                    else if(m_CurrentAnimation.IsHidden() == true || m_CurrentAnimation.IsAnimating() == false)
                    {
                        PlayIdle();
                    }
                }


                // The sound waits out its delay, plays once, and is cleared only after it
                // finishes, so it is not restarted.
                if(m_CurrentSFX != null)
                {
                    if(m_CurrentSFX.m_SoundDelay > 0.0f)
                    {
                        m_CurrentSFX.m_SoundDelay -= Time.deltaTime;
                    }
                    else if(m_CurrentSFX.m_Played == false)
                    {
                        m_CurrentSFX.m_SoundEffect.Play();
                        m_CurrentSFX.m_Played = true;
                    }
                    else if(m_CurrentSFX.m_SoundEffect.isPlaying == false)
                    {
                        m_CurrentSFX = null;
                    }
                }
            }
            else if(IsLarryHidden() == false)
            {
                // When not idling Larry is walking, so the walk sprites' framerate tracks the
                // current speed every frame.
                PackedSprite[] ps = m_CurrentAnimation.GetComponentsInChildren<PackedSprite>();
                foreach (PackedSprite p in ps)
                {
                    int newFPS = (int)(m_BaseFPS * PlayerController.GetInstance().GetLarryBaseSpeedMod());
                    p.SetFramerate(newFPS);
                }
            }
        }
	}

    public bool IsLarryHidden()
    {
        return m_HideLarry;
    }

    public void HideLarry(bool hide)
    {
        m_HideLarry = hide;

        // Hiding stops the sprite and its sound, and showing again restarts from an idle.
        if(m_HideLarry == true)
        {
            StopCurrentAnimation();
        }
        else
        {
            PlayIdle();
        }
    }

    public void StopCurrentAnimation()
    {
        if(m_CurrentAnimation != null)
        {
            m_CurrentAnimation.StopAnim();
            m_CurrentAnimation.Hide(true);
            StopCurrentSFX();            
        }
    }

    /// <summary>
    /// Switching stops and hides the old sprite and its sound, then plays the new one from frame 0.
    /// Requesting the current sprite again just restarts it via DoAnim(0).
    /// </summary>
    private void SetCurrentAnimation(SuperSprite anim)
    {
        if(m_HideLarry == true)
        {
            return;
        }

        if(m_CurrentAnimation == null || m_CurrentAnimation != anim)
        {
            StopCurrentAnimation();
            m_CurrentAnimation = anim;
            m_CurrentAnimation.PlayAnim(0);
        }
        else
        {
            m_CurrentAnimation.DoAnim(0);
        }            
    }

    public void PlayIdle()
    {
        if(m_HideLarry == true)
        {
            return;
        }

        // IdleA has a 70% chance. The rare idles, about 10% each, follow only IdleA: rnd 0.85
        // after IdleA picks IdleC. After any other animation Larry always returns to IdleA, so
        // rare idles never play back to back.
        float rnd = UnityEngine.Random.value;
        if(rnd < 0.7)
        {
            SetCurrentAnimation(m_IdleA);
        }
        else if(m_CurrentAnimation == m_IdleA)
        {
            if(rnd < 0.8f)
            {
                SetCurrentAnimation(m_IdleB);
                // The sound is set after the animation because the switch clears the current
                // sound; the reverse order would drop it.
                SetCurrentSFX(m_IdleB_SFX);
            }
            else if(rnd < 0.9f)
            {
                SetCurrentAnimation(m_IdleC);
                SetCurrentSFX(m_IdleC_SFX);
            }
            else
            {
                SetCurrentAnimation(m_IdleD);
                SetCurrentSFX(m_IdleD_SFX);
            }                        
        }
        else
        {
            SetCurrentAnimation(m_IdleA);
        }
    }

    private void SetCurrentSFX(NPCAnimation.SoundData sd)
    {
        m_CurrentSFX = new NPCAnimation.SoundData();
        m_CurrentSFX.m_SoundDelay = sd.m_SoundDelay;
        m_CurrentSFX.m_SoundEffect = sd.m_SoundEffect;
    }

    private void StopCurrentSFX()
    {
        if(m_CurrentSFX != null)
        {
            m_CurrentSFX.m_SoundEffect.Stop();
            m_CurrentSFX = null;
        }
    }

    public void PlayWalkBack()
    {
        SetCurrentAnimation(m_WalkBack);
    }

    public void PlayWalkFront()
    {
        SetCurrentAnimation(m_WalkFront);
    }

    public void PlayWalkRight()
    {
        SetCurrentAnimation(m_WalkSide);
        FaceRight(); 
    }

    public void PlayWalkLeft()
    {
        SetCurrentAnimation(m_WalkSide);
        FaceLeft();
    }

    public void FaceRight()
    {
        // The x scale is flipped only when its sign is wrong, so repeated calls never toggle the
        // facing.
        if (gameObject.transform.localScale.x < 0)
        {
            gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x,
                                                            gameObject.transform.localScale.y,
                                                            gameObject.transform.localScale.z);
        }
    }

    public void FaceLeft()
    {
        if (gameObject.transform.localScale.x > 0)
        {
            gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x,
                                                           gameObject.transform.localScale.y,
                                                           gameObject.transform.localScale.z);
        }
    }

    public void PlayPhonemes()
    {
        if(m_HideLarry == false)
        {
            if(PlayerController.GetInstance().IsIdling() == true)
            {
                // Talking is entered only from an idle, so walking is never interrupted by speech.
                if(m_CurrentAnimation == m_IdleA || m_CurrentAnimation == m_IdleB || m_CurrentAnimation == m_IdleC || m_CurrentAnimation == m_IdleD)
                {
                    SetCurrentAnimation(m_IdlePhonemes);
                }
            }
        }
        else
        {
            // check this only when Larry is hidden, because if he is visible we will never call sounds here
            LarryInteraction l = PlayerController.GetInstance().GetLarryInteraction();
            // A hidden Larry has no sprite shown, so speech is shown by the scene's override
            // animation if one is registered.
            if (l != null && l.GetLarryPhonemesOverride() != null)
            {
                l.GetLarryPhonemesOverride().PlayPhonemes();
            }

        }

    }

    public void StopPhonemes()
    {
        if(m_HideLarry == false)
        {
            // Only the talking animation is replaced; a walk or an idle in progress stays as it
            // is.
            if(m_CurrentAnimation == m_IdlePhonemes)
            {
                PlayIdle();
            }
        }
        else
        {
            // check this only when Larry is hidden, because if he is visible we will never call sounds here
            LarryInteraction l = PlayerController.GetInstance().GetLarryInteraction();
            if (l != null && l.GetLarryPhonemesOverride() != null)
            {
                l.GetLarryPhonemesOverride().StopPhonemes();
            }

        }
    }

    private void Interrupt()
    {
        PlayerController.GetInstance().CancelInteraction();
    }
}
