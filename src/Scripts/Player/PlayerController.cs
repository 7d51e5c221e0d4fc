using UnityEngine;

// Controls Larry and the player's clicks in a game scene.
// GameManager instantiates it (with the in-game menus) for every game scene; it dies with the scene.

public class PlayerController : MonoBehaviour
{
	// Larry is at his destination when he is this close to it
	private const float m_ArriveDistance = 0.05f;
	// How far a click's ray looks into the scene
	private const float m_RayDistance = 1000.0f;

	// Singleton instance
	private static PlayerController m_Instance;

	// The Larry prefab: NavMeshAgent, LarryInteraction, LarryBasicAnims and the "LarryScript" hotspot
	public GameObject m_LarryPrefab;

	// Larry in this scene
	private GameObject m_LarryObject;
	private NavMeshAgent m_LarryNavAgent;
	private LarryBasicAnims m_LarryBasicAnims;
	private LarryInteraction m_LarryInteraction;
	private float m_LarryBaseSpeed;
	private float m_LarryBaseSpeedMod = 1.0f;
	private bool m_Walking;
	private bool m_AutoFace = true;
	private Vector3 m_LastLarryScreenPosition;

	// Verbs
	private eVerbState m_VerbState;
	private eVerbState m_LastValidVerbState;

	// The interaction Larry runs once he has walked to it
	private GameObject m_PendingObject;
	private eVerbState m_PendingVerbState;
	private bool m_PendingScripted;

	// A click a blocker took, replayed by DoNextAction
	private NextAction m_NextAction;

	// The persistent verb override running, and the click waiting for it to end
	private InteractiveObjects m_VerbActionObject;
	private NextAction m_WaitingAction;

	private int m_VerbOverrideCount;

	// Mouse click state
	private bool m_MouseClickStarted;

	// The load state goes back to InGame once every object of the scene has started
	private bool m_ClearLoadState;

	void Awake()
	{
		// Singleton instantiation
		if (m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another PlayerController.");
		}

		// Start with the saved verb after a load, else with the verb of the last scene
		if (GameManager.GetInstance().GetLoadState() == GameManager.eLoadState.SavedGame)
		{
			m_VerbState = GameManager.GetInstance().GetLoadVerbState();
		}
		else
		{
			m_VerbState = GameManager.GetInstance().GetLastSceneVerbState();
		}
		m_LastValidVerbState = m_VerbState;
	}

	public static PlayerController GetInstance()
	{
		return m_Instance;
	}

	void Start()
	{
		// Iris into the scene
		GameManager.GetInstance().SetSceneState(eSceneState.TransitionIn);

		if (GameManager.GetInstance().GetLoadState() == GameManager.eLoadState.SavedGame)
		{
			// The spawn points remove themselves after a load: Larry starts where he was saved
			if (GameManager.GetInstance().LoadLarryFromSave())
			{
				Vector3 larryPosition = GameManager.GetInstance().GetLoadLarryPosition();

				if (m_LarryObject == null)
				{
					AddLarryObject(larryPosition);
				}
				else
				{
					SetLarryObjectPosition(larryPosition);
				}
			}

			m_ClearLoadState = true;
		}
	}

	void Update()
	{
		// Every object of the scene has seen the saved game load in its Start by now
		if (m_ClearLoadState)
		{
			m_ClearLoadState = false;
			GameManager.GetInstance().SetLoadState(GameManager.eLoadState.InGame);
		}

		// Check if Larry has arrived
		if (m_Walking && m_LarryNavAgent.enabled && !m_LarryNavAgent.pathPending &&
			m_LarryNavAgent.remainingDistance <= m_LarryNavAgent.stoppingDistance + m_ArriveDistance)
		{
			m_Walking = false;

			if (m_AutoFace && m_LarryBasicAnims != null)
			{
				m_LarryBasicAnims.PlayIdle();
			}
		}

		// Run the interaction Larry walked to
		if (m_PendingObject != null && IsIdling())
		{
			GameObject go = m_PendingObject;
			m_PendingObject = null;

			if (m_PendingScripted)
			{
				RunScriptedInteraction(go);
			}
			else
			{
				go.GetComponent<InteractiveObjects>().StartInteraction(m_PendingVerbState);
			}
		}

		MouseInputUpdate();
	}

