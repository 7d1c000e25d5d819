namespace Ralvelia
{
	// items of the PC options menu, in DrawPCOptionsMenu's order
	public enum OptionsPCOption
	{
		OPTPC_HELP = 0,
		OPTPC_SETTINGS = 1,
		OPTPC_ACHIEVEMENTS = 2,
		OPTPC_CONTROLS = 3,
		OPTPC_GRAPHICS = 4,
		OPTPC_QUIT = 5,
		OPTPC_CREDITS = 6
	}
}
