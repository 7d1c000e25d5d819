using UnityEngine;

namespace Ralvelia
{
	// pool of projectiles
	public class ProjectileManager
	{
		public const int MAX_PROJS = 128;

		public RGame game;
		public Projectile[] proj;

		public ProjectileManager(RGame game)
		{
			this.game = game;
			proj = new Projectile[MAX_PROJS];
			for (int i = 0; i < MAX_PROJS; i++)
			{
				proj[i] = new Projectile(game);
			}
		}

		public void Update()
		{
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_PROJS; i++)
			{
				proj[i].alive = false;
			}
		}
	}
}