	void LateUpdate()
	{
		if (m_LarryObject == null)
		{
			return;
		}

		// Scale Larry for his depth in the scene, keeping his facing
		if (LarryScalingManager.GetInstance() != null && m_LarryBasicAnims != null)
		{
			float scale = LarryScalingManager.GetInstance().GetScale(m_LarryObject.transform.position);
			Vector3 localScale = m_LarryBasicAnims.transform.localScale;
			float scaleX = (localScale.x < 0.0f) ? -scale : scale;
			m_LarryBasicAnims.transform.localScale = new Vector3(scaleX, scale, localScale.z);
		}

		// Play the walk that matches how he moves on the screen
		if (Camera.main != null)
		{
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(m_LarryObject.transform.position);

			if (m_Walking && m_AutoFace && m_LarryBasicAnims != null)
			{
				float dx = screenPosition.x - m_LastLarryScreenPosition.x;
				float dy = screenPosition.y - m_LastLarryScreenPosition.y;

				if (dx != 0.0f || dy != 0.0f)
				{
					if (Mathf.Abs(dx) >= Mathf.Abs(dy))
					{
						if (dx < 0.0f)
						{
							m_LarryBasicAnims.PlayWalkLeft();
						}
						else
						{
							m_LarryBasicAnims.PlayWalkRight();
						}
					}
					else if (dy > 0.0f)
					{
						m_LarryBasicAnims.PlayWalkBack();
					}
					else
					{
						m_LarryBasicAnims.PlayWalkFront();
					}
				}
			}

			m_LastLarryScreenPosition = screenPosition;
		}
	}

	// A mouse click is a press and release of the left button. A press the radial menu opens on
	// (held still on an object) or a press on the open radial menu belongs to the radial menu.
	private void MouseInputUpdate()
	{
		bool radialShowing = (RadialMenu.GetInstance() != null && RadialMenu.GetInstance().IsActive());

		if (Input.GetMouseButtonDown(0))
		{
			m_MouseClickStarted = !radialShowing;
		}
		else if (Input.GetMouseButton(0))
		{
			if (radialShowing)
			{
				m_MouseClickStarted = false;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (m_MouseClickStarted && !radialShowing)
			{
				GameManager.GetInstance().ShowPulsePointer(Input.mousePosition);
				GeneralInputUpdate(Input.mousePosition, m_VerbState);
			}
			m_MouseClickStarted = false;
		}
	}

	// Larry
	public void AddLarryObject(Vector3 position)
	{
		// One Larry a scene: whoever adds him first places him
		if (m_LarryObject != null)
		{
			return;
		}

		m_LarryObject = (GameObject)Instantiate(m_LarryPrefab, position, Quaternion.identity);
		m_LarryNavAgent = m_LarryObject.GetComponent<NavMeshAgent>();
		m_LarryBasicAnims = m_LarryObject.GetComponentInChildren<LarryBasicAnims>();
		m_LarryInteraction = m_LarryObject.GetComponent<LarryInteraction>();

		// Larry is a flat sprite: the agent only moves him
		m_LarryNavAgent.updateRotation = false;
		m_LarryBaseSpeed = m_LarryNavAgent.speed;
		m_LarryNavAgent.speed = m_LarryBaseSpeed * m_LarryBaseSpeedMod;

		m_Walking = false;
		if (Camera.main != null)
		{
			m_LastLarryScreenPosition = Camera.main.WorldToScreenPoint(position);
		}
	}

	public GameObject GetLarryObject()
	{
		return m_LarryObject;
	}

	public LarryBasicAnims GetLarryBasicAnims()
	{
		if (m_LarryObject == null)
		{
			return null;
		}

		return m_LarryBasicAnims;
	}

	public LarryInteraction GetLarryInteraction()
	{
		if (m_LarryObject == null)
		{
			return null;
		}

		return m_LarryInteraction;
	}

	// Puts Larry somewhere at once, standing
	public void SetLarryObjectPosition(Vector3 position)
	{
		if (m_LarryNavAgent.enabled)
		{
			m_LarryNavAgent.Warp(position);
		}
		else
		{
			m_LarryObject.transform.position = position;
		}

		// A walk ends there (his animations may not have started yet if he was just added)
		if (m_Walking)
		{
			SetToIdle();
		}
	}

	public void DisableLarryNavAgent()
	{
		m_LarryNavAgent.enabled = false;
		m_Walking = false;
	}

	public void HideNormalLarry(bool hide)
	{
		m_LarryBasicAnims.HideLarry(hide);
	}

	// When on, Larry's walk animation follows his movement
	public void SetAutoFace(bool autoFace)
	{
		m_AutoFace = autoFace;
	}

	// Movement
	public void WalkToDestinationObject(GameObject destinationObject)
	{
		m_PendingObject = null;
		WalkTo(destinationObject.transform.position);
	}

	private void WalkTo(Vector3 destination)
	{
		if (m_LarryObject == null)
		{
			return;
		}

		m_LarryNavAgent.SetDestination(destination);
		m_LarryNavAgent.Resume();
		m_Walking = true;
	}

	public bool IsIdling()
	{
		return !m_Walking;
	}

	public void SetToIdle()
	{
		if (m_LarryObject == null)
		{
			return;
		}

		if (m_LarryNavAgent.enabled)
		{
			m_LarryNavAgent.Stop();
		}
		m_Walking = false;

		m_LarryBasicAnims.PlayIdle();
	}

	public void SetLarryBaseSpeedMod(float speedMod)
	{
		m_LarryBaseSpeedMod = speedMod;

		if (m_LarryObject != null)
		{
			m_LarryNavAgent.speed = m_LarryBaseSpeed * m_LarryBaseSpeedMod;
		}
	}

	public float GetLarryBaseSpeedMod()
	{
		return m_LarryBaseSpeedMod;
	}

	// Verbs
	public eVerbState GetVerbState()
	{
		return m_VerbState;
	}

	// rememberAsValid: the verb stays after the inventory closes (the inventory's own verbs don't)
	public void SetVerbState(eVerbState verbState, bool rememberAsValid)
	{
		m_VerbState = verbState;

		if (rememberAsValid)
		{
			m_LastValidVerbState = verbState;
		}

		if (VerbMenu.GetInstance() != null)
		{
			VerbMenu.GetInstance().SetSelectedVerbIcon(verbState);
		}
	}

	public void SetToLastValidVerbState()
	{
		SetVerbState(m_LastValidVerbState, true);
	}

	public eVerbState GetLastValidVerbState()
	{
		return m_LastValidVerbState;
	}

	// Input
	// Finds the object under a screen position and the point hit on it.
	// Every verb hits the nearest collider.
	public GameObject GetHitGameObject(Vector3 screenPosition, out Vector3 worldPosition, eVerbState verbState)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		RaycastHit hit;

		if (Physics.Raycast(ray, out hit, m_RayDistance))
		{
			worldPosition = hit.point;
			return hit.collider.gameObject;
		}

		worldPosition = Vector3.zero;
		return null;
	}

