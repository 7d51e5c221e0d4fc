public enum eMapMenu
{
	TAXI,
	BLING,
	CULT,
	SCHLAG,
	HAMMER,
	BUFFY,
	HELIUM
}
