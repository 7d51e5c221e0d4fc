/*
 * Drives the taxi destination map, where five buttons, each with a glow renderer, choose a scene
 * to ride to. Choosing a destination stores it in game variables and then takes one of three
 * paths: the drunk-death dialogue, which also fades a black sprite in and drives in drunk mode;
 * the dialogue for picking the scene the cab came from; or a random fare and a normal drive.
 * Update controls the glows: each glow is lit while its button is hovered, pressed or selected,
 * and ShowAll lights every glow and then fades them out. SetTaxiScript must run before any
 * destination or taxi-sound method.
 */
using System;
using UnityEngine;

public class CabMapMenu : MonoBehaviour
{
	[Serializable]
	public class ButtonGlow
	{
		public UIButton button;

		public MeshRenderer glow;

		[HideInInspector]
		public bool selected;
	}

	/// <summary>
	/// Length of the ShowAll countdown in seconds; the glows only fade during its last 0.25 s.
	/// </summary>
	private const float m_ShowAllTime = 0.5f;

	public SimpleSprite m_BoozeBlack;

	public GameObject m_BoozeDeathDialogue;

	public GameObject m_SameDestinationDialogue;

	public AudioPlayer m_DeathMusic;

	public CabMapMenu.ButtonGlow[] m_ButtonGlows;

	private CabMapTaxi m_TaxiScript;

	private bool m_Drunk;

	private bool m_ShowAll;

	private float m_ShowAllCountdown;

	private Color m_GlowColor;

	private float m_FadeSpeed = 1.5f;

	private void Awake()
	{
		FontManager.m_instance.setChildren(base.gameObject);
	}

	private void Start()
	{
		this.m_BoozeBlack.gameObject.SetActive(false);
		// The first glow's tint is kept as the full-strength colour for every glow, so
		// m_ButtonGlows needs at least one entry.
		this.m_GlowColor = this.m_ButtonGlows[0].glow.material.GetColor("_TintColor");
		GameManager.GetInstance().SetupButtonSFX(base.gameObject);
		base.gameObject.GetComponent<UIButton>().soundOnOver = null;
	}

	private void Update()
	{
		if (this.m_ShowAll)
		{
			this.m_ShowAllCountdown -= Time.deltaTime;
			// Example: at a countdown of 0.1, fade is 0.4 and alpha is 40% of the stored alpha;
			// once the countdown drops below zero, Mathf.Lerp clamps fade to 0 and alpha becomes
			// exactly 0.
			if (this.m_ShowAllCountdown < 0.25f)
			{
				float fade = this.m_ShowAllCountdown / 0.25f;
				if (fade > 1f)
				{
					fade = 1f;
				}
				Color tintColor = this.m_GlowColor;
				tintColor.a = Mathf.Lerp(0f, this.m_GlowColor.a, fade);
				// After the fade-out each material gets its original tint back before it is
				// hidden, so the next hover shows the glow at full strength.
				if (tintColor.a == 0f)
				{
					this.m_ShowAll = false;
					foreach (CabMapMenu.ButtonGlow buttonGlow in this.m_ButtonGlows)
					{
						buttonGlow.glow.material.SetColor("_TintColor", this.m_GlowColor);
						buttonGlow.glow.enabled = false;
					}
				}
				else
				{
					foreach (CabMapMenu.ButtonGlow buttonGlow in this.m_ButtonGlows)
					{
						buttonGlow.glow.material.SetColor("_TintColor", tintColor);
					}
				}
			}
		}
		else
		{
			foreach (CabMapMenu.ButtonGlow buttonGlow in this.m_ButtonGlows)
			{
				// selected is set by the GoTo methods and is never cleared here, so the chosen
				// destination stays lit.
				if (buttonGlow.button.controlState == UIButton.CONTROL_STATE.OVER || buttonGlow.button.controlState == UIButton.CONTROL_STATE.ACTIVE || buttonGlow.selected)
				{
					buttonGlow.glow.enabled = true;
				}
				else
				{
					buttonGlow.glow.enabled = false;
				}
			}
		}
		// The black sprite's alpha rises by m_FadeSpeed (1.5) per second, so going from
		// transparent to opaque takes about 0.67 s; the flag clears at 1 and the fade stops.
		if (this.m_Drunk)
		{
			Color color = this.m_BoozeBlack.Color;
			if (color.a < 1f)
			{
				color.a += Time.deltaTime * this.m_FadeSpeed;
			}
			else if (color.a >= 1f)
			{
				color.a = 1f;
				this.m_Drunk = false;
			}
			this.m_BoozeBlack.Color = color;
		}
	}

