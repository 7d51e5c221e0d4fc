public enum eCheckVariableStatus
{
	NotApplicable,
	BoolIsTrue,
	BoolIsFalse,
	IntEquals,
	IntNotEquals,
	IntGreaterThan,
	IntLessThan,
	StringEquals,
	StringNotEquals
}
