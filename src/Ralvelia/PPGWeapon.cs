namespace Ralvelia
{
	// weapons (0..2 index weapon_level) and firing modes (0..4 index variety_weapon_kills)
	public static class PPGWeapon
	{
		public const int ENERGY = 0;
		public const int LASER = 1;
		public const int GIRL = 2;

		public const int ENERGY_BLAST = 0;
		public const int EYE_LASER = 1;
		public const int GIRL_FIREBALL = 2;
		public const int GIRL_WAVE = 3;
		public const int GIRL_FREEZE = 4;
	}
}