	// A click with a verb at a screen position
	public void GeneralInputUpdate(Vector3 screenPosition, eVerbState verbState)
	{
		// Menus are open, or the game holds the input
		if (Time.timeScale == 0.0f || GameManager.GetInstance().IsBlockInputActive())
		{
			return;
		}

		// A click only advances a shown text
		if (TextDisplay.GetInstance().IsActive())
		{
			TextDisplay.GetInstance().DismissText();
			return;
		}

		// An interaction is starting up
		if (VerbOverridesActiveCount() > 0)
		{
			return;
		}

		// Walk leaves a close-up
		if (CloseUpScene.GetInstance() != null && verbState == eVerbState.Walk)
		{
			CloseUpScene.GetInstance().Exit();
			return;
		}

		Vector3 worldPosition;
		GameObject hitObject = GetHitGameObject(screenPosition, out worldPosition, verbState);
		if (hitObject == null || hitObject.tag == "MenuObject")
		{
			return;
		}

		if (NPCBouncer.GetInstance() != null)
		{
			NPCBouncer.GetInstance().CheckObject(verbState, hitObject);
		}

		// Larry may be stuck somewhere first (sitting, on the toilet, naked, tied to a bungee)
		if (BlockedBySceneState(hitObject, verbState, worldPosition))
		{
			m_NextAction = new NextAction();
			m_NextAction.hitObject = hitObject;
			m_NextAction.worldPosition = worldPosition;
			m_NextAction.verbState = verbState;
			return;
		}

		// A persistent interaction ends first; the click waits for it
		if (m_VerbActionObject != null)
		{
			m_WaitingAction = new NextAction();
			m_WaitingAction.hitObject = hitObject;
			m_WaitingAction.worldPosition = worldPosition;
			m_WaitingAction.verbState = verbState;
			m_VerbActionObject.EndInteraction();
			return;
		}

		Interact(hitObject, worldPosition, verbState);
	}

