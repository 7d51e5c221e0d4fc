/*
 * Runs the jukebox song menu: each of nine buttons asks the jukebox script to play its song and
 * counts songs played for the first time. When the ninth distinct song is played, 1000 points are
 * awarded once through InGamePointsManager. The panel slides in and out like the other menus,
 * pausing the game and showing the default pointer while it is open.
 */
using UnityEngine;

public class JukeboxMenu : MonoBehaviour {

	
	private BarInteriorJukebox m_JukeboxScript;
	/// <summary>
	/// Counts distinct songs played; replays never raise it, so it ends at 9 at most.
	/// </summary>
	int songPlayed = 0;
	/// <summary>
	/// One flag per song, set after that song is first counted.
	/// </summary>
	bool song1Played ,song2Played, song3Played, song4Played ,song5Played ,song6Played ,song7Played, song8Played, song9Played= false;

	void Awake()
	{
		FontManager.m_instance.setChildren(this.gameObject);
	}
	

	// 	CONFIGURATION
	// -------------------------------------
	void Start()
	{
		// Position it offscreen
		Vector3 offscreenPosition = new Vector3(0.0f, -30.0f, -46.0f);
		Vector3 onscreenPosition = new Vector3(0.0f, 0.0f, -46.0f);
		
		// Start the menu off-screen
		gameObject.transform.position = offscreenPosition;
		UIBistateInteractivePanel panel = gameObject.GetComponent<UIBistateInteractivePanel>();
		
		// Setup the onscreen to offscreen transition
		EZTransition anim = panel.Transitions.list[0];
		AnimParams param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
		param.easing = EZAnimation.EASING_TYPE.Linear;
		param.mode = EZAnimation.ANIM_MODE.From;
		param.vec = offscreenPosition;
		param.vec2 = onscreenPosition;
		anim.AddTransitionStartDelegate(TransitionStartDelegate);
		
		// Setup the offscreen to onscreen transition
		anim = panel.Transitions.list[2];
		param = anim.AddElement(EZAnimation.ANIM_TYPE.Position);
		param.easing = EZAnimation.EASING_TYPE.Linear;
		param.mode = EZAnimation.ANIM_MODE.From;
		param.vec = onscreenPosition;
		param.vec2 = offscreenPosition;
		anim.AddTransitionStartDelegate(TransitionStartDelegate);
		
		
		// Setup the standard transition SFX
		GameManager.GetInstance().SetupButtonTransitions(this.gameObject);
		GameManager.GetInstance().SetupButtonSFX(this.gameObject);
	}

	/// <summary>
	/// Showing the menu pauses the game and shows the default pointer; hiding it undoes both.
	/// </summary>
	private void TransitionStartDelegate(EZTransition transition)
	{
		// System
		if (transition.name == "Bring In Forward")
		{
			PlayerController.GetInstance().PauseGame(true);
			GameManager.GetInstance().ShowDefaultPointer(true);
		}
		else if (transition.name == "Dismiss Forward")
		{
			PlayerController.GetInstance().PauseGame(false);
			GameManager.GetInstance().ShowDefaultPointer(false);
		}
	}


	// 	SET UP
	// -------------------------------------
	public void SetJukeboxScript(BarInteriorJukebox js)
	{
		// Must be set before any song button is pressed, since PickSong calls straight into this
		// script.
		m_JukeboxScript = js;
	}


	// 	SELECT OPTIONS
	// -------------------------------------
	private void PickSong(int songNumber) {
		// songNumber runs from 1 to 9, one per button.
		m_JukeboxScript.PlaySelection(songNumber);
	}

	private void Song1() {
		// The song plays on every press, but only the first press is counted towards the award.
		PickSong(1);
		
		if (song1Played)
			return;
		
		songPlayed++;
		
		// The award fires on the press that makes the count 9, for example playing songs 1 to 8
		// and then 9 in any order; later presses cannot reach 9 again.
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		song1Played = true;
	}
	private void Song2(){
		PickSong(2);
		
		if (song2Played)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		song2Played = true;
	}
	private void Song3(){
		PickSong(3);
		
		if (song3Played)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		song3Played = true;
	}
	private void Song4(){
		PickSong(4);
		
		if (song4Played)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		song4Played = true;
	}
	private void Song5(){
		PickSong(5);
		
		if (song5Played)
			return;
		
		// Here the flag is set before counting, unlike the other songs, but the outcome is the
		// same because nothing between returns early.
		song5Played = true;
		
		songPlayed++;

		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
	}
	private void Song6(){
		PickSong(6);
		
		if (song6Played)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		song6Played = true;
	}
	private void Song7(){
		PickSong(7);
		
		if (song7Played)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		song7Played = true;
	}
	private void Song8(){
		PickSong(8);
		
		if (song8Played)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		song8Played = true;
	}
	private void Song9(){
		PickSong(9);
		
		if (song9Played)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		song9Played = true;
	}
}
