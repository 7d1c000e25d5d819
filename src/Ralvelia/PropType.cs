namespace Ralvelia
{
	// prop kinds in the level files
	public enum PropType
	{
		CRATE = 0,
		LIGHT_BLOCK = 1,
		ICE_BLOCK = 2,
		HEAVY_BLOCK = 3,
		BARREL = 4,
		BLAST_SWITCH = 5,
		ENERGY_DOOR = 6,
		STEEL_DOOR = 7,
		AUTOLASER_DOOR = 8,
		AUTOLASER_FLASHING = 9
	}
}
