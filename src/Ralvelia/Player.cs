using UnityEngine;

namespace Ralvelia
{
	// the girl the player controls: position, stats, upgrades and draw state
	public class Player
	{
		public RGame game;

		public bool alive;
		public bool dead;

		public Vector2 position;
		public float rotation;
		public float size;
		public float draw_size;
		public bool facing_right;
		public int anim_frame_out; // index into anim_sets[0].frames

		public PPGirl girl;
		public bool blossom_unlocked;
		public bool bubbles_unlocked;

		public int[] upgrade_level; // indexed by PPGUpgrade, saved as PU0..PU10
		public int[] weapon_level; // indexed by PPGWeapon.ENERGY/LASER/GIRL
		public int weapon_current; // a PPGWeapon firing mode
		public float weapon_flash;

		public bool[] booster_got; // indexed by PPGBooster
		public bool[] booster_active;
		public int booster_max;

		public float hit_points;
		public float hp_max;
		public float power_points;
		public float pp_max;
		public float health_flash;
		public float power_flash;

		public bool invulnerable;
		public bool invisible;
		public bool shield;

		public float charge_beam;
		public Vector2 charge_pos;
		public Vector2 charge_pos2;
		public float spawn_fx;

		public Color C_trail1;
		public Color C_trail2;

		public string debug_text1 = "";
		public string debug_text2 = "";
		public string debug_text3 = "";

		public Player(RGame game)
		{
			this.game = game;

			upgrade_level = new int[11];
			weapon_level = new int[3];
			booster_got = new bool[5];
			booster_active = new bool[5];

			// the HUD divides by these, so they start non-zero
			hp_max = 100f;
			pp_max = 100f;
			hit_points = hp_max;
			power_points = pp_max;
			booster_max = 1;
		}

		public void Create(Vector2 pos, bool b, bool from_save)
		{
		}

		public void DoorSpawn(Vector2 pos, bool face_right)
		{
		}

		public void Update()
		{
		}

		public bool CanFly()
		{
			return upgrade_level[PPGUpgrade.ABILITY_FLY] > 0;
		}

		public void ApplyDamageExplosion(float dmg, Vector2 push)
		{
		}

		public void ApplyDamageLaser(Vector2 pos)
		{
		}

		public int BoosterCollected()
		{
			return 0;
		}

		public int HealthCollected()
		{
			return 0;
		}

		public int PowerCollected()
		{
			return 0;
		}

		// number of boosters switched on
		public int BoostersActive()
		{
			int n = 0;
			for (int i = 0; i < booster_active.Length; i++)
			{
				if (booster_active[i])
				{
					n++;
				}
			}
			return n;
		}
	}
}