	// Asks the scene's blockers; true when one took the click
	private bool BlockedBySceneState(GameObject hitObject, eVerbState verbState, Vector3 worldPosition)
	{
		// Larry himself and what he reaches while sitting don't make him get up
		bool inReach = (hitObject.tag == "Larry" || hitObject.tag == "ForLarrySitting") &&
			verbState != eVerbState.Walk;

		if (!inReach && BarInteriorSit.GetInstance() != null && BarInteriorSit.GetInstance().GetOffStool())
		{
			return true;
		}

		if (!inReach && BarToiletUsing.GetInstance() != null && BarToiletUsing.GetInstance().GetOffToilet())
		{
			return true;
		}

		if (CabaretSit.GetInstance() != null && CabaretSit.GetInstance().SitBlockInput(hitObject, verbState))
		{
			return true;
		}

		if (BarUpstairsRoomDress.GetInstance() != null &&
			BarUpstairsRoomDress.GetInstance().NakedBlockInput(hitObject, verbState))
		{
			return true;
		}

		if (BarAlleyBungee.GetInstance() != null &&
			BarAlleyBungee.GetInstance().BungeeBlockInput(hitObject, verbState, worldPosition))
		{
			return true;
		}

		return false;
	}

	// Larry walks to the hotspot first when it asks for it, else it runs at once; Walk elsewhere walks there
	private void Interact(GameObject hitObject, Vector3 worldPosition, eVerbState verbState)
	{
		m_PendingObject = null;

		InteractiveObjects interactiveObject = null;
		if (hitObject != null)
		{
			interactiveObject = hitObject.GetComponent<InteractiveObjects>();
		}

		if (interactiveObject != null)
		{
			Vector3 destination;
			if (interactiveObject.GoToInteract(verbState, worldPosition, out destination))
			{
				WalkTo(destination);
				m_PendingObject = hitObject;
				m_PendingVerbState = verbState;
				m_PendingScripted = false;
			}
			else
			{
				interactiveObject.StartInteraction(verbState);
			}
		}
		else if (verbState == eVerbState.Walk)
		{
			WalkTo(worldPosition);
		}
	}

	// Replays the click a blocker took
	public void DoNextAction()
	{
		if (m_NextAction != null)
		{
			NextAction nextAction = m_NextAction;
			m_NextAction = null;
			DoNextAction(nextAction);
		}
	}

	public void DoNextAction(NextAction nextAction)
	{
		Interact(nextAction.hitObject, nextAction.worldPosition, nextAction.verbState);
	}

	// Drops the walk to an interaction
	public void CancelInteraction()
	{
		m_PendingObject = null;
		SetToIdle();
	}

	// A click made by a script, also while the input is blocked: Larry walks to the object's
	// destination (when it has one), then the object runs
	public void GoToInteractWithObject(GameObject go)
	{
		InteractiveObjects interactiveObject = go.GetComponent<InteractiveObjects>();

		if (m_LarryObject != null && interactiveObject != null && interactiveObject.m_DestinationObject != null)
		{
			WalkTo(interactiveObject.m_DestinationObject.transform.position);
			m_PendingObject = go;
			m_PendingScripted = true;
		}
		else
		{
			m_PendingObject = null;
			RunScriptedInteraction(go);
		}
	}

	// An exit (a scene to load or a walk override) is walked into; anything else, a dialogue, runs its verb override
	private void RunScriptedInteraction(GameObject go)
	{
		InteractiveObjects interactiveObject = go.GetComponent<InteractiveObjects>();

		if (interactiveObject != null &&
			(!string.IsNullOrEmpty(interactiveObject.m_LoadSceneName) || interactiveObject.HasValidOverride(eVerbState.Walk)))
		{
			interactiveObject.StartInteraction(eVerbState.Walk);
		}
		else
		{
			GameManager.GetInstance().DoVerbOverrideBase(go);
		}
	}

	// Larry's own lines for the current verb
	public void DoLarryScript()
	{
		GetLarryInteraction().GetLarryInteractiveObjects().StartInteraction(GetVerbState());
	}

	// Interaction bookkeeping
	public void IncrementVerbOverrideCounter()
	{
		m_VerbOverrideCount++;
	}

	public void DecrementVerbOverrideCounter()
	{
		m_VerbOverrideCount--;
	}

	public int VerbOverridesActiveCount()
	{
		return m_VerbOverrideCount;
	}

	public void StartVerbActionState(InteractiveObjects interactiveObject)
	{
		m_VerbActionObject = interactiveObject;
	}

	// The persistent interaction has ended: run the click that waited for it
	public void EndVerbActionState()
	{
		m_VerbActionObject = null;

		if (m_WaitingAction != null)
		{
			NextAction waitingAction = m_WaitingAction;
			m_WaitingAction = null;
			DoNextAction(waitingAction);
		}
	}

	public void PauseGame(bool pause)
	{
		if (pause)
		{
			Time.timeScale = 0.0f;
		}
		else
		{
			Time.timeScale = 1.0f;
		}
	}
}
