/*
 * Four shot kinds, each setting a projectile's look, hit handling and side.
 */
namespace Ralvelia
{
	// shot kinds
	public enum ProjectileType
	{
		PLAYER_LASER,
		PLAYER_FREEZE,
		PLAYER_MISSILE,
		/// <summary>
		/// The only kind created hostile; robot grenades use it too.
		/// </summary>
		ENEMY_MISSILE
	}
}
