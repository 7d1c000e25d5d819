namespace Ralvelia
{
	// difficulty; indexes diff_string and the per-difficulty tables
	public enum DLevel
	{
		EASY = 0,
		NORMAL = 1,
		HARD = 2
	}
}