	public void SetTaxiScript(CabMapTaxi taxiScript)
	{
		this.m_TaxiScript = taxiScript;
	}

	private void GoToBar()
	{
		// Indices 0 to 4 of m_ButtonGlows map to bar, casino, chapel, store and disco, so the
		// array needs five entries in that order.
		this.m_ButtonGlows[0].selected = true;
		this.SelectDestination("Room100BarExterior");
	}

	private void GoToCasino()
	{
		this.m_ButtonGlows[1].selected = true;
		this.SelectDestination("Room300CasinoExterior");
	}

	private void GoToChapel()
	{
		this.m_ButtonGlows[2].selected = true;
		this.SelectDestination("Room400QuikiWedExterior");
	}

	private void GoToStore()
	{
		this.m_ButtonGlows[3].selected = true;
		this.SelectDestination("Room500QuikMartExterior");
	}

	private void GoToDisco()
	{
		this.m_ButtonGlows[4].selected = true;
		this.SelectDestination("Room600DiscoExterior");
	}

	private void SelectDestination(string sceneName)
	{
		// The destination is written first because TravelToDestination reads it back from game
		// variables.
		GameVariables.GetInstance().UpdateString(eGameVariable.TaxiToSceneName, sceneName);
		// A non-null result from the booze-death dialogue selects the drunk path; m_Drunk is set
		// before TravelToDestination so the taxi starts in drunk mode.
		if (GameManager.GetInstance().DoVerbOverrideBase(this.m_BoozeDeathDialogue) != null)
		{
			this.m_Drunk = true;
			this.TravelToDestination();
			this.m_BoozeBlack.gameObject.SetActive(true);
			GameVariables.GetInstance().UpdateBool(eGameVariable.DeathByTaxiDrunk, true);
			AudioManager.GetInstance().FadeOutOnDemand(eAudioType.BackgroundMusic, 0.5f);
		}
		else
		{
			// The integer Random.Range excludes its upper bound, so the fare is 16 to 24.
			GameVariables.GetInstance().UpdateInt(eGameVariable.CabFare, UnityEngine.Random.Range(16, 25));
			GameVariables.GetInstance().UpdateBool(eGameVariable.TaxiFirstWarning, true);
			// Picking the scene the cab came from shows a dialogue instead of driving, but the
			// fare and the warning flag are still set.
			if (sceneName == GameVariables.GetInstance().GetString(eGameVariable.TaxiFromSceneName))
			{
				GameManager.GetInstance().DoVerbOverrideBase(this.m_SameDestinationDialogue);
			}
			else
			{
				this.TravelToDestination();
			}
		}
	}

	private void TravelToDestination()
	{
		this.m_TaxiScript.StartDriving(GameVariables.GetInstance().GetString(eGameVariable.TaxiToSceneName), this.m_Drunk);
	}

	private void ResurrectLarry()
	{
		// The origin is read before the variables are cleared below; when no origin is stored, the
		// bar exterior is loaded.
		string fromSceneName = GameVariables.GetInstance().GetString(eGameVariable.TaxiFromSceneName);
		GameVariables.GetInstance().UpdateInt(eGameVariable.CabFare, 0);
		GameVariables.GetInstance().UpdateString(eGameVariable.TaxiToSceneName, string.Empty);
		GameVariables.GetInstance().UpdateString(eGameVariable.TaxiFromSceneName, string.Empty);
		if (fromSceneName != string.Empty)
		{
			GameManager.GetInstance().LoadScene(fromSceneName);
		}
		else
		{
			GameManager.GetInstance().LoadScene("Room100BarExterior");
		}
	}

	private void StopTaxiSFX()
	{
		this.m_TaxiScript.m_SFXIdle.Stop();
		this.m_TaxiScript.m_SFXDrive.Stop();
	}

	private void PlayDeathMusic()
	{
		this.m_DeathMusic.PlayOnDemand(0.5f);
	}

	private void ShowAll()
	{
		// Update counts this down, fades every glow out, and then hands control of the glows back
		// to hover and selection.
		this.m_ShowAll = true;
		this.m_ShowAllCountdown = m_ShowAllTime;
		foreach (CabMapMenu.ButtonGlow buttonGlow in this.m_ButtonGlows)
		{
			buttonGlow.glow.enabled = true;
		}
	}
}
