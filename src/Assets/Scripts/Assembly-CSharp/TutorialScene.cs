/*
 * Runs a step-by-step tutorial screen that shows one localized text line at a time, plays a
 * matching voice clip and highlights interface pictures for that step. TutorialNext and
 * TutorialBack move a single step counter through StandardTextArray. Each move calls ShowText,
 * which plays the voice clip and sets the subtitle, and then ShowNextTutorialScene, which switches
 * sprites on and off and re-anchors the pointer arrow. Update starts the first step once the scene
 * state is Normal, advances automatically when a voice clip ends, and animates whatever the
 * current step left active. Pressing past the last step loads the main menu.
 */
using System;
using UnityEngine;

public class TutorialScene : MonoBehaviour
{
	private const int m_MaxTutorialScenes = 49;

	private const float m_BottomY = -10.5f;

	public PackedSprite m_LarryLipO;

	public PackedSprite m_LarryThumbsO;

	public PackedSprite m_AMan;

	public PackedSprite m_AManApple;

	public PackedSprite m_AManAppleO;

	public PackedSprite m_AManO;

	public PackedSprite m_EyeFaded;

	public PackedSprite m_EyeOutline;

	public PackedSprite m_HandFaded;

	public PackedSprite m_HandOutline;

	public PackedSprite m_InventoryFaded;

	public PackedSprite m_InventoryOutline;

	public PackedSprite m_OptionsFaded;

	public PackedSprite m_OptionsOutline;

	public PackedSprite m_RadialFaded;

	public PackedSprite m_RadialOutline;

	public PackedSprite m_TalkFaded;

	public PackedSprite m_TalkOutline;

	public PackedSprite m_TasteFaded;

	public PackedSprite m_TasteOutline;

	public PackedSprite m_UndressFaded;

	public PackedSprite m_UndressOutline;

	public PackedSprite m_UseFaded;

	public PackedSprite m_UseLip;

	public PackedSprite m_UseOutline;

	public PackedSprite m_LipsterineImage;

	public PackedSprite m_WalkFaded;

	public PackedSprite m_WalkOutline;

	public GameObject m_InventoryImage;

	public GameObject m_InvEye;

	public GameObject m_InvHand;

	public GameObject m_InvArrow;

	public SimpleSprite m_BottomRightIcon;

	public Texture2D m_LipsterineBottomRight;

	public Texture2D m_EyeBottomRight;

	public UIButton3D m_BackButton;

	public UIButton3D m_NextButton;

	public PackedSprite m_LarrySadO;

	public PackedSprite m_ArrowV;

	/// <summary>
	/// Anchor points for m_ArrowV, indexed directly by ShowNextTutorialScene; indices up to 14 are
	/// used, so at least 15 entries are needed.
	/// </summary>
	public Transform[] m_TutorialObjPos;

	public GameObject[] m_ObjPositions;

	/// <summary>
	/// Start deactivates indices 0 to 5, so this needs at least six entries; Update animates only
	/// entries 4 and 5.
	/// </summary>
	public PackedSprite[] m_Arrow;

	/// <summary>
	/// Shared clock for all pulse animations, advancing at 0.15 per second; every step resets it to
	/// 0 so each new highlight starts its pulse from base size.
	/// </summary>
	private float m_ScaleTimer;

	/// <summary>
	/// Base scale for m_ArrowV and the bottom-right image; the pulse adds 0 to 0.1 (or 0 to 0.3) on
	/// top of it.
	/// </summary>
	private float m_ScaleOffset = 0.9f;

	public SpriteText m_SpriteText;

	/// <summary>
	/// Index into StandardTextArray of the step on screen; -1 means none yet, so the first
	/// TutorialNext lands on entry 0.
	/// </summary>
	private int m_StringPOSCounter = -1;

	/// <summary>
	/// One entry per step, 30 in total. Each value is both the second argument of the stringid tag
	/// and the case key in ShowNextTutorialScene.
	/// </summary>
	private int[] StandardTextArray = new int[30];

	private int[] MobileTextArray = new int[28];

	/// <summary>
	/// Makes sure Update triggers the opening step only once, and only after the transition into
	/// the scene finishes.
	/// </summary>
	private bool m_ShowFirstLine = true;

