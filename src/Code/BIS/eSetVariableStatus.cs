/// <summary>
/// Kinds of variable change, grouped by value type; NotApplicable is the zero default.
/// </summary>
public enum eSetVariableStatus
{
	NotApplicable,
	SetBoolToTrue,
	SetBoolToFalse,
	AddToInteger,
	SetString,
	SetInteger,
	SetFloat
}
