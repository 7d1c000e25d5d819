namespace Ralvelia
{
	// what an UPGRADE item gives; sub_type in the level files, names build text keys
	public enum UpgradeSubType
	{
		ABILITY_PUNCH = 0,
		ABILITY_FLY = 1,
		ABILITY_CHARGE = 2,
		ABILITY_BASH = 3,
		ABILITY_MAP = 4,
		ABILITY_DASH = 5,
		WEAPON_ENERGY = 6,
		WEAPON_LASER = 7,
		WEAPON_GIRL = 8,
		GIRL_BUBBLES = 9,
		GIRL_BLOSSOM = 10,
		ABILITY_PUNCH2 = 11,
		ABILITY_MAP2 = 12,
		ABILITY_EXPLODE_ROBOTS = 13,
		ABILITY_DASH_DEFLECT = 14,
		ABILITY_PUNCH_DEFLECT = 15
	}
}