	/// <summary>
	/// Created on first use by PlayVoiceOver; a null clip means the current step has no voice,
	/// which ShowText and Update both check.
	/// </summary>
	private AudioSource m_VoiceOver;

	/// <summary>
	/// Stops Exit from requesting the menu scene load more than once.
	/// </summary>
	private bool m_Exiting;

	/// <summary>
	/// Elapsed fade time; it only advances while the scene is transitioning out and the volume is
	/// still above 0.
	/// </summary>
	private float m_VOFadeTimer;

	/// <summary>
	/// Verb or inventory icon pulsed by ScaleImageVerb each frame; null means nothing pulses.
	/// </summary>
	private GameObject m_ScaleImage;

	private GameObject m_BottomRightScaleImage;

	private void Awake()
	{
		FontManager.m_instance.setChildren(base.gameObject);
	}

	private void Start()
	{
		// Marks the scene as transitioning in, so Update holds back the first step until the
		// manager reports Normal.
		GameManager.GetInstance().SetSceneState(eSceneState.TransitionIn);
		GameManager.GetInstance().DisableHighlightTutorial();
		// Cleared so no text shows before the first step is chosen.
		m_SpriteText.Text = string.Empty;
		StandardTextArray[0] = 3;
		StandardTextArray[1] = 4;
		StandardTextArray[2] = 5;
		StandardTextArray[3] = 7;
		StandardTextArray[4] = 9;
		StandardTextArray[5] = 11;
		StandardTextArray[6] = 13;
		StandardTextArray[7] = 15;
		StandardTextArray[8] = 17;
		StandardTextArray[9] = 18;
		StandardTextArray[10] = 19;
		StandardTextArray[11] = 20;
		StandardTextArray[12] = 21;
		StandardTextArray[13] = 22;
		StandardTextArray[14] = 24;
		StandardTextArray[15] = 26;
		StandardTextArray[16] = 27;
		StandardTextArray[17] = 28;
		StandardTextArray[18] = 29;
		StandardTextArray[19] = 31;
		StandardTextArray[20] = 32;
		StandardTextArray[21] = 34;
		StandardTextArray[22] = 35;
		StandardTextArray[23] = 37;
		StandardTextArray[24] = 38;
		StandardTextArray[25] = 39;
		StandardTextArray[26] = 40;
		StandardTextArray[27] = 41;
		StandardTextArray[28] = 42;
		StandardTextArray[29] = 43;
		MobileTextArray[0] = 3;
		MobileTextArray[1] = 4;
		MobileTextArray[2] = 6;
		MobileTextArray[3] = 8;
		MobileTextArray[4] = 10;
		MobileTextArray[5] = 12;
		MobileTextArray[6] = 14;
		MobileTextArray[7] = 16;
		MobileTextArray[8] = 17;
		MobileTextArray[9] = 18;
		MobileTextArray[10] = 19;
		MobileTextArray[11] = 20;
		MobileTextArray[12] = 21;
		MobileTextArray[13] = 23;
		MobileTextArray[14] = 25;
		MobileTextArray[15] = 27;
		MobileTextArray[16] = 28;
		MobileTextArray[17] = 30;
		MobileTextArray[18] = 33;
		MobileTextArray[19] = 34;
		MobileTextArray[20] = 36;
		MobileTextArray[21] = 37;
		MobileTextArray[22] = 38;
		MobileTextArray[23] = 39;
		MobileTextArray[24] = 40;
		MobileTextArray[25] = 41;
		MobileTextArray[26] = 42;
		MobileTextArray[27] = 43;
		// Both moving arrows start hidden; steps that need them turn them on.
		for (int i = 0; i < 6; i++)
		{
			m_Arrow[i].gameObject.SetActive(false);
		}
		m_NextButton.gameObject.SetActive(true);
	}

