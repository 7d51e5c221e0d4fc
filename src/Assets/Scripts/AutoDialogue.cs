/*
 * Drives a timed run of subtitle lines for an NPC. Lines are spaced two seconds apart, or follow
 * the playback time of an attached audio player. StartAutoDialogue sets the play time and shows
 * the line already due. Update then moves to the next line once its start time is reached.
 * ShowDialogueLine shows the text, plays the line's animation and passes the text to
 * ComedianPunchlines. ShowText colours the subtitle and places it above m_TextPosition, and
 * CheckTextPosition pulls it back inside the screen. Start must run first, since it creates the
 * text object that every other method uses.
 */
using UnityEngine;

public class AutoDialogue : MonoBehaviour 
{
	/// <summary>
	/// Gap between lines when there is no audio player; GetTotalTime also multiplies it by the line
	/// count.
	/// </summary>
	private const float m_DefaultShowTime = 2f;
	
	[System.Serializable]
	public class DialogueLine
	{
		public float startShowTime;		// This can be left at 0f or overriden if you use an m_AudioPlayer
		public NPCAnimation npcAnimation;
		public int animIndex;			// The animation index to play on m_NPCAnimation
		public string showText = string.Empty;
		public eTextSpeaker speaker = eTextSpeaker.ThisNPC;
		
	}
	
	public GameObject m_AutoTextDisplayPrefab;
	private SpriteText m_Text;
	private SimpleSprite m_Background;
	public GameObject m_TextPosition;
	public float m_TextMaxWidth;
	private SpeakerObject m_SpeakerObject = null;
	public AudioPlayer m_AudioPlayer; // if no audio player, default rate will be at 2f between each line of dialogue
									// otherwise the audio player controls the dialogue lines
	public DialogueLine[] m_DialogueLinesList;
	
	/// <summary>
	/// -1 means no line has been shown yet; Update always looks at this index plus one.
	/// </summary>
	private int m_CurrentLineIndex = -1;
	/// <summary>
	/// Seconds since the dialogue began; with an audio player it is replaced each frame by the clip
	/// time, otherwise it grows by Time.deltaTime.
	/// </summary>
	private float m_PlayTime;
	
	private enum eDialogueState
	{
		Stopped = 0,
		Playing = 1,
		Paused = 2
	}
	private eDialogueState m_DialogueState = eDialogueState.Stopped;
	
	void Start()
	{
		// Create the text
		GameObject newTextObj = GameObject.Instantiate(m_AutoTextDisplayPrefab) as GameObject;
		newTextObj.transform.parent = gameObject.transform;
		newTextObj.transform.localPosition = Vector3.zero;
		m_Text = newTextObj.GetComponent<SpriteText>();
		m_Background = newTextObj.GetComponentInChildren<SimpleSprite>();
		
		if( m_AudioPlayer == null )
		{
			for( int i = 0; i < m_DialogueLinesList.Length; i++ )
			{
				// Overwrites any start times set in the inspector: three lines get 0, 2 and 4
				// seconds.
				m_DialogueLinesList[i].startShowTime = m_DefaultShowTime * i;
			}
		}
		
		// Grab the speaker object
		m_SpeakerObject = m_TextPosition.GetComponent<SpeakerObject>();
		
		// Both stay hidden until ShowText activates the text object for the first line.
		m_Background.renderer.enabled = false;
		newTextObj.SetActive(false);
	}
	
	void Update()
	{
		// When paused or stopped the play time does not advance, because the increment at the end
		// is skipped too.
		if( m_DialogueState != eDialogueState.Playing )
		{
			return;
		}
		
		int nextIndex = m_CurrentLineIndex + 1;
		
#region Check Play Time
		if( m_AudioPlayer != null )
		{
			m_PlayTime = m_AudioPlayer.GetAudioSource().time;
		}
		
		if( nextIndex < m_DialogueLinesList.Length )
		{
			if( m_CurrentLineIndex >= 0 )
			{
				// Keeps the phoneme animation running every frame while the current line belongs
				// to this NPC.
				if( m_DialogueLinesList[m_CurrentLineIndex].speaker == eTextSpeaker.ThisNPC )
				{
					PlayPhonemes();
				}
			}
			
			// At most one line advances per frame, so lines that are due together appear on
			// successive frames.
			if( m_DialogueLinesList[nextIndex].startShowTime <= m_PlayTime )
			{
				ShowDialogueLine(nextIndex);
			}
		}
		else
		{
			if( m_AudioPlayer == null ) // if no audio player, end once the last line has had its show time
			{
				// Three lines at two-second spacing: the last line appears at 4 seconds and the
				// dialogue stops at 6.
				if( m_PlayTime >= GetTotalTime() )
				{
					m_DialogueState = eDialogueState.Stopped;
					m_Text.gameObject.SetActive(false);
					m_CurrentLineIndex = -1;
				}
			}
			else if( m_AudioPlayer.GetAudioSource().isPlaying == false ) // audio done on last line
			{
				m_DialogueState = eDialogueState.Stopped;
				m_Text.gameObject.SetActive(false);
				m_CurrentLineIndex = -1;
				StopPhonemes();
			}
		}
		// With an audio player this value is replaced by the clip time at the start of the next
		// frame.
		m_PlayTime += Time.deltaTime;
#endregion

	}
	
