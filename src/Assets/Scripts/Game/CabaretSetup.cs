/*
 * Runs the cabaret stage as a state machine driven by Update. On the first frame that both
 * GameVariables and InventoryManager exist, it either sets up the party (performers hidden,
 * curtains shut) or works out from CabaretTime which act of the looping show is running and starts
 * it part-way through. After that it waits for the current AutoDialogue to stop, closes the
 * curtains, swaps the performers while they are shut, reopens them and starts the next act.
 * Comedian sets alternate with the singer's song. CabaretTime is paused while the curtains move
 * and during an interruption.
 */
using UnityEngine;

/// <summary>
///  Person that sparks multiple AutoDialogue scenes.
///    For Act1Cabaret.unity
/// </summary>
public class CabaretSetup : MonoBehaviour
{
  public GameObject m_Comedian;
  public GameObject m_Drummer;
  public GameObject m_Singer;
  public GameObject m_HeliumTank;            // Automatically turned on with Party state
  public GameObject m_Balloons;
  public GameObject m_SingleBalloon;            // Turned on if we don't have the HeliumTank
  public GameObject m_Curtains;
  public Animation m_CurtainLeft;
  public Animation m_CurtainRight;
  public AudioSource m_SFXCurtain;
  public AutoDialogue m_ComedianSet1;
  public AutoDialogue m_ComedianSet2;
  public AutoDialogue m_ComedianSet3;
  public AutoDialogue m_SingerSong;
  /// <summary>
  /// Set only through SetDialogue, so Interrupt and ContinueDialogue always act on the act that is
  /// running.
  /// </summary>
  private AutoDialogue m_CurrentAutoDialogue;
  public GameObject m_AfterInterruptDialogue;

  private enum eCabaretState
  {
    None,
    Comedian,
    Singer,
    Party,
    CurtainsClose,
    CurtainsOpen
  }
  private eCabaretState m_CabaretState;
  private eCabaretState m_CabaretStateAfterCurtains;
  /// <summary>
  /// Holds 1 to 3: the comedian set that is on, or during the song the set just played; it steps
  /// 1→2→3→1 after each song.
  /// </summary>
  private int m_ComedianSetNum;
  /// <summary>
  /// While true, Update returns after the one-time setup, so no act or curtain change happens.
  /// </summary>
  private bool m_Paused;


  private void OnDestroy()
  {
    GameVariables.GetInstance().PauseCabaretTime(false);
  }

