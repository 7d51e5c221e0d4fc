/*
 * Plays a jukebox song in two steps. PlaySelection fades out the background music, plays the start
 * sound, records the song and blocks input. Update then waits for that sound to finish before it
 * starts the song and unblocks input. Start creates the song panel and links its JukeboxMenu back
 * to this script.
 */
using UnityEngine;

public class BarInteriorJukebox : MonoBehaviour
{
	public GameObject m_JukeboxPanelPrefab;
	private UIBistateInteractivePanel m_JukeboxPanel;
	/// <summary>
	/// -1 means no song is waiting to start.
	/// </summary>
	private int m_PlaySongIndex = -1;
	
	public AudioSource m_SFXJukeboxInsertMoney;
	public AudioSource m_SFXJukeboxSongStart;
	public AudioPlayer[] m_Songs;
	
	void Start()
	{
		GameObject newPanelObj = GameObject.Instantiate(m_JukeboxPanelPrefab) as GameObject;
		m_JukeboxPanel = newPanelObj.GetComponent<UIBistateInteractivePanel>();
		m_JukeboxPanel.GetComponent<JukeboxMenu>().SetJukeboxScript(this);
	}
	
	void Update()
	{
		if( m_PlaySongIndex != -1 && 
			m_SFXJukeboxSongStart.isPlaying == false )
		{
			m_Songs[m_PlaySongIndex].PlayOnDemand(0.5f);
			m_PlaySongIndex = -1;
			GameManager.GetInstance().BlockInput(false);
		}
	}
	
	private void ShowSongs()
	{
		m_JukeboxPanel.Reveal();
		m_SFXJukeboxInsertMoney.Play();
	}
	
	public void PlaySelection(int songNum)
	{
		// Song numbers start at 1, so songNum 1 plays m_Songs[0].
		int index = songNum - 1;
		if( m_Songs[index] != null )
		{
			AudioManager.GetInstance().FadeOutOnDemand(eAudioType.BackgroundMusic, 0.5f);
			m_SFXJukeboxSongStart.Play();
			m_PlaySongIndex = index;
			
			// Make sure no other jukebox calls are made until the next song is ready
			GameManager.GetInstance().BlockInput(true);
		}
	}
}