	public void ShowDialogueLine( int i )
	{
		// Out-of-range indices are ignored, which lets Continue step past the last line.
		if( i >= 0 && i < m_DialogueLinesList.Length )
		{
			m_CurrentLineIndex = i;
			ShowText(m_DialogueLinesList[i]);
			
			if( m_DialogueLinesList[i].npcAnimation != null )
			{
				// While timeScale is 0 the text still shows but the animation is skipped.
				if( Time.timeScale != 0f )
				{
					m_DialogueLinesList[i].npcAnimation.PlayAnimationAtIndex(m_DialogueLinesList[i].animIndex, false );
				}
			}
			
			ComedianPunchlines.GetInstance().CheckPunchline(m_DialogueLinesList[i].showText);
		}
	}
	
	private void ShowText(DialogueLine dLine)
	{
		m_Text.gameObject.SetActive(true);
		m_Text.maxWidth = m_TextMaxWidth;
		m_Text.Text = dLine.showText;
		
		float newX;
		float newY;
		if( dLine.speaker == eTextSpeaker.ThisNPC )
		{
			PlayPhonemes();
			m_Text.Color = Color.green;
			// NPC lines are wrapped in quotes and shown green; other speakers are white without
			// quotes.
			m_Text.Text = '"' + m_Text.Text + '"';
			newX = m_TextPosition.transform.position.x;
			// Raises the text by its wrapped line count times line span times vertical scale,
			// measured on the new text set above, so longer text sits higher.
			newY = m_TextPosition.transform.position.y + ((float)m_Text.GetDisplayLineCount() * m_Text.LineSpan * m_Text.gameObject.transform.localScale.y);
		}
		else
		{
			StopPhonemes();
			m_Text.Color = Color.white;
			newX = m_TextPosition.transform.position.x;
			newY = m_TextPosition.transform.position.y + ((float)m_Text.GetDisplayLineCount() * m_Text.LineSpan * m_Text.gameObject.transform.localScale.y);
		}
		
		// Use the dialogue toggle to determine whether subtitles are shown
		eDialogueToggle dialogueToggle = GameManager.GetInstance().GetDialogueToggle();
		// VoiceOnly blanks the text but leaves the object active and its position unchanged, so
		// phonemes still play.
		if (dialogueToggle == eDialogueToggle.VoiceOnly)
		{
			m_Text.Text = string.Empty;
			m_Background.renderer.enabled = false;
		}
		
		else  // Show the subtitles
		{
		// Placed in world space first; CheckTextPosition then corrects it in screen space.
		m_Text.transform.position = new Vector3(newX, newY, -40f);
		
		// Adjust text position if it is offscreen
		CheckTextPosition();
		}
	}
	
