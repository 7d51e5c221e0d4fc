/*
 * Runs the disco dance. PlayDanceAnim starts a chain of Larry dance sprites, and Update moves to
 * the next one whenever the current one stops. Fawn sprites slide in at set steps and the floor
 * colours cycle. When the chain ends the state becomes DoneDancing and the Fawn NPC walks back to
 * sit; callers read this with DoneDancing and clear it with ResetDancing.
 */
using UnityEngine;

/// <summary>
///  For Act1DiscoInterior.unity
/// </summary>
public class DiscoInteriorDance : MonoBehaviour
{
  private const float m_ColorTime = 0.5f;
  private const float m_FawnSpeed = 160f;
  private const float m_OffY = 32f;

  public GameObject[] m_DanceLarryPrefabs;
  public GameObject[] m_DanceFawnPrefabs;
  public NPCFawnDisco m_NPCFawnDisco;
  public AudioPlayer m_DanceMusic;
  public AudioPlayer m_BackgroundMusic;
  public GameObject m_Particles;
  public GameObject m_FloorGlow;
  public GameObject[] m_FloorColors;

  private float m_ColorCountdown;
  private bool m_CheckMusic;
  private SuperSprite[] m_DanceLarryArray;
  private SuperSprite[] m_DanceFawnArray;
  private enum eFawnDanceState
  {
    NotApplicable,
    Falling,
    Solo
  }
  private eFawnDanceState m_FawnDanceState;
  private enum eDanceState
  {
    NotDancing,
    Dancing,
    DoneDancing // Wait for NPCFawn to meet up
  }
  private eDanceState m_DanceState;
  
  private int m_CurFloorIndex = -1;
  private int m_CurrentIndex = -1;
  private Vector3 m_UpStartPosition = new Vector3(0f, 0f, -0.1f);
  /// <summary>
  /// Fawn sprite 1 starts 32 units above sprite 0; both slide at 160 units per second, so each
  /// slide takes 0.2 s.
  /// </summary>
  private Vector3 m_DownStartPosition = new Vector3(0f, m_OffY, -0.1f);

  private void Start()
  {
    // Larry
    int len = m_DanceLarryPrefabs.Length;
    m_DanceLarryArray = new SuperSprite[len];
    GameObject go;
    for (int i = 0; i < len; i++)
    {
      go = Instantiate(m_DanceLarryPrefabs[i]) as GameObject;
      go.transform.parent = gameObject.transform;
      go.transform.localPosition = Vector3.zero;
      go.transform.localScale = Vector3.one;
      m_DanceLarryArray[i] = go.GetComponent<SuperSprite>();
    }
    
    // Fawn
    len = m_DanceFawnPrefabs.Length;
    m_DanceFawnArray = new SuperSprite[len];
    for (int i = 0; i < len; i++)
    {
      go = Instantiate(m_DanceFawnPrefabs[i]) as GameObject;
      go.transform.parent = gameObject.transform;
      go.transform.localScale = Vector3.one;
      m_DanceFawnArray[i] = go.GetComponent<SuperSprite>();
    }     
    // Needs at least three Fawn prefabs: sprite 0 slides up, sprite 1 slides down and sprite 2 is
    // the solo.
    m_DanceFawnArray[0].transform.localPosition = m_UpStartPosition;
    m_DanceFawnArray[1].transform.localPosition = m_DownStartPosition;
    m_DanceFawnArray[2].transform.localPosition = new Vector3(-9f, 0f, 0f);

    m_FloorGlow.SetActive(false);
    SetFloorColor(0);
  }