	private void Update()
	{
		// Fades the voice out over 0.5 seconds as the scene leaves. For example, with the timer at
		// 0.25 the volume is Lerp(1, 0, 0.5) = 0.5. The timer grows after the volume is set, so
		// the first frame stays at full volume.
		if (GameManager.GetInstance().GetSceneState() == eSceneState.TransitionOut && m_VoiceOver != null && m_VoiceOver.volume > 0f)
		{
			float value = m_VOFadeTimer / 0.5f;
			if (value > 1f)
			{
				value = 1f;
			}
			m_VoiceOver.volume = Mathf.Lerp(1f, 0f, value);
			m_VOFadeTimer += Time.deltaTime;
		}
		if (m_ShowFirstLine && GameManager.GetInstance().GetSceneState() == eSceneState.Normal)
		{
			m_ShowFirstLine = false;
			TutorialNext();
		}
		// Auto-advance happens only in voice-only mode, or with voiced subtitles and auto-advance
		// on. A loaded clip that has stopped, with its playback time back at 0, counts as
		// finished. Steps without a clip instead rely on the 4-second Invoke set in ShowText.
		if (GameManager.GetInstance().GetDialogueToggle() == eDialogueToggle.VoiceOnly || (GameManager.GetInstance().GetDialogueToggle() == eDialogueToggle.VoicedSubtitles && GameManager.GetInstance().IsDialogueAutoAdvOn()))
		{
			if (m_VoiceOver != null && m_VoiceOver.clip != null && !m_VoiceOver.isPlaying && m_VoiceOver.time == 0f)
			{
				TutorialNext();
			}
		}
		if (m_Arrow[4].gameObject.activeSelf)
		{
			MoveImage(m_Arrow[4].gameObject, 0f);
		}
		if (m_Arrow[5].gameObject.activeSelf)
		{
			MoveImage(m_Arrow[5].gameObject, 0f);
		}
		if (m_ArrowV.gameObject.activeSelf)
		{
			ScaleImage(m_ArrowV.gameObject, 0f);
		}
		if (m_ScaleImage != null)
		{
			ScaleImageVerb(m_ScaleImage, 0f);
		}
		if (m_BottomRightScaleImage != null)
		{
			ScaleImageBottomRight(m_BottomRightScaleImage, 0f);
		}
		// Shared by all three scale methods, so every pulsing image runs in phase.
		m_ScaleTimer += Time.deltaTime * 0.15f;
	}

	/// <summary>
	/// Advances one step while the counter is below 29, the last index. Pressing Next on step 29
	/// exits instead of wrapping around.
	/// </summary>
	private void TutorialNext()
	{
		if (m_StringPOSCounter < StandardTextArray.Length - 1)
		{
			m_StringPOSCounter++;
			ShowText("<stringid:47," + StandardTextArray[m_StringPOSCounter] + ">");
			// The back button's visual child and collider appear only once an earlier step exists
			// to return to.
			if (m_StringPOSCounter > 0)
			{
				m_BackButton.transform.GetChild(0).gameObject.SetActive(true);
				m_BackButton.collider.gameObject.SetActive(true);
			}
			// Must run after the counter changes, because the scene setup reads the new entry.
			ShowNextTutorialScene();
		}
		else
		{
			Exit();
		}
	}

	/// <summary>
	/// Moves back one step, never below 0. The same scene-setup switch runs as for forward moves,
	/// so each case has to produce its layout whether it is entered from the step before or the
	/// step after.
	/// </summary>
	private void TutorialBack()
	{
		if (m_StringPOSCounter - 1 >= 0)
		{
			m_StringPOSCounter--;
			ShowText("<stringid:47," + StandardTextArray[m_StringPOSCounter] + ">");
			// On the first step the back button's visual and its collider are hidden, so it cannot
			// be pressed.
			if (m_StringPOSCounter == 0)
			{
				m_BackButton.transform.GetChild(0).gameObject.SetActive(false);
				m_BackButton.collider.gameObject.SetActive(false);
			}
			ShowNextTutorialScene();
		}
	}

	private void Exit()
	{
		if (!m_Exiting)
		{
			m_Exiting = true;
			m_SpriteText.Text = string.Empty;
			GameManager.GetInstance().LoadScene("MainMenu");
		}
	}

