/*
 * Fixed slots in the player's upgrade_level array; Player mostly treats each slot as a level where
 * zero means not gained yet.
 */
namespace Ralvelia
{
	// abilities; index player.upgrade_level[11], saved as PU#
	public static class PPGUpgrade
	{
		public const int ABILITY_PUNCH = 0;
		/// <summary>
		/// Any level above zero turns off her gravity and lets the stick move her up and down.
		/// </summary>
		public const int ABILITY_FLY = 1;
		public const int ABILITY_CHARGE = 2;
		public const int ABILITY_BASH = 3;
		public const int ABILITY_MAP = 4;
		public const int ABILITY_DASH = 5;
		public const int ABILITY_EXPLODE_ROBOTS = 6;
		public const int ABILITY_DASH_DEFLECT = 7;
		public const int ABILITY_PUNCH_DEFLECT = 8;
		/// <summary>
		/// Each level adds a quarter of the base in SetMaxima: level 2 gives 100 × (2 + 4) × 0.25 =
		/// 150.
		/// </summary>
		public const int RESTORE_HP = 9;
		public const int RESTORE_POWER = 10;
	}
}
