using UnityEngine;

public class JukeboxMenu : MonoBehaviour {

	
	private BarInteriorJukebox m_JukeboxScript;
	int songPlayed = 0;
	bool p1 ,p2, p3, p4 ,p5 ,p6 ,p7, p8, p9= false;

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
		m_JukeboxScript = js;
	}


	// 	SELECT OPTIONS
	// -------------------------------------
	private void PickSong(int songNumber) {
		m_JukeboxScript.PlaySelection(songNumber);
	}

	private void Song1() {
		PickSong(1);
		
		if (p1)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		p1 = true;
	}
	private void Song2(){
		PickSong(2);
		
		if (p2)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		p2 = true;
	}
	private void Song3(){
		PickSong(3);
		
		if (p3)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		p3 = true;
	}
	private void Song4(){
		PickSong(4);
		
		if (p4)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		p4 = true;
	}
	private void Song5(){
		PickSong(5);
		
		if (p5)
			return;
		
		p5 = true;
		
		songPlayed++;

		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
	}
	private void Song6(){
		PickSong(6);
		
		if (p6)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		p6 = true;
	}
	private void Song7(){
		PickSong(7);
		
		if (p7)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		p7 = true;
	}
	private void Song8(){
		PickSong(8);
		
		if (p8)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		p8 = true;
	}
	private void Song9(){
		PickSong(9);
		
		if (p9)
			return;
		
		songPlayed++;
		
		if (songPlayed == 9) 
			InGamePointsManager.instance.AddPoints(InGamePointsManager.eGamePoints.Play_every_song_on_Leftys_jukebox, 1000);
		
		p9 = true;
	}
}