	/// <summary>
	/// Bobs the object along local Y between 0 and 1 using global time, with a period of 2 seconds.
	/// It overwrites X and Z with 0 each frame, so any offset set elsewhere is lost.
	/// </summary>
	private void MoveImage(GameObject go, float speed)
	{
		go.transform.localPosition = new Vector3(0f, Mathf.PingPong(Time.time, 1f), 0f);
	}

	/// <summary>
	/// Pulses the scale between m_ScaleOffset and m_ScaleOffset + 0.1, that is 0.9 to 1.0. At 0.15
	/// per second the timer takes about 0.67 s to reach the 0.1 peak, about 1.33 s per full cycle.
	/// Z scale is forced to 0.
	/// </summary>
	private void ScaleImage(GameObject go, float speed)
	{
		float pulse = Mathf.PingPong(m_ScaleTimer, 0.1f);
		go.transform.localScale = new Vector3(pulse + m_ScaleOffset, pulse + m_ScaleOffset, 0f);
	}

	/// <summary>
	/// Same pulse as ScaleImage but around a fixed base of 0.7, so the scale ranges from 0.7 to
	/// 0.8.
	/// </summary>
	private void ScaleImageVerb(GameObject go, float speed)
	{
		float pulse = Mathf.PingPong(m_ScaleTimer, 0.1f);
		go.transform.localScale = new Vector3(pulse + 0.7f, pulse + 0.7f, 0f);
	}

	/// <summary>
	/// Runs the clock 1.8 times faster and with a 0.3 range, so the scale goes from 0.9 to 1.2. The
	/// peak comes when the timer reaches about 0.167, about 1.1 s after a reset.
	/// </summary>
	private void ScaleImageBottomRight(GameObject go, float speed)
	{
		float pulse = Mathf.PingPong(m_ScaleTimer * 1.8f, 0.3f);
		go.transform.localScale = new Vector3(pulse + m_ScaleOffset, pulse + m_ScaleOffset, 0f);
	}

	/// <summary>
	/// The four helpers below switch the whole set of nine top-bar icons together; the steps
	/// combine them and then toggle single icons afterwards.
	/// </summary>
	private void TurnOffTopBarOutline()
	{
		m_HandOutline.gameObject.SetActive(false);
		m_WalkOutline.gameObject.SetActive(false);
		m_UseOutline.gameObject.SetActive(false);
		m_EyeOutline.gameObject.SetActive(false);
		m_OptionsOutline.gameObject.SetActive(false);
		m_TasteOutline.gameObject.SetActive(false);
		m_InventoryOutline.gameObject.SetActive(false);
		m_UndressOutline.gameObject.SetActive(false);
		m_TalkOutline.gameObject.SetActive(false);
	}

	private void TurnOnTopBarOutline()
	{
		m_HandOutline.gameObject.SetActive(true);
		m_WalkOutline.gameObject.SetActive(true);
		m_UseOutline.gameObject.SetActive(true);
		m_EyeOutline.gameObject.SetActive(true);
		m_OptionsOutline.gameObject.SetActive(true);
		m_TasteOutline.gameObject.SetActive(true);
		m_InventoryOutline.gameObject.SetActive(true);
		m_UndressOutline.gameObject.SetActive(true);
		m_TalkOutline.gameObject.SetActive(true);
	}

	private void TurnOffTopBarFaded()
	{
		m_HandFaded.gameObject.SetActive(false);
		m_WalkFaded.gameObject.SetActive(false);
		m_UseFaded.gameObject.SetActive(false);
		m_EyeFaded.gameObject.SetActive(false);
		m_OptionsFaded.gameObject.SetActive(false);
		m_TasteFaded.gameObject.SetActive(false);
		m_InventoryFaded.gameObject.SetActive(false);
		m_UndressFaded.gameObject.SetActive(false);
		m_TalkFaded.gameObject.SetActive(false);
	}

	private void TurnOnTopBarFaded()
	{
		m_HandFaded.gameObject.SetActive(true);
		m_WalkFaded.gameObject.SetActive(true);
		m_UseFaded.gameObject.SetActive(true);
		m_EyeFaded.gameObject.SetActive(true);
		m_OptionsFaded.gameObject.SetActive(true);
		m_TasteFaded.gameObject.SetActive(true);
		m_InventoryFaded.gameObject.SetActive(true);
		m_UndressFaded.gameObject.SetActive(true);
		m_TalkFaded.gameObject.SetActive(true);
	}

