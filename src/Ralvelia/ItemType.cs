namespace Ralvelia
{
	// item kinds in the level files
	public enum ItemType
	{
		DOOR = 0,
		HEALTH_UP = 1,
		POWER_UP = 2,
		BOOSTER = 3,
		UPGRADE = 4,
		COLLECTIBLE_POWER = 5,
		CONSOLE = 6,
		COLLECTIBLE_HEALTH = 7,
		COLLECTIBLE_BOOSTER = 8,
		CB_POSSIBLE = 9,
		QUEST2_KEY = 10,
		MAX_ENERGY_CELL = 11,
		TRAP = 12 // the room's trap: touching it locks the doors and brings its robot (sub_type: EnemyType)
	}
}
