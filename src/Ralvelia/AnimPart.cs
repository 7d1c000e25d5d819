using UnityEngine;

namespace Ralvelia
{
	// one sprite of an animation frame, placed relative to the figure's centre
	public class AnimPart
	{
		public int atlas_index; // sprite in the current girl atlas, also the pivot index
		public int darken; // index into RGame.C_darken, 0 = full brightness
		public bool flip; // swaps the sprite's top and bottom rows
		public bool hair; // drawn only for Blossom
		public Vector2 pos; // attachment point, in units of the draw scale (y down)
		public Vector2 scl; // half-extent, in units of the draw scale
		public float rot; // radians, added to the figure's rotation
	}
}