	private void ShowNextTutorialScene()
	{
		// Switches on the step's value, not its index. Every value in StandardTextArray has a case
		// here, and each case resets m_ScaleTimer.
		switch (StandardTextArray[m_StringPOSCounter])
		{
		case 3:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			TurnOffTopBarFaded();
			m_Arrow[5].gameObject.SetActive(false);
			m_Arrow[4].gameObject.SetActive(false);
			break;
		case 4:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			TurnOffTopBarFaded();
			m_Arrow[5].gameObject.SetActive(true);
			m_Arrow[4].gameObject.SetActive(true);
			m_LarrySadO.gameObject.SetActive(false);
			m_ArrowV.gameObject.SetActive(false);
			// Reparenting m_ArrowV and zeroing its local rotation and position puts it exactly on
			// the anchor. The unit scale it gets here is replaced by ScaleImage on the next frame
			// while the arrow is active.
			m_ArrowV.transform.parent = m_TutorialObjPos[9];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			TurnOffTopBarOutline();
			break;
		case 5:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			TurnOffTopBarFaded();
			m_Arrow[5].gameObject.SetActive(false);
			m_Arrow[4].gameObject.SetActive(false);
			m_LarrySadO.gameObject.SetActive(true);
			m_ArrowV.gameObject.SetActive(true);
			m_WalkOutline.gameObject.SetActive(false);
			TurnOnTopBarOutline();
			TurnOffTopBarFaded();
			break;
		case 7:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			TurnOnTopBarFaded();
			m_LarrySadO.gameObject.SetActive(false);
			m_ArrowV.gameObject.SetActive(false);
			m_WalkOutline.gameObject.SetActive(true);
			// From here on, the outline named in m_ScaleImage is what Update pulses. Later steps
			// move it to the next icon.
			m_ScaleImage = m_WalkOutline.gameObject;
			m_ArrowV.gameObject.SetActive(false);
			m_EyeOutline.gameObject.SetActive(false);
			m_ArrowV.transform.parent = m_TutorialObjPos[0];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 9:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_WalkOutline.gameObject.SetActive(false);
			m_EyeOutline.gameObject.SetActive(true);
			m_ScaleImage = m_EyeOutline.gameObject;
			m_HandOutline.gameObject.SetActive(false);
			m_ArrowV.transform.parent = m_TutorialObjPos[1];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 11:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_EyeOutline.gameObject.SetActive(false);
			m_HandOutline.gameObject.SetActive(true);
			m_ScaleImage = m_HandOutline.gameObject;
			m_TalkOutline.gameObject.SetActive(false);
			m_ArrowV.transform.parent = m_TutorialObjPos[2];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 13:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_HandOutline.gameObject.SetActive(false);
			m_TalkOutline.gameObject.SetActive(true);
			m_ScaleImage = m_TalkOutline.gameObject;
			m_TasteOutline.gameObject.SetActive(false);
			m_ArrowV.transform.parent = m_TutorialObjPos[3];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 15:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_TalkOutline.gameObject.SetActive(false);
			m_TasteOutline.gameObject.SetActive(true);
			m_ScaleImage = m_TasteOutline.gameObject;
			m_UndressOutline.gameObject.SetActive(false);
			m_ArrowV.transform.parent = m_TutorialObjPos[4];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 17:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_TasteOutline.gameObject.SetActive(false);
			m_UndressOutline.gameObject.SetActive(true);
			m_ScaleImage = m_UndressOutline.gameObject;
			m_UseOutline.gameObject.SetActive(false);
			m_ArrowV.transform.parent = m_TutorialObjPos[5];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 18:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_UndressOutline.gameObject.SetActive(false);
			// Before the next icon is highlighted, the one for this step's neighbour is switched
			// off, since either neighbour may be the step the user came from.
			m_UseLip.gameObject.SetActive(false);
			m_UseOutline.gameObject.SetActive(true);
			m_ScaleImage = m_UseOutline.gameObject;
			m_ArrowV.transform.parent = m_TutorialObjPos[6];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 19:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_UseOutline.gameObject.SetActive(false);
			m_UseLip.gameObject.SetActive(true);
			m_ScaleImage = m_UseLip.gameObject;
			m_InventoryOutline.gameObject.SetActive(false);
			m_ArrowV.transform.parent = m_TutorialObjPos[6];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 20:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_UseLip.gameObject.SetActive(false);
			m_InventoryOutline.gameObject.SetActive(true);
			m_ScaleImage = m_InventoryOutline.gameObject;
			m_OptionsOutline.gameObject.SetActive(false);
			m_ArrowV.transform.parent = m_TutorialObjPos[7];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 21:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_ArrowV.gameObject.SetActive(false);
			m_OptionsOutline.gameObject.SetActive(true);
			m_ScaleImage = m_OptionsOutline.gameObject;
			m_RadialOutline.gameObject.SetActive(false);
			m_ArrowV.transform.parent = m_TutorialObjPos[8];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 22:
			m_ScaleTimer = 0f;
			TurnOnTopBarOutline();
			// Clearing m_ScaleImage stops the verb pulse; later steps that do not set it leave
			// whatever object it last held.
			m_ScaleImage = null;
			m_ArrowV.gameObject.SetActive(false);
			m_RadialOutline.gameObject.SetActive(false);
			break;
		case 24:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_ArrowV.gameObject.SetActive(true);
			m_RadialOutline.gameObject.SetActive(true);
			m_ArrowV.transform.parent = m_TutorialObjPos[10];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 26:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			TurnOnTopBarFaded();
			m_ArrowV.gameObject.SetActive(false);
			m_RadialOutline.gameObject.SetActive(false);
			m_InventoryImage.SetActive(false);
			break;
		case 27:
			m_ScaleTimer = 0f;
			TurnOffTopBarFaded();
			// Steps 27 to 29 point the arrow and the pulse at icons inside the inventory picture,
			// anchored at indices 12 to 14.
			m_ScaleImage = m_InvEye;
			m_InventoryImage.SetActive(true);
			m_ArrowV.gameObject.SetActive(true);
			m_ArrowV.transform.parent = m_TutorialObjPos[12];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 28:
			m_ScaleTimer = 0f;
			m_ScaleImage = m_InvHand;
			m_ArrowV.transform.parent = m_TutorialObjPos[13];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 29:
			m_ScaleTimer = 0f;
			m_ArrowV.gameObject.SetActive(true);
			m_ScaleImage = m_InvArrow;
			m_ArrowV.transform.parent = m_TutorialObjPos[14];
			m_ArrowV.transform.localRotation = Quaternion.identity;
			m_ArrowV.transform.localPosition = Vector3.zero;
			m_ArrowV.transform.localScale = Vector3.one;
			break;
		case 31:
			m_ScaleTimer = 0f;
			m_ArrowV.gameObject.SetActive(false);
			break;
		case 32:
			m_ScaleTimer = 0f;
			m_LarrySadO.gameObject.SetActive(false);
			break;
		case 34:
			m_ScaleTimer = 0f;
			m_InventoryImage.SetActive(true);
			m_LarrySadO.gameObject.SetActive(false);
			break;
		case 35:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			TurnOffTopBarFaded();
			m_InventoryImage.SetActive(false);
			m_LarrySadO.gameObject.SetActive(true);
			m_LarryLipO.gameObject.SetActive(false);
			break;
		case 37:
			m_ScaleTimer = 0f;
			m_LarryLipO.gameObject.SetActive(true);
			m_AManO.gameObject.SetActive(false);
			m_LarrySadO.gameObject.SetActive(false);
			break;
		case 38:
			m_ScaleTimer = 0f;
			m_LarryLipO.gameObject.SetActive(false);
			m_LarrySadO.gameObject.SetActive(true);
			m_AManO.gameObject.SetActive(true);
			break;
		case 39:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			m_LarryLipO.gameObject.SetActive(false);
			m_LipsterineImage.gameObject.SetActive(false);
			m_LarrySadO.gameObject.SetActive(true);
			m_AManO.gameObject.SetActive(true);
			break;
		case 40:
			m_ScaleTimer = 0f;
			TurnOffTopBarOutline();
			TurnOffTopBarFaded();
			m_ArrowV.gameObject.SetActive(false);
			m_LarrySadO.gameObject.SetActive(true);
			m_AManO.gameObject.SetActive(false);
			break;
		// These last steps keep whatever layout step 40 left and only restart the pulse clock.
		case 41:
			m_ScaleTimer = 0f;
			break;
		case 42:
			m_ScaleTimer = 0f;
			break;
		case 43:
			m_ScaleTimer = 0f;
			break;
		}
	}

