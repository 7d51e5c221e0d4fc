/*
 * Runs a rooftop sequence of sprite animations and timed moves: an inflate stage, floating one
 * object toward an up, land or death target, a touchdown and release, and a fall with two closing
 * moves. Each private stage method sets m_OlgaState and records start and end values, and Update
 * advances that state every frame until it returns to None, usually unblocking input as it does.
 * The Larry and Olga move fields are shared by several stages, so starting a stage overwrites the
 * path of the one before. A separate walk state walks Larry to a dialogue spot and starts the land
 * or death dialogue once he is idle.
 */
using System;
using UnityEngine;

public class RooftopOlga : MonoBehaviour
{
	/// <summary>
	/// Stage that Update is advancing. Each value except None is set by the private method of the
	/// same name, and None means Update does no stage work.
	/// </summary>
	private enum eOlgaState
	{
		None,
		Inflate,
		FloatUp,
		FloatToLand,
		Touchdown,
		LetGo,
		FloatToDeath,
		Fall
	}

	/// <summary>
	/// Tracks which dialogue to start once Larry stops walking; None means no walk is pending.
	/// </summary>
	private enum eWalkState
	{
		None,
		WalkingToDeath,
		WalkingToLand
	}

	/// <summary>
	/// Single live instance; Awake keeps the first one and destroys any later object.
	/// </summary>
	private static RooftopOlga m_Instance;

	public Transform m_FloatUpTarget;

	public Transform m_LandTarget;

	public Transform m_OlgaFloatAwayTarget;

	public Transform m_DeathTarget;

	public Transform m_LarryDeathEndTarget;

	public Transform m_OlgaDeathEndTarget;

	public GameObject m_DialogueDestinationObject;

	public GameObject m_DeathDialogue;

	public GameObject m_LandDialogue;

	public GameObject m_LandSpawn;

	public AudioPlayer m_FlyingMusic;

	public AudioPlayer m_DeathMusic;

	public AudioPlayer m_SFXInflate;

	public AudioPlayer m_SFXLand;

	public AudioPlayer m_SFXRelease;

	public AudioPlayer m_SFXDeath;

	/// <summary>
	/// Index roles as used below: inflate 0 to 3 play in turn, and 3 is the held pose that the
	/// float stages move.
	/// </summary>
	public SuperSprite[] m_InflateAnimations;

	/// <summary>
	/// Index 0 is the touchdown, 1 is the release, and 2 is the object that moves to
	/// m_OlgaFloatAwayTarget.
	/// </summary>
	public SuperSprite[] m_LandAnimations;

	/// <summary>
	/// Indices 0 to 2 play in turn during Fall; 3 and 4 are the objects moved by DeathEndLarry and
	/// DeathEndOlga.
	/// </summary>
	public SuperSprite[] m_DeathAnimations;

	private RooftopOlga.eWalkState m_WalkState;

	private RooftopOlga.eOlgaState m_OlgaState;

	/// <summary>
	/// Step counter for Inflate and Fall, and -1 until a stage or the scene restore sets it.
	/// </summary>
	private int m_CurrentIndex = -1;

	/// <summary>
	/// Shared by FloatUp, FloatToLand, FloatToDeath and DeathEndLarry; each resets the counter to 0
	/// and sets a new time and end points.
	/// </summary>
	private GameObject m_LarryMovingObject;

	private Vector3 m_LarryStartPos;

	private Vector3 m_LarryEndPos;

	private Vector3 m_LarryStartScale;

	private Vector3 m_LarryEndScale;

	private float m_LarryMoveTime;

	private float m_LarryMoveCounter;

	private GameObject m_OlgaMovingObject;

	private Vector3 m_OlgaStartPos;

	private Vector3 m_OlgaEndPos;

	private Vector3 m_OlgaStartScale;

	private Vector3 m_OlgaEndScale;

	private float m_OlgaMoveTime;

	private float m_OlgaMoveCounter;

	private float m_DeathFrameCounter;

	/// <summary>
	/// About 0.21 seconds of pause on death animation 2 before Larry's end move starts.
	/// </summary>
	private float m_DeathFrameTime = 5f / 24f;