  private void Update()
  {
    if (m_CabaretState == eCabaretState.None && 
        GameVariables.GetInstance() != null &&
        InventoryManager.GetInstance() != null)
    { // Wait for GameVariables
      // The party starts if the apple is in the inventory while the helium tank is in the scene,
      // or if the show flag is already off. Both flags are then cleared, so a later check of
      // CabaretShowOn also chooses the party.
      if ((InventoryManager.GetInstance().IsItemState(eInventoryItem.Apple, 
			     eInventoryItemState.InInventory) && 
	   InventoryManager.GetInstance().IsItemState(
			 eInventoryItem.HeliumTank, 
			 eInventoryItemState.InScene)) ||
	  !GameVariables.GetInstance().GetBool(eGameVariable.CabaretShowOn))
      { 
	// Start Party!
	m_CabaretState = eCabaretState.Party;
	GameVariables.GetInstance().UpdateBool(
			    eGameVariable.ComedianInCabaret, false);
	GameVariables.GetInstance().UpdateBool(
			    eGameVariable.CabaretShowOn, false);

	// Performers
	m_Comedian.SetActive(false);
	m_Drummer.SetActive(false);
	m_Singer.SetActive(false);
      
	// Balloons and Tank
	if (InventoryManager.GetInstance().IsItemState(
			   eInventoryItem.HeliumTank, 
			   eInventoryItemState.InScene))
	{
	  // The tank is shown only while it is in the scene; the full set of balloons is always on for
	  // the party.
	  m_HeliumTank.SetActive(true);
	}
	m_Balloons.SetActive(true);
	m_SingleBalloon.SetActive(false);
	
	// Curtains
	m_Curtains.SetActive(true);
	m_CurtainLeft.Play();
	// Jumps each CLOSE clip to its end (normalizedTime 1) so the curtains show as already shut
	// instead of animating.
	m_CurtainLeft["CurtainLeft_CLOSE"].normalizedTime = 1f;
	m_CurtainRight.Play();
	m_CurtainRight["CurtainRight_CLOSE"].normalizedTime = 1f;
      } else
      { 
	// Setup
	
	// Balloons/Tank
	if (!InventoryManager.GetInstance().IsItemState(
			    eInventoryItem.HeliumTank, 
			    eInventoryItemState.InScene))
	{
	  // With the tank not in the scene the full set of balloons is shown; with the tank in the
	  // scene only the single balloon is.
	  m_Balloons.SetActive(true);
	  m_SingleBalloon.SetActive(false);
	} else
	{
	  m_Balloons.SetActive(false);
	  m_SingleBalloon.SetActive(true);
	}
	m_HeliumTank.SetActive(false);
	
	// Curtains
	m_Curtains.SetActive(false);
	
	// SetPerformance moves m_CabaretState out of None, so this block runs once, and SetPerformers
	// must come after it because it reads that state.
	SetPerformance();
	SetPerformers(m_CabaretState);
      }
    }

    // Checked after setup, so the scene still initialises while paused.
    if (m_Paused)
    {
      return;
    }

    switch (m_CabaretState)
    {
    case eCabaretState.Comedian:
      // Moves on only when the set matching m_ComedianSetNum has stopped playing.
      if ((m_ComedianSetNum == 1 && !m_ComedianSet1.IsPlaying()) || 
	  (m_ComedianSetNum == 2 && !m_ComedianSet2.IsPlaying()) ||
	  (m_ComedianSetNum == 3 && !m_ComedianSet3.IsPlaying()))
      {
	// Pause CabaretTime
	GameVariables.GetInstance().PauseCabaretTime(true);
	
	// Close Curtains
	m_CabaretState = eCabaretState.CurtainsClose;
	// Play SFX
	m_SFXCurtain.Play();
	m_CurtainLeft.Play();
	m_CurtainRight.Play();
	m_CabaretStateAfterCurtains = eCabaretState.Singer;

	// Comedian visits cabaret check
	GameVariables.GetInstance().UpdateBool(
			    eGameVariable.ComedianInCabaret, false);
      }
      break;

    case eCabaretState.Singer:
      if (!m_SingerSong.IsPlaying())
      {
	// Pause CabaretTime
	GameVariables.GetInstance().PauseCabaretTime(true);
	
	// Close Curtains
	m_CabaretState = eCabaretState.CurtainsClose;
	// Play SFX
	m_SFXCurtain.Play();
	m_CurtainLeft.Play();
	m_CurtainRight.Play();          
	m_CabaretStateAfterCurtains = eCabaretState.Comedian;
	
	// Picks the set for the comedian act that comes next; after the song that followed set 3, the
	// number wraps to 1.
	if (m_ComedianSetNum < 3)
	{ // Increment ComedianSet
	  m_ComedianSetNum++;
	} else
	{ // Reset m_ComedianSet
	  m_ComedianSetNum = 1;
	}
      }
      break;

    case eCabaretState.CurtainsClose:
      if (!m_CurtainLeft.isPlaying && !m_CurtainRight.isPlaying)
      { // Turn characters around
	// The performers are swapped while both curtains are shut, so the change is hidden.
	SetPerformers(m_CabaretStateAfterCurtains);

	// Open Curtains
	m_CabaretState = eCabaretState.CurtainsOpen;
	m_CurtainLeft.Play("CurtainLeft_OPEN");
	m_CurtainRight.Play("CurtainRight_OPEN");
      }
      break;

    case eCabaretState.CurtainsOpen:
      if (!m_CurtainLeft.isPlaying && !m_CurtainRight.isPlaying)
      { // Unpause CabaretTime
	GameVariables.GetInstance().PauseCabaretTime(false);

	// The next act starts at time 0, whereas SetPerformance resumes an act part-way through.
	m_CabaretState = m_CabaretStateAfterCurtains;
	m_CabaretStateAfterCurtains = eCabaretState.None;

	if (m_CabaretState == eCabaretState.Singer)
	{
	  SetDialogue(m_SingerSong);
	} else if (m_CabaretState == eCabaretState.Comedian)
	{
	  if (m_ComedianSetNum == 1)
	  {
	    SetDialogue(m_ComedianSet1);
	  } else if (m_ComedianSetNum == 2)
	  {
	    SetDialogue(m_ComedianSet2);
	  } else if (m_ComedianSetNum == 3)
	  {
	    SetDialogue(m_ComedianSet3);
	  }
	}
      }
      break;
    }
  }

  /// <summary>
  /// Singer shows only the singer; any other state shows the comedian and drummer and sets
  /// ComedianInCabaret true.
  /// </summary>
  private void SetPerformers(eCabaretState cState)
  {
    if (cState == eCabaretState.Singer)
    {
      GameVariables.GetInstance().UpdateBool(eGameVariable.ComedianInCabaret,
					     false);
      
      m_Comedian.SetActive(false);
      m_Drummer.SetActive(false);
      m_Singer.SetActive(true);
    } else
    { 
      // Default to Comedian
      GameVariables.GetInstance().UpdateBool(eGameVariable.ComedianInCabaret,
					     true);
      
      m_Comedian.SetActive(true);
      m_Drummer.SetActive(true);
      m_Singer.SetActive(false);
    }

  }