	private void ShowText(string stringID)
	{
		// The voice is loaded first because the subtitle choice below depends on whether a clip
		// was found.
		PlayVoiceOver(stringID);
		// Cancels a 4-second auto-advance left over from the previous step, so a quick Next or
		// Back does not also skip the step just shown.
		CancelInvoke("TutorialNext");
		// Text shows unless the mode is voice-only and a clip exists. In voice-only mode with no
		// clip, the text is shown so the step is not silent and blank.
		if (GameManager.GetInstance().GetDialogueToggle() != eDialogueToggle.VoiceOnly || (m_VoiceOver != null && m_VoiceOver.clip == null))
		{
			m_SpriteText.Text = stringID;
			// Moves the text up as it gains lines so it grows upward from -1. For example, 3
			// lines, a LineSpan of 0.5 and Y scale 1 give y = -1 + 1.5 = 0.5.
			float y = -1f + (float)m_SpriteText.GetDisplayLineCount() * m_SpriteText.LineSpan * m_SpriteText.gameObject.transform.localScale.y;
			m_SpriteText.transform.localPosition = new Vector3(0f, y, 0f);
			if (GameManager.GetInstance().GetDialogueToggle() == eDialogueToggle.VoiceOnly || (GameManager.GetInstance().GetDialogueToggle() == eDialogueToggle.VoicedSubtitles && GameManager.GetInstance().IsDialogueAutoAdvOn()))
			{
				// Steps with no clip never meet Update's finished-clip test, so a fixed 4-second
				// timer advances them in auto modes.
				if (m_VoiceOver != null && m_VoiceOver.clip == null)
				{
					Invoke("TutorialNext", 4f);
				}
			}
		}
		else
		{
			m_SpriteText.Text = string.Empty;
		}
	}

