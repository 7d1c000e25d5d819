using UnityEngine;

namespace Ralvelia
{
	// tag put in a fixture's UserData so hits reach their object
	public class PhysicsUserData
	{
		public int obj_type; // 1 prop, 3 enemy, 4 player
		public int obj_num; // index in its manager
	}
}
