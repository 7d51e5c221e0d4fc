/// <summary>
/// Four possible speakers of a text line; Narrator is the zero default.
/// </summary>
public enum eTextSpeaker
{
	Narrator,
	Larry,
	ThisNPC,
	OtherNPC
}
