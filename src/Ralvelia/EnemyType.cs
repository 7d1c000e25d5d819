namespace Ralvelia
{
	// enemy kinds in the level files, named after their parts in AtlasIndex15
	public enum EnemyType
	{
		HOPPER = 0,
		BLADE = 1,
		COWARD = 2,
		MINE = 3,
		CANNON = 4,
		BOMBER = 5,
		TOSSER = 6,
		BLASTER = 7,
		JUMPER = 8,
		TANK = 9,
		VMISSILE = 10,
		RINGER = 11,
		BOUNCER = 12,
		DROPPER = 13,
		BOSS1 = 14,
		BOSS2 = 15,
		BOSS3 = 16,
		BOSS4 = 17
	}
}
