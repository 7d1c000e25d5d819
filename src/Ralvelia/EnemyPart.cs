using UnityEngine;

namespace Ralvelia
{
	// one sprite of an enemy's body (atlas 5), drawn at the enemy's position
	public class EnemyPart
	{
		public bool used;
		public float sx;
		public float sy;
		public float rot;
		public Color c;
		public int idx; // atlas-5 entry
	}
}
