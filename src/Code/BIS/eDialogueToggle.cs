public enum eDialogueToggle
{
	VoicedSubtitles,
	SubtitlesOnly,
	VoiceOnly
}
