namespace Ralvelia
{
	// command prompts; the value is counter1, which DrawCommandPrompt switches on
	public enum CmdPrompt
	{
		DASH = 0,
		PUNCH = 1,
		PUNCH_LR = 2,
		CHARGE = 3,
		WEAPON = 4,
		GIRL = 5,
		PAUSE = 6
	}
}
