namespace Ralvelia
{
	// object kinds in the level files
	public enum EditorObjectType
	{
		DOOR = 0,
		PROP = 1,
		ITEM = 2,
		ENEMY = 3
	}
}
