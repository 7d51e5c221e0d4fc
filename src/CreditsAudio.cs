/*
 * Chooses the credits music based on the previous scene. If the player came from the rooftop, the
 * two tracks take turns: each time background music stops, the other track starts. From any other
 * scene the state stays FromMainMenu and this component never touches the music.
 */
using UnityEngine;

public class CreditsAudio : MonoBehaviour
{
	private enum eAudioState
	{
		FromMainMenu,
		GameEnding,
		LoungeSinger
	}

	public AudioPlayer m_GameEndingMusic;

	public AudioPlayer m_LoungeSingerMusic;

	private CreditsAudio.eAudioState m_AudioState;

	private bool m_SetupAudio = true;

	private void Start()
	{
		GameManager.GetInstance().SetSceneState(eSceneState.TransitionIn);
		// Keeps the screen awake during the credits; OnDestroy restores the system setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	private void OnDestroy()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	private void Update()
	{
		// Waits until GameVariables exists, then checks the last scene once.
		if (this.m_SetupAudio && GameVariables.GetInstance() != null)
		{
			this.m_SetupAudio = false;
			if (GameVariables.GetInstance().GetString(eGameVariable.LastSceneName) == "Room380Rooftop")
			{
				this.m_AudioState = CreditsAudio.eAudioState.GameEnding;
			}
		}
		if (this.m_AudioState != CreditsAudio.eAudioState.FromMainMenu && !AudioManager.GetInstance().IsBackgroundMusicPlaying())
		{
			Debug.Log("BG music stopped");
			// In the GameEnding state the lounge track plays next, and the state flips so that the
			// ending track follows it.
			if (this.m_AudioState == CreditsAudio.eAudioState.GameEnding)
			{
				Debug.Log("Play cabaret");
				this.m_LoungeSingerMusic.PlayOnDemand(0.5f);
				this.m_AudioState = CreditsAudio.eAudioState.LoungeSinger;
			}
			else if (this.m_AudioState == CreditsAudio.eAudioState.LoungeSinger)
			{
				this.m_GameEndingMusic.PlayOnDemand(0.5f);
				this.m_AudioState = CreditsAudio.eAudioState.GameEnding;
			}
		}
	}
}
