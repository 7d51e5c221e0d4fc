/*
 * Builds a fight-cloud sprite, plus an optional text sprite, under this object at start, and plays
 * or stops them together with a sound effect.
 */
using UnityEngine;

public class FightCloud : MonoBehaviour
{
	public GameObject m_FightCloudPrefab;
	public GameObject m_FightCloudTextPrefab;
	public AudioSource m_FightCloudSFX;

	private SuperSprite m_FightCloud;
	private SuperSprite m_FightCloudText;
	
	// Use this for initialization
	private void Start ()
	{
		GameObject go = Instantiate(m_FightCloudPrefab) as GameObject;
		go.transform.parent = gameObject.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		m_FightCloud = go.GetComponent<SuperSprite>();
		if (m_FightCloudTextPrefab != null)
		{
			go = Instantiate(m_FightCloudTextPrefab) as GameObject;
			go.transform.parent = gameObject.transform;
			// The text sits half a unit lower in z than the cloud, at the same x and y.
			go.transform.localPosition = new Vector3(0f, 0f, -0.5f);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			m_FightCloudText = go.GetComponent<SuperSprite>();
		}
	}
	
	public void StartFight()
	{
		// Relies on Start having created m_FightCloud; the text sprite is optional, so both
		// methods null-check it.
		m_FightCloud.PlayAnim(0);
		m_FightCloudSFX.Play();
		if (m_FightCloudText != null)
		{
			m_FightCloudText.PlayAnim(0);
		}
	}
	
	public void StopFight()
	{
		m_FightCloud.StopAnim();
		m_FightCloud.Hide(true);
		m_FightCloudSFX.Stop();
		if (m_FightCloudText != null)
		{
			m_FightCloudText.StopAnim();
			m_FightCloudText.Hide(true);
		}
	}
}