  private void Update()
  {
    // -1 means no dance chain is running.
    if (m_CurrentIndex > -1)
    { // Dance Larry
      if (!m_DanceLarryArray[m_CurrentIndex].IsAnimating())
      { // Done with this animation
	// PlayDanceAnim can return without changing m_CurrentIndex, so the same next index is retried
	// every frame until it goes ahead.
	int nextIndex = m_CurrentIndex + 1;
	if (nextIndex < m_DanceLarryArray.Length)
	{ // Continue with next Animation
	  PlayDanceAnim(nextIndex);
	} else
	{ // Dancing Finished
	  m_DanceState = eDanceState.DoneDancing;
	  m_Particles.GetComponent<ParticleSystem>().enableEmission = false;

	  SetFloorColor(0);
	  m_CurrentIndex = -1;
	  m_NPCFawnDisco.StartWalking(NPCFawnDisco.eFawnState.WalkingToSit);
	  m_DanceLarryArray[m_DanceLarryArray.Length - 1].StopAnim();
	  m_DanceLarryArray[m_DanceLarryArray.Length - 1].Hide(true);
	}
      }
    }

    // Dance Fawn: Falling
    if (m_DanceFawnArray[0].IsAnimating())
    {
      Vector3 pos = m_DanceFawnArray[0].transform.localPosition;
      // Sprite 0 moves up from 0 until y reaches 32, then it is stopped and hidden.
      if (pos.y < m_OffY)
      {
	pos.y += m_FawnSpeed * Time.deltaTime;
	m_DanceFawnArray[0].transform.localPosition = pos;
      } else
      { // Stop Animation
	m_DanceFawnArray[0].StopAnim();
	m_DanceFawnArray[0].Hide(true);
      }
    } else if (m_DanceFawnArray[1].IsAnimating())
    { // Dance Fawn: Rising
      Vector3 pos = m_DanceFawnArray[1].transform.localPosition;
      if (pos.y > 0f)
      {
	pos.y -= m_FawnSpeed * Time.deltaTime;
	// Clamped so sprite 1 lands exactly at 0.
	if (pos.y < 0f)
	{
	  pos.y = 0f;
	}
	m_DanceFawnArray[1].transform.localPosition = pos;
      } else
      { // Stop Animation
	m_DanceFawnArray[1].StopAnim();
	m_DanceFawnArray[1].Hide(true);
      }
    } else if (m_FawnDanceState == eFawnDanceState.Solo &&
	       !m_DanceFawnArray[2].IsAnimating())
    { // Dance Fawn Solo
      m_FawnDanceState = eFawnDanceState.NotApplicable;
      m_DanceFawnArray[2].StopAnim();
      m_DanceFawnArray[2].Hide(true);
      m_NPCFawnDisco.IdleAtDanceEnd();
    }

    // m_CheckMusic is set by StartMusic and cleared here, so this plays at most once per
    // StartMusic call.
    if (m_CheckMusic && !AudioManager.GetInstance().
	IsBackgroundMusicPlaying())
    { // Fade in Dance Music
      m_CheckMusic = false;
      m_BackgroundMusic.PlayOnDemand(m_ColorTime);
    }

    if (m_DanceState == eDanceState.Dancing)
    { // Flash Floor
      if (m_ColorCountdown > 0f)
      {
	m_ColorCountdown -= Time.deltaTime;
      } else
      {
	// Moves to the next floor colour every 0.5 s and wraps after the last.
	int curIndex = m_CurFloorIndex + 1;
	if (curIndex >= m_FloorColors.Length)
	{
	  curIndex = 0;
	}
	SetFloorColor(curIndex);
	m_ColorCountdown = m_ColorTime;
      }
    }
  }

  public bool DoneDancing()
  {
    if (m_DanceState == eDanceState.DoneDancing)
    {
      return true;
    }
    return false;
  }

  public void ResetDancing()
  {
    m_DanceState = eDanceState.NotDancing;
  }

  public void StartMusic()
  {
    m_CheckMusic = true;
    m_DanceMusic.PlayOnDemand(m_ColorTime);
    m_Particles.SetActive(true);
    m_FloorGlow.SetActive(true);
  }

  public void PlayDanceAnim(int index)
  {
    m_DanceState = eDanceState.Dancing;
    // Step 7 waits on sprite 1. The first call starts the slide and returns without moving Larry
    // on, and calls during the slide also return. The first call after it stops resets the state
    // and plays step 7, so step 7 begins about 0.2 s after step 6 ends.
    if (index == 7)
    { // Special: Trigger Falling of both animations when
      // First animation is finished
      
      if (m_FawnDanceState != eFawnDanceState.Falling)
      {
	m_FawnDanceState = eFawnDanceState.Falling;
	m_DanceFawnArray[1].transform.localPosition = m_DownStartPosition;
	m_DanceFawnArray[1].PlayAnim(0);
	return;
      } else
      {
	if (m_DanceFawnArray[1].IsAnimating())
	{ // Wait
	  return;
	} else
	{ // Continue
	  m_FawnDanceState = eFawnDanceState.NotApplicable;
	}
      }
    }

    if (m_CurrentIndex > -1)
    { // Turn off last animation if possible
      m_DanceLarryArray[m_CurrentIndex].StopAnim();
      m_DanceLarryArray[m_CurrentIndex].Hide(true);
    }
      
    // Play Larry's animation normally
    m_CurrentIndex = index;
    m_DanceLarryArray[index].PlayAnim(0);
    
    // Steps 2 and 9 also start Fawn sprites alongside Larry's animation.
    if (index == 2)
    { // Rising over Larry 
      m_DanceFawnArray[0].transform.localPosition = m_UpStartPosition;
      m_DanceFawnArray[0].PlayAnim(0);      
    } else if (index == 9)
    {
      m_FawnDanceState = eFawnDanceState.Solo;
      m_DanceFawnArray[2].PlayAnim(0);
    }
  }

  private void SetFloorColor(int index)
  {
    // Only the colour at index is active; an index outside the array turns every colour off.
    m_CurFloorIndex = index;
    for (int i = 0; i < m_FloorColors.Length; i++)
    {
      if (i == m_CurFloorIndex)
      {
	m_FloorColors[i].SetActive(true);
      } else
      {
	m_FloorColors[i].SetActive(false);
      }
    }
  }

}
