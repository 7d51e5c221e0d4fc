/*
 * Drives a bar sink's faucet. Cold water shows the water object and plays an on sound, then a
 * looping sound 0.1 s later. Hot water adds steam emission on top. ShowPassword activates a hidden
 * object whose shader tint Update then fades in.
 */
using UnityEngine;

public class BarToiletSink : MonoBehaviour
{
	public GameObject m_Water = null;
	public GameObject m_Steam = null;
	public GameObject m_KenSentMe = null;
	public AudioSource m_SFXFaucetOn = null;
	public AudioSource m_SFXFaucetLoop = null;
	public AudioSource m_SFXFaucetOff = null;
	private bool m_PasswordFadeIn = false;
	private const float m_PasswordFadeTime = 2.0f;
	private float m_PasswordFadeCounter = 0.0f;
	/// <summary>
	/// Target tint for the password object; only its alpha is animated, from 0 up to 0.15.
	/// </summary>
	private Color m_KenSentMeColor = new Color(1.0f, 1.0f, 1.0f, 0.15f);

    void Update()
    {
		if (m_PasswordFadeIn)
		{
			// The fraction is elapsed time over 2 s, clamped to 1. After 1 s the tint alpha is
			// 0.075, and the fade stops once the tint equals the full 0.15.
			m_PasswordFadeCounter += Time.deltaTime;
			float alpha = m_PasswordFadeCounter / m_PasswordFadeTime;
			if (alpha > 1.0f) {
				alpha = 1.0f;
			}
			Color tint = m_KenSentMeColor;
			tint.a = Mathf.Lerp(0.0f, m_KenSentMeColor.a, alpha);
			m_KenSentMe.renderer.material.SetColor("_TintColor",tint);
			if (tint == m_KenSentMeColor) {
				m_PasswordFadeIn = false;
			}
		}
    }

	private void TurnOnHotWater()
	{
		TurnOnColdWater();
		m_Steam.SetActive(true);
		m_Steam.GetComponent<ParticleSystem>().enableEmission = true;
	}

	private void TurnOffHotWater()
	{
		TurnOffColdWater();
		m_Steam.GetComponent<ParticleSystem>().enableEmission = false;
	}

	private void ShowPassword()
	{
		m_PasswordFadeIn = true;
		m_KenSentMe.SetActive(true);
		Color tint = m_KenSentMeColor;
		tint.a = 0.0f;
		m_KenSentMe.renderer.material.SetColor("_TintColor",tint);
	}

	private void TurnOnColdWater()
	{
		m_Water.SetActive(true);
		m_SFXFaucetOn.Play();
		m_SFXFaucetLoop.PlayDelayed(0.1f);
	}

	private void TurnOffColdWater()
	{
		m_Water.SetActive(false);
		m_SFXFaucetOff.Play();
		m_SFXFaucetLoop.Stop();
	}
}
