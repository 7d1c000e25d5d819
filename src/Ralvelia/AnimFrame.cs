using UnityEngine;

namespace Ralvelia
{
	// one pose of an animation: its parts, drawn back to front
	public class AnimFrame
	{
		public int num_parts;
		public AnimPart[] parts;

		public AnimFrame(int num_parts)
		{
			this.num_parts = num_parts;
			parts = new AnimPart[num_parts];
		}
	}
}
