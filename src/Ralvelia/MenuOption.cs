namespace Ralvelia
{
	// single-item menus (credits)
	public enum MenuOption
	{
		M_OPTION0 = 0
	}
}
