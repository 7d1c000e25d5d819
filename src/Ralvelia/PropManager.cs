/*
 * Keeps a fixed pool of 64 props allocated once and reused. CreateProp takes the first slot that
 * is not alive, resets its fields and calls Create with the slot index, which it also returns.
 * Update steps only alive props. DestroyAll marks every slot dead and takes each prop's body out
 * of the game's physics world.
 */
using UnityEngine;

namespace Ralvelia
{
	// pool of the room's props
	public class PropManager
	{
		public const int MAX_PROPS = 64;

		public RGame game;
		public Prop[] prop;

		public PropManager(RGame game)
		{
			this.game = game;
			prop = new Prop[MAX_PROPS];
			for (int i = 0; i < MAX_PROPS; i++)
			{
				prop[i] = new Prop(game);
			}
		}

		// takes the first free slot; returns its index, or -1 if the pool is full; no prop reads the level's variant
		public int CreateProp(Vector2 pos, PropType t, int variant)
		{
			for (int i = 0; i < MAX_PROPS; i++)
			{
				if (prop[i].alive)
				{
					continue;
				}

				// Every field is reset here because the Prop object is reused and would otherwise
				// keep the values of the prop that last held this slot.
				Prop p = prop[i];
				p.type = t;
				p.position = pos;
				p.original_pos = pos;
				p.rotation = 0f;
				p.size = 0f;
				p.size_tall = 0f;
				p.color = Color.white;
				p.room_id = -1;
				p.damage_flash = 0f;
				p.damage_cold = false;
				p.dying = false;
				p.gone = false;
				p.flicker = 0f;
				p.laser_timer = 0f;
				p.trigger_anim = 0f;
				p.can_be_triggered = false;
				p.was_triggered = false;
				p.debug_text1 = "";
				p.debug_text2 = "";
				p.debug_text3 = "";

				p.alive = true;
				// The slot index passed here is the same value this method returns.
				p.Create(i);
				return i;
			}
			return -1;
		}

		public void Update()
		{
			for (int i = 0; i < MAX_PROPS; i++)
			{
				if (prop[i].alive)
				{
					prop[i].Update();
				}
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_PROPS; i++)
			{
				prop[i].alive = false;
				// Setting body to null after removing it means a second DestroyAll skips that prop
				// instead of removing its body again.
				if (prop[i].body != null)
				{
					game.phys_world.RemoveBody(prop[i].body);
					prop[i].body = null;
				}
			}
		}
	}
}
