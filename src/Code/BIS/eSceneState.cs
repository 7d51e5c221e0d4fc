/// <summary>
/// Scene phase: Normal, or a transition in or out; Normal is default.
/// </summary>
public enum eSceneState
{
	Normal,
	TransitionIn,
	TransitionOut
}
