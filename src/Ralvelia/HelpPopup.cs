namespace Ralvelia
{
	// one-time help popups; the value indexes help_done[12] and is saved as HP#
	public enum HelpPopup
	{
		HELP_GIRL = 0,
		HELP_GRENADE = 1,
		HELP_MAP = 2
	}
}
