/*
 * Shows a sequence of splash textures on this object's mesh material and loads the main menu scene
 * after the second one. Update runs a small state machine: fade-in lowers an overlay sprite's
 * alpha from 1.5 to 0, a hold lasts m_SplashCountdown seconds, then fade-out raises the alpha back
 * to 1.5. When fade-out finishes, AdvanceSplash swaps the texture while the overlay covers it, and
 * fade-in starts again. Input can cut the hold short and go straight to fade-out.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	private const float m_SplashTime = 2.0f;
	
	public Texture2D m_ReplaySplash;
	public Texture2D m_StudioSplash;
	public Texture2D m_TitleSplash;
	
	/// <summary>
	/// Counts down only while neither fade runs, and is reset to m_SplashTime on each advance.
	/// </summary>
	private float m_SplashCountdown = m_SplashTime;
	private enum eSplashState {	Replay, Studio, LoadMenu }
	private Material m_SplashMat = null;

	public SimpleSprite m_FadeImage;
	private Color tempColor = new Color();
	/// <summary>
	/// Also serves as the overlay alpha, so starting at 1.5 covers the first frames fully.
	/// </summary>
	private float m_FadeTimer = 1.5f;
	private bool m_FadeIn = true;
	private bool m_FadeOut = false;
	private eSplashState m_SplashState = eSplashState.Replay;

	// Use this for initialization
	void Start ()
	{
		GameManager.GetInstance().HidePointer(true);
		m_SplashMat = gameObject.GetComponent<MeshRenderer>().material;
		m_SplashMat.mainTexture = m_ReplaySplash;
	}

	// Update is called once per frame
	void Update ()
	{
		// On touch devices any touch starts fade-out, even during fade-in. Elsewhere, keys and
		// clicks count only during the hold.
		if( GameManager.GetInstance().ForTouchInput() )
		{			
			if( Input.touchCount > 0 )
			{
				if( !m_FadeOut )
				{
					m_FadeIn = false;
					m_FadeOut = true;
				}
			}
		}
		else if( !m_FadeOut && !m_FadeIn )
		{
			if( Input.GetKeyUp(KeyCode.Escape) || Input.GetMouseButtonUp(0) ||
				Input.GetMouseButtonUp(1) )
			{
				m_FadeIn = false;
				m_FadeOut = true;
			}
		}
					
		if( m_FadeIn )
		{
			this.FadeIn();
		}
		else if( m_FadeOut )
		{
			this.FadeOut();
		}
		else
		{
			if( m_SplashCountdown > 0.0f )
			{
				m_SplashCountdown -= Time.deltaTime;
			}
			else
			{
				m_FadeOut = true;
			}
		}
	}
	
	private void AdvanceSplash()
	{
		switch( m_SplashState )
		{
		case eSplashState.Replay:
			m_SplashState = eSplashState.Studio;
			m_SplashMat.mainTexture = m_StudioSplash;
			m_SplashCountdown = m_SplashTime;
			break;
		
		case eSplashState.Studio:
			m_SplashState = eSplashState.LoadMenu;
			m_SplashMat.mainTexture = m_TitleSplash;
			m_SplashCountdown = m_SplashTime;
			// LoadMenu has no case, so any later call changes nothing.
			GameManager.GetInstance().LoadScene("MainMenu");
			break;
		}
	}

	private void FadeIn()
	{
		if( m_FadeTimer > 0.0f )
		{
			tempColor = m_FadeImage.renderer.material.color;
			tempColor.a = m_FadeTimer;
			m_FadeImage.renderer.material.color = tempColor;
			m_FadeTimer -= Time.deltaTime;
		}
		else
		{
			m_FadeIn = false;
			m_FadeTimer = 0.0f;
		}
	}
	
	private void FadeOut()
	{
		if( m_FadeTimer < 1.5f )
		{
			tempColor = m_FadeImage.renderer.material.color;
			tempColor.a = m_FadeTimer;
			m_FadeImage.renderer.material.color = tempColor;
			m_FadeTimer += Time.deltaTime;
		}
		else
		{
			m_FadeOut = false;
			m_FadeTimer = 1.5f;
			// The swap happens while the overlay is fully opaque, so the texture change is hidden.
			this.AdvanceSplash();
			m_FadeIn = true;
		}
	}
}
