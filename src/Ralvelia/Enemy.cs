using UnityEngine;

namespace Ralvelia
{
	// one robot or boss in the room
	public class Enemy
	{
		public const int NUM_PARTS = 7; // the draw code walks parts 0..6

		public RGame game;

		public bool alive;
		public EnemyType type;
		public int variant; // value given by the level file
		public Vector2 position;
		public float rotation;
		public float size;
		public int room_id; // object index in the level file

		public EnemyPart[] parts; // 0 thruster flame, 4 main body, 5 face, 6 boss-1 flame
		public int face_variant; // face tint 0..10

		public bool thrown;
		public float damage_flash;
		public bool damage_cold;
		public float spawn_fx;
		public bool invulnerable;

		// bosses
		public int boss; // 0 = not a boss
		public int stage;
		public bool b_mojo;
		public float b_ratio;
		public float b_offset;
		public float rot_body;
		public int b_tex;

		// turrets
		public bool turret;
		public float rot_fire;

		public string debug_text1 = "";
		public string debug_text2 = "";
		public string debug_text3 = "";

		public Enemy(RGame game)
		{
			this.game = game;
			parts = new EnemyPart[NUM_PARTS];
			for (int i = 0; i < NUM_PARTS; i++)
			{
				parts[i] = new EnemyPart();
			}
		}

		public void ApplyDamageExplosion(float dmg, Vector2 push, bool weapon)
		{
		}

		public void ApplyDamageLaser(Vector2 pos)
		{
		}
	}
}
