namespace Ralvelia
{
	// where a string is anchored on its position
	public enum StringOffset
	{
		LEFT,
		CENTER,
		RIGHT
	}
}