	private void CheckTextPosition()
	{
		Camera mainCam = Camera.main;
		Vector3 refPos = mainCam.WorldToScreenPoint(m_Text.transform.position);
		
		float border = 10f; // screen pixel border
		
		// X Position
		float width = m_Text.TotalScreenWidth * m_Text.gameObject.transform.localScale.x;
		// Treats the text as centred on its position, half its width on each side.
		float leftBorder = refPos.x - (width / 2f);
		float rightBorder = refPos.x + (width / 2f);
		float newX = refPos.x;
		if( leftBorder < border )
		{
			// Example: width 200 at x 60 gives a left edge of -40, so newX = 60 - (-40 - 10) =
			// 110, which puts the left edge at 10 pixels.
			newX = refPos.x - (leftBorder - border);
		}
		else if( rightBorder > Screen.width - border )
		{
			newX = refPos.x - (rightBorder - Screen.width + border);
		}
		
		// Y Position
		float height = ((float)m_Text.GetDisplayLineCount() * m_Text.LineSpan * m_Text.gameObject.transform.localScale.y);
		float topBorder = refPos.y + (height / 2f);
		float bottomBorder = refPos.y - (height / 2f);
		float newY = refPos.y;
		// A bottom overflow is checked first, so text taller than the screen is only corrected at
		// the bottom.
		if( bottomBorder < border )
		{
			newY = refPos.y - (bottomBorder - border);
		}
		else if( topBorder > Screen.height - border )
		{
			newY = refPos.y - (topBorder - Screen.height + border);
		}
		
		// Apply changes
		refPos = new Vector3(newX, newY, refPos.z);
		
		// Keeping the screen z keeps the text at the same depth when converted back.
		m_Text.transform.position = mainCam.ScreenToWorldPoint(refPos);
	}
	
	public int GetCurrentLineIndex()
	{
		return m_CurrentLineIndex;
	}
	
	public bool IsPlaying()
	{
		// Paused also counts as playing.
		return (m_DialogueState != eDialogueState.Stopped) ? true : false;
	}
	
	public float GetTotalTime()
	{
		float totalTime = 0f;
		if( m_AudioPlayer != null )
		{
			// With audio the total is the whole clip length, whatever the line times are.
			totalTime = m_AudioPlayer.m_AudioClip.length;
		}
		else
		{
			totalTime = m_DefaultShowTime * m_DialogueLinesList.Length;
		}
		return totalTime;
	}
	
	public void StartAutoDialogue(float atTime)
	{
		m_DialogueState = eDialogueState.Playing;
		PlayAudio(atTime);
		m_PlayTime = atTime;
		
		m_CurrentLineIndex = m_DialogueLinesList.Length - 1; // the last line, unless a later one is still to come
		for( int i = 0; i < m_DialogueLinesList.Length; i++ )
		{
			if( m_DialogueLinesList[i].startShowTime > m_PlayTime )
			{
				m_CurrentLineIndex = i-1;
				break;
			}
		}
		
		if( m_CurrentLineIndex >= 0 )
		{
			ShowDialogueLine(m_CurrentLineIndex);
		}
	}
	
	private void PlayAudio(float atTime = 0f)
	{
		if( m_AudioPlayer != null )
		{
			m_AudioPlayer.GetAudioSource().Play();
			// The offset is set after Play so playback starts from atTime.
			m_AudioPlayer.GetAudioSource().time = atTime;
		}
	}
	
	public void Pause()
	{
		m_DialogueState = eDialogueState.Paused;
		m_Text.gameObject.SetActive(false);
		if( m_AudioPlayer != null )
		{
			// Stopping resets the clip; Continue restarts it from the line's start time.
			m_AudioPlayer.GetAudioSource().Stop();
			StopPhonemes();
		}
	}
	
	public void Continue()
	{
		m_DialogueState = eDialogueState.Playing;
		// After a non-NPC line, or none, Continue moves on to the next line; an NPC line is
		// replayed from its start.
		if( m_CurrentLineIndex < 0 || m_DialogueLinesList[m_CurrentLineIndex].speaker != eTextSpeaker.ThisNPC )
		{
			m_CurrentLineIndex++;
		}
		ShowDialogueLine(m_CurrentLineIndex);
		if( m_CurrentLineIndex < m_DialogueLinesList.Length ) // past the last line, the dialogue ends on its next update
		{
			// Restarts the audio and the play time together at the line's start so text and sound
			// stay aligned.
			PlayAudio(m_DialogueLinesList[m_CurrentLineIndex].startShowTime);
			m_PlayTime = m_DialogueLinesList[m_CurrentLineIndex].startShowTime;
		}
	}
	
	public void PlayPhonemes()
	{
		if( m_SpeakerObject != null )
		{
			if( Time.timeScale != 0f )
			{
				m_SpeakerObject.PlayPhonemes();
			}
		}
	}
	
	public void StopPhonemes()
	{
		if( m_SpeakerObject != null )
		{
			m_SpeakerObject.StopPhonemes();
			// Adds the points on every call from an object whose name contains Singer; this method
			// runs on pause, on non-NPC lines and when audio ends.
			if (gameObject.name.Contains("Singer"))
			{
				InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Listen_to_the_Singer_in_the_Cabaret, 200);
			}
		}
	}
}
