namespace Ralvelia
{
	// items of the options menu, in DrawOptionsMenu's order
	public enum OptionsOption
	{
		OPT_HELP = 0,
		OPT_LEADERBOARD = 1,
		OPT_SETTINGS = 2,
		OPT_RATE = 3,
		OPT_ACHIEVEMENTS = 4,
		OPT_QUIT = 5,
		OPT_TERMS = 6,
		OPT_PRIVACY = 7,
		OPT_CREDITS = 8
	}
}
