public enum eAudioType
{
	BackgroundMusic,
	Ambiance
}
