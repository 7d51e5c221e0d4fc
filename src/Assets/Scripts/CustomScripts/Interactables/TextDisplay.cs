/*
 * Single dialogue box that shows localized text for a speaker, plays a matching voice clip from
 * Resources, and drives lip-sync phonemes on a speaker object or on Larry's animations.
 * ShowSpeakerText dismisses any current line, activates the object, and starts phonemes and voice.
 * It then colours and places the text according to the speaker. Update keeps phonemes in step with
 * the clip, fades the voice during scene transition-out, and auto-dismisses in voice-driven modes.
 * DismissText deactivates the object, and AdvanceOff then hides the advance pointer and brings
 * back the verb menu.
 */
using UnityEngine;

public class TextDisplay : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake. Any later instance destroys its own GameObject.
	/// </summary>
	private static TextDisplay m_Instance = null;
	public SimpleSprite m_Background;
	/// <summary>
	/// Text y is m_BottomY plus line count times LineSpan times the local y scale. For example, 2
	/// lines with LineSpan 3 and scale 1 give -10.5 + 6 = -4.5.
	/// </summary>
	private const float m_BottomY = -10.5f;
	private const float m_MaxWidth = 60.0f;
	
	private AudioSource m_VoiceOver;
	private SpeakerObject m_SpeakerObject;
	private eTextSpeaker m_Speaker;
	private bool m_PreventAutoDismiss = false;
	/// <summary>
	/// When this is set and there is no clip, the line auto-dismisses on the next Update in the
	/// auto-advance modes.
	/// </summary>
	private bool m_PlayingConcurrently = false;
	/// <summary>
	/// Seconds counted during TransitionOut. Volume drops from 1 to 0 over 0.5 s, so at 0.25 s it
	/// is 0.5.
	/// </summary>
	private float m_VOFadeTimer = 0.0f;
	public SpriteText m_Text;

	void Awake()
	{
		if( m_Instance == null )
		{
			m_Instance = this;
		}
		else
		{
			Destroy( this.gameObject );
			Debug.LogWarning("Tried to create another TextDisplay.");
		}

		FontManager.m_instance.setChildren( gameObject );
	}
	
	public static TextDisplay GetInstance()
	{
		return m_Instance;
	}
	
	// Use this for initialization
	void Start ()
	{
		m_VoiceOver = this.gameObject.AddComponent<AudioSource>();
		m_VoiceOver.playOnAwake = false;
		m_Background.renderer.enabled = false;
		// Starts hidden, so the AdvanceOff call below sees the object inactive and resets the
		// pointer and verb menu.
		this.gameObject.SetActive(false);
		
		this.AdvanceOff();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// With a clip, phonemes run only while it plays. Without one, they keep running for as
		// long as the box is shown.
		if( m_VoiceOver.clip != null )
		{
			if( this.IsVoiceOverPlaying() == false )
			{
				StopPhonemes();
			}
			else
			{			
				if( m_SpeakerObject != null )
				{
					this.PlayPhonemes(m_SpeakerObject.gameObject);
				}
				else
				{
					PlayPhonemes(null);
				}
				
				if( GameManager.GetInstance().GetSceneState() == eSceneState.TransitionOut )
				{
					if( m_VoiceOver.volume > 0.0f )
					{
						float t = m_VOFadeTimer / 0.5f;
						// The clamp makes volume land exactly on 0, and the > 0 check above then
						// stops further changes.
						if( t > 1.0f )
						{
							t = 1.0f;
						}
						m_VoiceOver.volume = Mathf.Lerp( 1.0f, 0.0f, t );							
						
						m_VOFadeTimer += Time.deltaTime;
					}
				}
			}
		}
		else if( m_SpeakerObject != null )
		{
			this.PlayPhonemes(m_SpeakerObject.gameObject);
		}
		else
		{
			PlayPhonemes(null);
		}
		
		if( !m_PreventAutoDismiss )
		{
			// Auto-dismiss applies only in VoiceOnly, or in VoicedSubtitles with auto-advance on,
			// and never while input is blocked.
			if( GameManager.GetInstance().GetDialogueToggle() == eDialogueToggle.VoiceOnly ||
				(GameManager.GetInstance().GetDialogueToggle() == eDialogueToggle.VoicedSubtitles &&
					GameManager.GetInstance().IsDialogueAutoAdvOn() == true ) )
			{
				if( m_VoiceOver.clip != null )
				{
					if( this.IsVoiceOverPlaying() == false &&
						GameManager.GetInstance().IsBlockInputActive() == false )
					{
						this.DismissText();
					}
				}
				else if( m_PlayingConcurrently == true &&
					GameManager.GetInstance().IsBlockInputActive() == false )
				{
					this.DismissText();
				}
			}
		}
	}
	
	public void PreventAutoDismiss( bool prevent )
	{
		m_PreventAutoDismiss = prevent;
	}
	
	public bool IsActive()
	{
		return gameObject.activeSelf;
	}

	// Returns true if a message was dismissed.
	public bool DismissText()
	{
		// Does nothing and returns false when no line is shown, so ShowSpeakerText can call it
		// every time.
		if( gameObject.activeSelf == true )
		{
			gameObject.SetActive( false );
			
			this.StopVoiceOver();
			this.StopPhonemes();
			
			// Can't use coroutinges if the gamemanager pauses
			if( Time.timeScale == 0.0f )
			{
				// Invoke counts scaled time, so a delayed call would never fire at timeScale 0.
				// Otherwise AdvanceOff runs 0.1 s later and acts only if no new line has
				// reactivated the box by then.
				this.AdvanceOff();
			}
			else
			{
				Invoke("AdvanceOff", 0.1f);
			}
			
			return true;
		}
		
		return false;
	}
	
	public void ShowSpeakerText( string text, eTextSpeaker speaker, GameObject speakerObject,
		bool playingConcurrently = false )
	{
		this.DismissText();
		GameManager.GetInstance().ShowAdvancePointer(true);
		
		m_Speaker = speaker;
		m_PlayingConcurrently = playingConcurrently;
		
		string displayText = LocalizationManager.LocalizeString(text);
		// The advance pointer was just shown, but the object is still inactive here, so AdvanceOff
		// hides it again.
		if( displayText == string.Empty )
		{
			Debug.LogWarning("TextDisplay canceled due to empty string = " + text );
			this.AdvanceOff();
			return;
		}
		
		if( VerbMenuToggle.GetInstance() != null )
		{
			VerbMenuToggle.GetInstance().Hide(true);
		}
		
		gameObject.SetActive(true);
		
		// Phonemes start before the voice. With a null speakerObject, only Larry's animations are
		// driven.
		this.PlayPhonemes(speakerObject);
			
		string voName = LocalizationManager.GetAudioFileName( text );
		
		bool isVO = PlayVoiceOver(voName);
		if( m_PreventAutoDismiss == false &&
			GameManager.GetInstance().GetDialogueToggle() == eDialogueToggle.VoiceOnly )
		{
			// The box stays active with empty text so Update can still auto-dismiss it when the
			// clip ends.
			if( isVO == true || voName == "ANIM_SFX" )
			{
				// Hide text since it's not needed and blocks voiceover.
				m_Text.Text = string.Empty;
				m_Background.renderer.enabled = false;
				return;
			}
		}
		
		switch( m_Speaker )
		{
		case eTextSpeaker.Narrator:
			m_Text.Color = Color.white;
			m_Text.maxWidth = m_MaxWidth;
			m_Text.Text = displayText;
			
			float narratorX = 0.0f;
			float narratorHeight = m_Text.GetDisplayLineCount() * m_Text.LineSpan;
			float narratorY = m_BottomY + narratorHeight * m_Text.gameObject.transform.localScale.y;
			m_Text.transform.localPosition = new Vector3( narratorX, narratorY, 0.0f );
			break;
			
		case eTextSpeaker.Larry:
			m_Text.Color = Color.yellow;
			m_Text.maxWidth = m_MaxWidth;
			// Spoken lines get quotes, while narrator text does not.
			m_Text.Text = '\"' + displayText + '\"';
			
			float larryX = 0.0f;
			float larryHeight = m_Text.GetDisplayLineCount() * m_Text.LineSpan;
			float larryY = m_BottomY + larryHeight * m_Text.gameObject.transform.localScale.y;
			m_Text.transform.localPosition = new Vector3( larryX, larryY, 0.0f );
			break;
			
		default:
			m_Text.Color = Color.cyan;
			
			if( speakerObject != null )
			{
				// Text anchored above a speaker uses the narrower width of 30, and the speaker's
				// world position is used as its local position.
				m_Text.maxWidth = 30.0f;
				m_Text.Text = '\"' + displayText + '\"';
				
				float speakerX = speakerObject.transform.position.x;
				float speakerHeight = m_Text.GetDisplayLineCount() * m_Text.LineSpan;
				float speakerY = speakerObject.transform.position.y +
					speakerHeight * m_Text.gameObject.transform.localScale.y;
				m_Text.transform.localPosition = new Vector3( speakerX, speakerY, 0.0f );
				
				this.CheckTextPosition();
			}
			else
			{
				m_Text.maxWidth = m_MaxWidth;
				m_Text.Text = '\"' + displayText + '\"';
				
				float npcX = 0.0f;
				float npcHeight = m_Text.GetDisplayLineCount() * m_Text.LineSpan;
				float npcY = m_BottomY + npcHeight * m_Text.gameObject.transform.localScale.y;
				m_Text.transform.localPosition = new Vector3( npcX, npcY, 0.0f );
				
				this.CheckTextPosition();
			}
			break;
		}
	}
	
	private bool PlayVoiceOver( string voName )
	{
		this.StopVoiceOver();
		
		if( GameManager.GetInstance().GetDialogueToggle() != eDialogueToggle.SubtitlesOnly &&
			voName != string.Empty )
		{
			// voName needs at least five characters. Its first five pick the folder, so
			// "abcd_rest" loads "VO/abcd_/abcd_rest".
			string chapterPath = voName.Substring(0, 5); // includes trailing _
			m_VoiceOver.clip = Resources.Load("VO/" + chapterPath + "/" + voName) as AudioClip;
			
			// Check SFX folder
			if( m_VoiceOver.clip == null )
			{
				// Falls back to the shared SFX folder only for names starting with "SFX_".
				if( voName.StartsWith("SFX_") )
				{
					m_VoiceOver.clip = Resources.Load("VO/SFX/" + voName) as AudioClip;
				}
			}
			
			if( m_VoiceOver.clip != null )
			{
				m_VoiceOver.Play();
				return true;
			}
		}
		
		return false;
	}
	
	public void StopVoiceOver()
	{
		m_VoiceOver.Stop();
		m_VoiceOver.clip = null;
		// Runs after the clip reference is cleared, so the previous clip is no longer held.
		Resources.UnloadUnusedAssets();
	}
	
	public bool IsVoiceOverPlaying()
	{
		if( m_VoiceOver.clip == null )
		{
			return false;
		}
		
		// A stopped source with time above 0 still counts as playing. Only a stopped source at
		// time 0 counts as finished.
		if( m_VoiceOver.isPlaying == false && m_VoiceOver.time == 0.0f )
		{
			return false;
		}
		
		return true;
	}
	
	public void PlayPhonemes( GameObject speakerObject )
	{
		if( speakerObject != null )
		{
			// To allow for more flexibility in local space transform,
			// the phoneme gameObject is instantiated by another prefab
			// Find it and call its playphonemes
			m_SpeakerObject = speakerObject.GetComponent<SpeakerObject>();
			if( m_SpeakerObject != null )
			{
				m_SpeakerObject.PlayPhonemes();
			}
		}
		else
		{
			m_SpeakerObject = null;
			
			if( m_Speaker == eTextSpeaker.Larry && PlayerController.GetInstance().GetLarryBasicAnims() != null )
			{
				PlayerController.GetInstance().GetLarryBasicAnims().PlayPhonemes();
			}
		}
	}
	
	public void StopPhonemes()
	{
		if( m_SpeakerObject != null )
		{
			m_SpeakerObject.StopPhonemes();
			m_SpeakerObject = null;
		}
		else if( m_Speaker == eTextSpeaker.Larry && PlayerController.GetInstance().GetLarryBasicAnims() != null )
		{
			PlayerController.GetInstance().GetLarryBasicAnims().StopPhonemes();
		}
	}
	
	private void CheckTextPosition()
	{
		Camera npcCamera = Camera.main;
		// The local position is passed in as a world point, and the margin is 10 pixels.
		Vector3 screenLocalPos = npcCamera.WorldToScreenPoint(m_Text.transform.localPosition);
		float cameraMargin = 10.0f;
		
		// Fit inside horizontal bounds.
		float width = m_Text.TotalScreenWidth * m_Text.gameObject.transform.localScale.x;
		float localLeft = screenLocalPos.x - width/2.0f;
		float localRight = screenLocalPos.x + width/2.0f;
		
		float screenX = screenLocalPos.x; // Screen Space.
		if( localLeft < cameraMargin )
		{
			// Example: screen x 50 and width 100 give left 0, so screenX = 50 - (0 - 10) = 60,
			// which puts the left edge at 10.
			screenX = screenLocalPos.x - (localLeft - cameraMargin);
		}
		else if( localRight > Screen.width - cameraMargin )
		{
			screenX = screenLocalPos.x - (localRight - Screen.width + cameraMargin);
		}
		
		// Fit inside vertical bounds.
		float height = m_Text.GetDisplayLineCount() * m_Text.LineSpan * m_Text.gameObject.transform.localScale.y;
		float localTop = screenLocalPos.y - height/2.0f;
		float localBottom = screenLocalPos.y + height/2.0f;
		
		float screenY = screenLocalPos.y; // Screen Space.
		if( localTop < cameraMargin )
		{
			screenY = screenLocalPos.y - (localTop - cameraMargin);
		}
		else if( localBottom > Screen.height - cameraMargin )
		{
			screenY = screenLocalPos.y - (localBottom - Screen.height + cameraMargin);
		}
		
		screenLocalPos = new Vector3(screenX, screenY, screenLocalPos.z);
		// Converts back using the original screen z, so depth is unchanged.
		m_Text.transform.localPosition = npcCamera.ScreenToWorldPoint(screenLocalPos);
	}
	
	private void AdvanceOff()
	{
		// Skipped if a new line has reactivated the box since the dismiss.
		if( this.IsActive() == false )
		{
			GameManager.GetInstance().ShowAdvancePointer(false);
			
			if( VerbMenuToggle.GetInstance() != null )
			{
				VerbMenuToggle.GetInstance().Hide(false);
			}
		}
	}
}