	/// <summary>
	/// Once set, these flags are never cleared, so the end moves keep being checked every frame for
	/// the rest of the scene.
	/// </summary>
	private bool m_DeathEndLarry;

	private bool m_DeathEndOlga;

	/// <summary>
	/// Cleared after the first frame in which every needed singleton exists, so the restore below
	/// runs at most once.
	/// </summary>
	private bool m_CheckLastScene = true;

	private void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
			Debug.LogWarning("Tried to create another RooftopOlga.");
		}
	}

	public static RooftopOlga GetInstance()
	{
		return m_Instance;
	}

	private void Update()
	{
		// Waits until GameVariables, PlayerController and Larry's object all exist, because Update
		// can run before they are ready.
		if (m_CheckLastScene && GameVariables.GetInstance() != null && PlayerController.GetInstance() != null && PlayerController.GetInstance().GetLarryObject() != null)
		{
			m_CheckLastScene = false;
			// Returning from the doll close-up while on the balcony restores the fully inflated
			// pose (index 3) without replaying steps 0 to 2.
			if (GameVariables.GetInstance().GetString(eGameVariable.LastSceneName) == "Room375DollCloseUp" && GameVariables.GetInstance().GetBool(eGameVariable.OnBalcony))
			{
				PlayerController.GetInstance().HideNormalLarry(true);
				m_CurrentIndex = 3;
				m_InflateAnimations[m_CurrentIndex].PlayAnim(0);
			}
		}
		// The dialogue starts only after the walk begun by DoLandDialogue or DoDeathDialogue ends
		// in idle, and the state is cleared first so it fires once.
		if (m_WalkState == RooftopOlga.eWalkState.WalkingToDeath && PlayerController.GetInstance().IsIdling())
		{
			m_WalkState = RooftopOlga.eWalkState.None;
			GameManager.GetInstance().DoVerbOverrideBase(m_DeathDialogue);
		}
		else if (m_WalkState == RooftopOlga.eWalkState.WalkingToLand && PlayerController.GetInstance().IsIdling())
		{
			m_WalkState = RooftopOlga.eWalkState.None;
			GameManager.GetInstance().DoVerbOverrideBase(m_LandDialogue);
		}
		switch (m_OlgaState)
		{
		case RooftopOlga.eOlgaState.Inflate:
			// Each finished step is hidden and the next one played; once index 3 starts, the stage
			// ends and input is unblocked while that pose keeps playing.
			if (m_CurrentIndex < 3 && !m_InflateAnimations[m_CurrentIndex].IsAnimating())
			{
				m_InflateAnimations[m_CurrentIndex].Hide(true);
				m_CurrentIndex++;
				m_InflateAnimations[m_CurrentIndex].PlayAnim(0);
				if (m_CurrentIndex == 3)
				{
					m_OlgaState = RooftopOlga.eOlgaState.None;
					GameManager.GetInstance().BlockInput(false);
				}
			}
			break;
		case RooftopOlga.eOlgaState.FloatUp:
		case RooftopOlga.eOlgaState.FloatToLand:
		case RooftopOlga.eOlgaState.FloatToDeath:
			// The three float stages differ only in their targets and speeds. A zero distance
			// gives a zero move time, so the first frame skips Move and ends the stage at once.
			if (m_LarryMoveCounter < m_LarryMoveTime)
			{
				this.Move(m_LarryMovingObject, m_LarryMoveCounter, m_LarryMoveTime, m_LarryStartPos, m_LarryEndPos, m_LarryStartScale, m_LarryEndScale);
				m_LarryMoveCounter += Time.deltaTime;
			}
			else
			{
				m_OlgaState = RooftopOlga.eOlgaState.None;
				GameManager.GetInstance().BlockInput(false);
			}
			break;
		case RooftopOlga.eOlgaState.Touchdown:
			if (!m_LandAnimations[0].IsAnimating())
			{
				m_OlgaState = RooftopOlga.eOlgaState.None;
				GameManager.GetInstance().BlockInput(false);
			}
			break;
		// Two parts run side by side: the release animation (index 1) and the floating-away object
		// (index 2). When the release finishes, Larry is shown at m_LandSpawn facing left and
		// input is unblocked. The stage ends only when the move is done and the release is hidden.
		case RooftopOlga.eOlgaState.LetGo:
			if (!m_LandAnimations[1].IsHidden() && !m_LandAnimations[1].IsAnimating())
			{
				PlayerController.GetInstance().SetLarryObjectPosition(m_LandSpawn.transform.position);
				PlayerController.GetInstance().GetLarryBasicAnims().FaceLeft();
				PlayerController.GetInstance().HideNormalLarry(false);
				m_LandAnimations[1].Hide(true);
				GameManager.GetInstance().BlockInput(false);
			}
			if (m_OlgaMoveCounter < m_OlgaMoveTime)
			{
				this.Move(m_OlgaMovingObject, m_OlgaMoveCounter, m_OlgaMoveTime, m_OlgaStartPos, m_OlgaEndPos, m_OlgaStartScale, m_OlgaEndScale);
				m_OlgaMoveCounter += Time.deltaTime;
			}
			else if (m_LandAnimations[1].IsHidden())
			{
				m_OlgaState = RooftopOlga.eOlgaState.None;
				m_OlgaMovingObject.GetComponent<SuperSprite>().Hide(true);
			}
			break;
		// Steps: 0 waits for death animation 0, then plays 1, starts the death music and Olga's
		// end move, and sets DeathByOlga; 1 waits and plays 2; 2 waits m_DeathFrameTime and starts
		// Larry's end move; 3 waits for animation 2 to finish.
		case RooftopOlga.eOlgaState.Fall:
			if (m_CurrentIndex == 0)
			{
				if (!m_DeathAnimations[0].IsAnimating())
				{
					m_CurrentIndex = 1;
					m_DeathAnimations[0].Hide(true);
					m_DeathAnimations[1].PlayAnim(0);
					m_DeathMusic.PlayOnDemand(0.5f);
					this.DeathEndOlga();
					GameVariables.GetInstance().UpdateBool(eGameVariable.DeathByOlga, true);
				}
			}
			else if (m_CurrentIndex == 1)
			{
				if (!m_DeathAnimations[1].IsAnimating())
				{
					m_CurrentIndex = 2;
					m_DeathAnimations[1].Hide(true);
					m_DeathAnimations[2].PlayAnim(0);
				}
			}
			else if (m_CurrentIndex == 2)
			{
				if (m_DeathFrameCounter < m_DeathFrameTime)
				{
					m_DeathFrameCounter += Time.deltaTime;
				}
				else
				{
					m_CurrentIndex = 3;
					this.DeathEndLarry();
				}
			}
			else if (m_CurrentIndex == 3 && !m_DeathAnimations[2].IsAnimating())
			{
				m_OlgaState = RooftopOlga.eOlgaState.None;
				m_DeathAnimations[2].Hide(true);
				GameManager.GetInstance().BlockInput(false);
			}
			break;
		}
		// These end moves run outside the stage switch, so they carry on after m_OlgaState returns
		// to None. On arrival the sprite is stopped and hidden again every frame.
		if (m_DeathEndLarry)
		{
			if (m_LarryMoveCounter < m_LarryMoveTime)
			{
				this.Move(m_LarryMovingObject, m_LarryMoveCounter, m_LarryMoveTime, m_LarryStartPos, m_LarryEndPos, m_LarryStartScale, m_LarryEndScale);
				m_LarryMoveCounter += Time.deltaTime;
			}
			else
			{
				m_DeathAnimations[3].StopAnim();
				m_DeathAnimations[3].Hide(true);
			}
		}
		if (m_DeathEndOlga)
		{
			if (m_OlgaMoveCounter < m_OlgaMoveTime)
			{
				this.Move(m_OlgaMovingObject, m_OlgaMoveCounter, m_OlgaMoveTime, m_OlgaStartPos, m_OlgaEndPos, m_OlgaStartScale, m_OlgaEndScale);
				m_OlgaMoveCounter += Time.deltaTime;
			}
			else
			{
				m_DeathAnimations[4].StopAnim();
				m_DeathAnimations[4].Hide(true);
			}
		}
	}

	/// <summary>
	/// Progress is counter over time, clamped to 1, and applied to both position and scale; for
	/// example a counter of 1.5 with a time of 3 places the object halfway.
	/// </summary>
	private void Move(GameObject movingObject, float moveCounter, float moveTime, Vector3 startPos, Vector3 endPos, Vector3 startScale, Vector3 endScale)
	{
		float progress = moveCounter / moveTime;
		if (progress > 1f)
		{
			progress = 1f;
		}
		movingObject.transform.position = Vector3.Lerp(startPos, endPos, progress);
		movingObject.transform.localScale = Vector3.Lerp(startScale, endScale, progress);
	}

	/// <summary>
	/// Starts at index 0 and blocks input until the Inflate stage reaches index 3.
	/// </summary>
	private void Inflate()
	{
		m_OlgaState = RooftopOlga.eOlgaState.Inflate;
		m_CurrentIndex = 0;
		m_InflateAnimations[m_CurrentIndex].PlayAnim(0);
		m_SFXInflate.PlayOnDemand(0.5f);
		PlayerController.GetInstance().HideNormalLarry(true);
		GameManager.GetInstance().BlockInput(true);
	}

	/// <summary>
	/// Move time is distance over speed, so with a speed of 1 a 3-unit path takes 3 seconds;
	/// FloatToLand and FloatToDeath use 2.5, making the same path take 1.2 seconds.
	/// </summary>
	private void FloatUp()
	{
		m_OlgaState = RooftopOlga.eOlgaState.FloatUp;
		m_LarryMovingObject = m_InflateAnimations[3].gameObject;
		m_LarryStartPos = m_LarryMovingObject.transform.position;
		m_LarryStartScale = m_LarryMovingObject.transform.localScale;
		m_LarryEndPos = m_FloatUpTarget.position;
		m_LarryEndScale = m_FloatUpTarget.localScale;
		float speed = 1f;
		m_LarryMoveTime = Vector3.Distance(m_LarryStartPos, m_LarryEndPos) / speed;
		m_LarryMoveCounter = 0f;
		GameManager.GetInstance().BlockInput(true);
	}

	private void FloatToLand()
	{
		m_OlgaState = RooftopOlga.eOlgaState.FloatToLand;
		m_LarryMovingObject = m_InflateAnimations[3].gameObject;
		m_LarryStartPos = m_LarryMovingObject.transform.position;
		m_LarryStartScale = m_LarryMovingObject.transform.localScale;
		m_LarryEndPos = m_LandTarget.position;
		m_LarryEndScale = m_LandTarget.localScale;
		float speed = 2.5f;
		m_LarryMoveTime = Vector3.Distance(m_LarryStartPos, m_LarryEndPos) / speed;
		m_LarryMoveCounter = 0f;
		m_FlyingMusic.PlayOnDemand(0.5f);
		GameManager.GetInstance().BlockInput(true);
	}

	/// <summary>
	/// Hides the held pose before playing the touchdown; the Touchdown stage waits for land
	/// animation 0 to finish.
	/// </summary>
	private void Touchdown()
	{
		m_OlgaState = RooftopOlga.eOlgaState.Touchdown;
		m_InflateAnimations[3].StopAnim();
		m_InflateAnimations[3].Hide(true);
		m_LandAnimations[0].PlayAnim(0);
		m_SFXLand.PlayOnDemand(0.5f);
		GameManager.GetInstance().BlockInput(true);
	}

	/// <summary>
	/// Starts the release and the float-away together; the release is what the LetGo stage waits on
	/// before handing control back to Larry.
	/// </summary>
	private void LetGo()
	{
		m_OlgaState = RooftopOlga.eOlgaState.LetGo;
		m_LandAnimations[0].Hide(true);
		m_LandAnimations[1].PlayAnim(0);
		m_SFXRelease.PlayOnDemand(0.5f);
		m_LandAnimations[2].PlayAnim(0);
		m_OlgaMovingObject = m_LandAnimations[2].gameObject;
		m_OlgaStartPos = m_OlgaMovingObject.transform.position;
		m_OlgaStartScale = m_OlgaMovingObject.transform.localScale;
		m_OlgaEndPos = m_OlgaFloatAwayTarget.position;
		m_OlgaEndScale = m_OlgaFloatAwayTarget.localScale;
		float speed = 3.5f;
		m_OlgaMoveTime = Vector3.Distance(m_OlgaStartPos, m_OlgaEndPos) / speed;
		m_OlgaMoveCounter = 0f;
		GameManager.GetInstance().BlockInput(true);
	}

	private void FloatToDeath()
	{
		m_OlgaState = RooftopOlga.eOlgaState.FloatToDeath;
		m_LarryMovingObject = m_InflateAnimations[3].gameObject;
		m_LarryStartPos = m_LarryMovingObject.transform.position;
		m_LarryStartScale = m_LarryMovingObject.transform.localScale;
		m_LarryEndPos = m_DeathTarget.position;
		m_LarryEndScale = m_DeathTarget.localScale;
		float speed = 2.5f;
		m_LarryMoveTime = Vector3.Distance(m_LarryStartPos, m_LarryEndPos) / speed;
		m_LarryMoveCounter = 0f;
		m_FlyingMusic.PlayOnDemand(0.5f);
		GameManager.GetInstance().BlockInput(true);
	}

	/// <summary>
	/// Resets the step counter to 0 so the Fall stage starts from the first death animation.
	/// </summary>
	private void Fall()
	{
		m_OlgaState = RooftopOlga.eOlgaState.Fall;
		m_InflateAnimations[3].StopAnim();
		m_InflateAnimations[3].Hide(true);
		m_CurrentIndex = 0;
		m_DeathAnimations[m_CurrentIndex].PlayAnim(0);
		m_SFXDeath.PlayOnDemand(0.5f);
		GameManager.GetInstance().BlockInput(true);
	}

	/// <summary>
	/// Uses speed 10, so a 5-unit path takes 0.5 seconds; this reuses the Olga move fields that
	/// LetGo also sets.
	/// </summary>
	private void DeathEndOlga()
	{
		m_DeathEndOlga = true;
		m_DeathAnimations[4].PlayAnim(0);
		m_OlgaMovingObject = m_DeathAnimations[4].gameObject;
		m_OlgaStartPos = m_OlgaMovingObject.transform.position;
		m_OlgaStartScale = m_OlgaMovingObject.transform.localScale;
		m_OlgaEndPos = m_OlgaDeathEndTarget.position;
		m_OlgaEndScale = m_OlgaDeathEndTarget.localScale;
		float speed = 10f;
		m_OlgaMoveTime = Vector3.Distance(m_OlgaStartPos, m_OlgaEndPos) / speed;
		m_OlgaMoveCounter = 0f;
	}

	/// <summary>
	/// Uses speed 60, so a 30-unit path takes 0.5 seconds; this overwrites the Larry move fields
	/// set by the float stages.
	/// </summary>
	private void DeathEndLarry()
	{
		m_DeathEndLarry = true;
		m_DeathAnimations[3].PlayAnim(0);
		m_LarryMovingObject = m_DeathAnimations[3].gameObject;
		m_LarryStartPos = m_LarryMovingObject.transform.position;
		m_LarryStartScale = m_LarryMovingObject.transform.localScale;
		m_LarryEndPos = m_LarryDeathEndTarget.position;
		m_LarryEndScale = m_LarryDeathEndTarget.localScale;
		float speed = 60f;
		m_LarryMoveTime = Vector3.Distance(m_LarryStartPos, m_LarryEndPos) / speed;
		m_LarryMoveCounter = 0f;
	}

	/// <summary>
	/// Both dialogue entry points walk to the same object; only the walk state decides which
	/// dialogue Update starts.
	/// </summary>
	public void DoLandDialogue()
	{
		m_WalkState = RooftopOlga.eWalkState.WalkingToLand;
		PlayerController.GetInstance().WalkToDestinationObject(m_DialogueDestinationObject);
	}

	public void DoDeathDialogue()
	{
		m_WalkState = RooftopOlga.eWalkState.WalkingToDeath;
		PlayerController.GetInstance().WalkToDestinationObject(m_DialogueDestinationObject);
	}
}