	private void PlayVoiceOver(string stringID)
	{
		// Subtitles-only skips all audio work, so no AudioSource is created in that mode.
		if (GameManager.GetInstance().GetDialogueToggle() == eDialogueToggle.SubtitlesOnly)
		{
			return;
		}
		if (m_VoiceOver == null)
		{
			m_VoiceOver = base.gameObject.AddComponent<AudioSource>();
			m_VoiceOver.playOnAwake = false;
		}
		else
		{
			// Stopping and clearing here means a lookup miss below leaves clip null rather than
			// replaying the previous step's voice.
			m_VoiceOver.Stop();
			m_VoiceOver.clip = null;
		}
		string audioFileName = LocalizationManager.GetAudioFileName(stringID);
		// A step with no audio name returns with clip null, which ShowText treats as a step
		// without voice.
		if (audioFileName == string.Empty)
		{
			return;
		}
		// Tries the tutorial folder first. It then tries a folder named by the first five
		// characters of the file name, which needs a name of at least five characters or Substring
		// throws. Names starting with SFX_ get one last try in the SFX folder.
		m_VoiceOver.clip = Resources.Load("VO/VO_Tut/" + audioFileName) as AudioClip;
		if (m_VoiceOver.clip == null)
		{
			string path = audioFileName.Substring(0, 5);
			m_VoiceOver.clip = Resources.Load("VO/" + path + "/" + audioFileName) as AudioClip;
			if (m_VoiceOver.clip == null && audioFileName.StartsWith("SFX_"))
			{
				m_VoiceOver.clip = Resources.Load("VO/SFX/" + audioFileName) as AudioClip;
			}
		}
		// Plays only when a clip was found; otherwise the source stays silent with a null clip.
		if (m_VoiceOver.clip != null)
		{
			m_VoiceOver.Play();
		}
	}
}
