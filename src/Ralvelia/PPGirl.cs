namespace Ralvelia
{
	// the three girls; saved as p_girl_current
	public enum PPGirl
	{
		BLOSSOM = 0,
		BUBBLES = 1,
		BUTTERCUP = 2
	}
}
