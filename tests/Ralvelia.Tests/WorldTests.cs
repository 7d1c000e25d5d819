using System;
using UnityEngine;
using Ralvelia;
using Xunit;

namespace Ralvelia.Tests
{
	// the whole world: the bosses in their order, a slot's percent, and the counts kept over all rooms
	public class WorldTests
	{
		// into room r (from wherever she is) with its robots wrecked; a first visit to 95 plays its movie first
		static void Enter(GameHost h, int r)
		{
			h.game.PrepareForNextRoom(r);
			h.Frames(60);
			if (h.game.next_game_state == RGame.GameState.GS_MOVIE || h.game.game_state == RGame.GameState.GS_MOVIE)
			{
				h.RunUntil(RGame.GameState.GS_MOVIE, 120);
				h.SkipMovies();
			}
			h.Frames(30);
		}

		[Fact]
		public void BlossomBubblesAndTheMapComeFromTheirBossesInOrder()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Player p = g.player;
			int[] rooms = { 3, 56, 64 };
			for (int i = 0; i < rooms.Length; i++)
			{
				Enter(h, rooms[i]);
				Enemy boss = Array.Find(g.enemy_manager.enemy, e => e.alive && e.boss > 0);
				boss.ApplyDamageExplosion(boss.hp_max, Vector2.zero, false);
				Assert.Equal(i + 1, g.movie_num);
				Assert.False(g.ui_manager.TypeExists(UIElementType.TRAP_END)); // a boss room
				h.RunUntil(RGame.GameState.GS_MOVIE, 120);
				h.SkipMovies();
				h.Frames(30);
				Assert.Equal(rooms[i], g.room_num); // reloaded from the save made before the movie
			}
			Assert.True(p.blossom_unlocked && p.bubbles_unlocked);
			Assert.Equal(3, g.save_slots[g.cur_slot].p_girl_max);
			h.Frames(2, KeyCode.A);
			Assert.Equal(PPGirl.BUBBLES, p.girl);
			Assert.Equal(1, p.upgrade_level[PPGUpgrade.ABILITY_MAP]);

			h.Frames(1, KeyCode.Escape); // the pause screen's map tab draws the rooms seen
			h.Frames(60);
			Assert.Equal(0, g.pause_submenu);
			Assert.True(g.url[16].quads_drawn > 20);
			Assert.Equal(-g.map_room[64].center * 0.75f, g.map_center);
		}

		[Fact]
		public void ASlotsPercentRisesAsRoomsAreVisitedAndCleared()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Assert.Equal("1.1%", g.GetSaveSlotPercent(0)); // room 00: (1 + 1) / 93 * 50
			h.WalkInto(1, KeyCode.RightArrow);
			foreach (Enemy e in g.enemy_manager.enemy)
				if (e.alive) e.ApplyDamageExplosion(1000f, Vector2.zero, false);
			h.WalkInto(0, KeyCode.LeftArrow);
			for (int i = 0; i < 600 && g.num_saves < 2; i++)
				h.Hold(1, KeyCode.LeftArrow); // onto the console

			h.Frames(1, KeyCode.Escape); // pause, exit, and the Load screen
			h.Frames(30);
			h.Frames(30, KeyCode.Q);
			h.Frames(1, KeyCode.Return);
			h.RunUntil(RGame.GameState.GS_MAIN_MENU);
			h.Frames(30);
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_LOAD_SLOTS);
			Assert.Equal("2.2%", g.GetSaveSlotPercent(0));
		}

		[Fact]
		public void EveryRoomVisitedAndEveryPowerPieceTakenCompleteTheirAchievements()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Player p = g.player;
			p.upgrade_level[PPGUpgrade.ABILITY_FLY] = 1; // as the fly upgrade gives it
			for (int r = 0; r < RGame.MAX_ROOMS; r++)
			{
				if (!g.map_room[r].alive)
					continue;
				Enter(h, r);
				foreach (Enemy e in g.enemy_manager.enemy)
					if (e.alive && e.boss == 0) e.ApplyDamageExplosion(1000f, Vector2.zero, false);
				p.hit_points = p.hp_max;
				Item piece;
				while ((piece = g.item_manager.GetItemByType(ItemType.COLLECTIBLE_POWER)) != null)
				{
					// up over the props, across, and down onto it
					for (int i = 0; i < 300 && p.position.y > 20f; i++) h.Hold(1, KeyCode.UpArrow);
					KeyCode side = piece.position.x > p.position.x ? KeyCode.RightArrow : KeyCode.LeftArrow;
					for (int i = 0; i < 900 && Mathf.Abs(piece.position.x - p.position.x) > 0.5f; i++) h.Hold(1, side);
					for (int i = 0; i < 300 && piece.alive; i++) h.Hold(1, KeyCode.DownArrow);
					Assert.False(piece.alive, "room " + r + " piece " + piece.position + " her " + p.position);
				}
			}
			Assert.Equal(RGame.NUM_ROOMS, g.map_visit_count);
			Assert.Equal(16, p.PowerCollected());
			Assert.True(g.achieve_manager.achieve_complete[11] && g.achieve_manager.achieve_complete[13]);
		}
	}
}
