/*
 * Runs the upstairs dressing and sex scene. On the first frame the player exists, it places Larry
 * at the dressing spot with a naked or half-naked animation, based on game variables. It keeps his
 * naked and clothes collision objects active while either flag is set. StartTimer and Censored
 * start two countdowns that run at once: the shorter one shows the censor box and particles, and
 * the longer one hides them and ends the sequence. NakedBlockInput is public, so outside code can
 * ask it to refuse actions.
 */
using UnityEngine;

public class BarUpstairsRoomDress : MonoBehaviour
{
	// Singleton
	private static BarUpstairsRoomDress m_Instance;

	// Inspector Assigned
	public GameObject m_LarryNakedCollision = null;
	public GameObject m_LarryClothesCollision = null;
	public GameObject m_NakedBlockDialogue = null;
	public GameObject m_SexSequenceStart = null;
	public GameObject m_SexSequenceEnd = null;
	public GameObject m_DressDestinationObject = null;
	public NPCAnimation m_LarryDressAnimations = null;
	public NPCHooker m_NPCHooker = null;
	public GameObject m_CensoredBox = null;
	public GameObject m_SexParticles = null;
	public AudioPlayer m_SexMusic = null;
	private bool m_HavingSex = false;
	private float m_SexCountdown = 0.0f;
	private const float m_SexTime = 5.0f;
	/// <summary>
	/// If StartTimer and Censored are called together, the box appears after about 1.08 s and stays
	/// until the 5 s timer ends it.
	/// </summary>
	private const float m_CensorTime = 1.0833334f;
	private bool m_TriggerCensor = false;
	private float m_CensorCountdown = 0.0f;

	// Private
	private bool m_SetLarry = true;

	private void Awake()
	{
		if (m_Instance == null) {
			m_Instance = this;
		} else {
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another BarUpstairsRoomDress.");
		}
	}

	public static BarUpstairsRoomDress GetInstance()
	{
		return m_Instance;
	}

	private void Start()
	{
		m_CensoredBox.SetActive(false);
		m_SexParticles.SetActive(false);
	}

	private void Update()
	{
		if (GameVariables.GetInstance() == null) {
			return;
		}

		if (m_SetLarry && PlayerController.GetInstance() != null && PlayerController.GetInstance().GetLarryObject() != null) {
			m_SetLarry = false;
			// After the cop, the naked and had-sex flags are forced on and the reset flag is
			// cleared, so this branch runs once.
			if (GameVariables.GetInstance().GetBool(eGameVariable.ResetUpstairsAfterCop)) {
				GameVariables.GetInstance().UpdateBool(eGameVariable.ResetUpstairsAfterCop,false);
				GameVariables.GetInstance().UpdateBool(eGameVariable.LarryNaked, true);
				GameVariables.GetInstance().UpdateBool(eGameVariable.HadSexWithHooker,true);
				PlayerController.GetInstance().SetLarryObjectPosition(m_DressDestinationObject.transform.position);
				PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
				// Animation index 1 is used for the naked states and index 0 for half-naked.
				m_LarryDressAnimations.PlayAnimationAtIndex(1, true);
			} else if (GameVariables.GetInstance().GetBool(eGameVariable.LarryNaked)) {
				PlayerController.GetInstance().SetLarryObjectPosition(m_DressDestinationObject.transform.position);
				PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
				m_LarryDressAnimations.PlayAnimationAtIndex(1, true);
			} else if (GameVariables.GetInstance().GetBool(eGameVariable.LarryHalfNaked)) {
				PlayerController.GetInstance().SetLarryObjectPosition(m_DressDestinationObject.transform.position);
				PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
				m_LarryDressAnimations.PlayAnimationAtIndex(0, true);
			}
		}

		if (GameVariables.GetInstance().GetBool(eGameVariable.LarryNaked) || GameVariables.GetInstance().GetBool(eGameVariable.LarryHalfNaked)) {
			m_LarryNakedCollision.SetActive(true);
			m_LarryClothesCollision.SetActive(true);
		} else {
			m_LarryNakedCollision.SetActive(false);
			m_LarryClothesCollision.SetActive(false);
		}

		//purposefully overlapping these two timers 
		if (m_HavingSex) {
			// Re-applied every frame while the timer runs.
			GameManager.GetInstance().BlockInput(true);	// have to block hooker 2D button press during sex
			if (m_SexCountdown > 0.0f) {
				m_SexCountdown -= Time.deltaTime;
			} else {
				m_HavingSex = false;
				EndSexSequence();
				// dont block input because the hookers trigger the eMapExit_BarUpstairsRoom code
			}
		}

		if (m_TriggerCensor) {
			if (m_CensorCountdown > 0.0f) {
				m_CensorCountdown -= Time.deltaTime;
			} else {
				m_TriggerCensor = false;
				m_CensoredBox.SetActive(true);
				m_SexParticles.SetActive(true);
				GameManager.GetInstance().BlockInput(true);
			}
		}
	}

	public bool NakedBlockInput(GameObject hitObject, eVerbState verbState)
	{
		// Clicks on Larry or on objects tagged ForLarryDress pass through. Anything else, except a
		// Look verb, is refused only if the naked-block dialogue actually started (the call
		// returns non-null).
		if (hitObject != null && hitObject.tag != "ForLarryDress" && hitObject.tag != "Larry") {
			if (verbState != eVerbState.Look && GameManager.GetInstance().DoVerbOverrideBase(m_NakedBlockDialogue) != null) {
				// skip if looking, still dialogue if doing something else
				return true;	// block input
			}
			return false;
		}
		return false;
	}

	private void TriggerSexSequence()
	{
		GameManager.GetInstance().DoVerbOverrideBase(m_SexSequenceStart);
	}

	private void EndSexSequence()
	{
		// Slot 4 holds the clothes-only sprite started by ShowClothesOnly; it is stopped and
		// hidden before the current animation is shown again.
		m_LarryDressAnimations.m_AnimationList[4].m_SuperSprite.StopAnim();
		m_LarryDressAnimations.m_AnimationList[4].m_SuperSprite.Hide(true);
		m_LarryDressAnimations.UnhideCurrentAnimation();
		m_CensoredBox.SetActive(false);
		m_SexParticles.SetActive(false);
		m_NPCHooker.SetAfterSexIdleAnimation();
		GameManager.GetInstance().DoVerbOverrideBase(m_SexSequenceEnd);
		// Input is released here, which also lifts the block set when the censor box appeared.
		GameManager.GetInstance().BlockInput(false);
	}

	private void StartTimer()
	{
		// actual time hooker walks offscreen and Larry covers up
		m_HavingSex = true;
		m_SexCountdown = m_SexTime;
	}

	private void ShowClothesOnly()
	{
		m_LarryDressAnimations.m_AnimationList[4].m_SuperSprite.PlayAnim(0);
		m_SexMusic.PlayOnDemand(0.5f);
	}

	private void Censored()
	{
		// start a timer so we can get the right seam to trigger on
		m_TriggerCensor = true;
		m_CensorCountdown = m_CensorTime;
	}
}