  /// <summary>
  /// Treats the show as a loop of set 1, song, set 2, song, set 3, song and maps CabaretTime into
  /// it with the modulo. E.g. set 1 = 10 s, song = 5 s, set 2 = 20 s, set 3 = 15 s gives act ends
  /// at 10, 15, 35, 40, 55 and a 60 s cycle. A showTime of 107 gives whenInShow 47, which falls in
  /// set 3 (40 to 55) and starts it 7 s in.
  /// </summary>
  private void SetPerformance()
  {
    // Side effects:
    //   Sets m_CabaretState and m_ComedianSetNum
    //   Sets m_CurrentAutoDialogue via SetDialogue
    //   Also calls SetDialogue
    
    float showTime = GameVariables.GetInstance().GetFloat(
					         eGameVariable.CabaretTime);
    float singerSongTime = m_SingerSong.GetTotalTime();
                         
    float cumulativeTime = 0f;
    float comedianSet1Time = m_ComedianSet1.GetTotalTime();
    float comedian1EndTime = comedianSet1Time + singerSongTime;
    float comedian2EndTime = comedian1EndTime + m_ComedianSet2.GetTotalTime();
    float comedian2SingerEndTime = comedian2EndTime + singerSongTime;
    float comedian3EndTime = comedian2SingerEndTime + 
                             m_ComedianSet3.GetTotalTime();
    float comedian3SingerEndTime = comedian3EndTime + singerSongTime;
    float whenInShow = showTime % comedian3SingerEndTime; 
    
    if (whenInShow < comedianSet1Time)
    { // Playing Comedian 1
      m_CabaretState = eCabaretState.Comedian;
      m_ComedianSetNum = 1;
      float atTime = whenInShow - cumulativeTime;
      SetDialogue(m_ComedianSet1, atTime);
    } else if (whenInShow < comedian1EndTime)
    { // Playing Singer First Time
      m_CabaretState = eCabaretState.Singer;
      // The song branches keep the number of the set just played, so the increment after the song
      // selects the next set.
      m_ComedianSetNum = 1;
      float atTime = whenInShow - comedianSet1Time;
      SetDialogue(m_SingerSong, atTime);
    } else if (whenInShow < comedian2EndTime)
    { // Playing Comedian Set Two
      m_CabaretState = eCabaretState.Comedian;
      m_ComedianSetNum = 2;
      float atTime = whenInShow - comedian1EndTime;
      SetDialogue(m_ComedianSet2, atTime);
    } else if (whenInShow < comedian2SingerEndTime)
    { // Playing Singer Second Time
      m_CabaretState = eCabaretState.Singer;
      m_ComedianSetNum = 2;
      float atTime = whenInShow - comedian2EndTime;
      SetDialogue(m_SingerSong, atTime);
    } else if (whenInShow < comedian3EndTime)
    { // Playing Comedian Set Three
      m_CabaretState = eCabaretState.Comedian;
      m_ComedianSetNum = 3;
      float atTime = whenInShow - comedian2SingerEndTime;;
      SetDialogue(m_ComedianSet3, atTime);
    } else
    { // Playing Singer Third Time
      m_CabaretState = eCabaretState.Singer;
      m_ComedianSetNum = 3;
      float atTime = whenInShow - comedian3EndTime;
      SetDialogue(m_SingerSong, atTime);
    }
  }

  private void SetDialogue(AutoDialogue ad, float atTime = 0f)
  {
    m_CurrentAutoDialogue = ad;
    m_CurrentAutoDialogue.StartAutoDialogue(atTime);
  }

  /// <summary>
  /// Freezes the dialogue and the show clock, and m_Paused holds Update until ContinueDialogue
  /// clears it.
  /// </summary>
  private void Interrupt()
  {
    m_Paused = true;
    m_CurrentAutoDialogue.Pause();
    GameVariables.GetInstance().PauseCabaretTime(true);
  }

  private void EndInterruption()
  {
    // Runs a random response from the RandomVerbOverride on m_AfterInterruptDialogue; this call
    // does not unpause anything.
    m_AfterInterruptDialogue.GetComponent<RandomVerbOverride>().DoRandom();
  }

  private void ContinueDialogue()
  {
    m_Paused = false;
    m_CurrentAutoDialogue.Continue();
    GameVariables.GetInstance().PauseCabaretTime(false);
  }

}
