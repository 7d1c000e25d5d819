using System;
using UnityEngine;
using Ralvelia;
using Xunit;

namespace Ralvelia.Tests
{
	// rooms: a new game's room 00, walking, doors, flight, the pause map, and the rules they rest on
	public class RoomTests
	{
		static void Near(Vector2 expected, Vector2 actual, float tol = 0.05f)
		{
			Assert.True((expected - actual).magnitude < tol, "expected " + expected + ", got " + actual);
		}

		[Fact]
		public void NewGameLandsInRoom00AndWalksToTheWall()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Assert.Equal(0, g.room_num);
			Assert.Equal(4, g.tile_lf_manager.num_tiles);
			Assert.Equal(5, g.line_manager.num_lines);
			Assert.Equal("tiles_level1_2", g.url[5].renderer.material.mainTexture.name);
			Near(new Vector2(-60f, 48.75f), g.player.position); // fell from the console onto the floor

			h.Hold(30, KeyCode.RightArrow);
			Assert.True(g.player.position.x > -51f && g.player.facing_right);
			h.Hold(180, KeyCode.LeftArrow);
			Assert.Equal(-98.75f, g.player.position.x, 2); // the wall line
			Assert.False(g.player.facing_right);
			Assert.True(g.player.anim_frame_out == 1 || g.player.anim_frame_out == 2); // walking
			h.Frames(2);
			Assert.Equal(0, g.player.anim_frame_out);
		}

		[Fact]
		public void DoorsLeadToTheNextRoomAndBackAndALockedDoorKeepsHerIn()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			h.WalkInto(1, KeyCode.RightArrow);
			Near(new Vector2(-92.5f, 48.75f), g.player.position); // inside the door back to 00
			Assert.True(g.map_room[0].visited && g.map_room[1].visited && !g.map_room[6].visited);

			h.WalkInto(0, KeyCode.LeftArrow);
			Near(new Vector2(92.5f, 48.75f), g.player.position); // inside the door to 01

			g.room_locked = true;
			h.Hold(60, KeyCode.RightArrow);
			Assert.Equal(0, g.room_num);
			Assert.False(g.room_goto_next);
			Assert.True(g.player.position.x < 99f);
		}

		[Fact]
		public void WithFlightSheFliesUpAndDownButNotAboveTheSky()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			g.player.upgrade_level[PPGUpgrade.ABILITY_FLY] = 1; // as the upgrade item gives it
			h.Hold(60, KeyCode.UpArrow);
			Near(new Vector2(-60f, 48.75f - 20f), g.player.position, 0.5f); // 20 a second
			Assert.Equal(3, g.player.anim_frame_out);
			h.Hold(30, KeyCode.DownArrow);
			Near(new Vector2(-60f, 48.75f - 10f), g.player.position, 0.5f);

			g.PrepareForNextRoom(58);
			h.Frames(60);
			Assert.True(g.room_sky && g.line_manager.has_sky);
			h.Hold(300, KeyCode.UpArrow);
			Assert.InRange(g.player.position.y, -50f + g.player.size - 0.5f, -50f + g.player.size); // the sky line, no body
		}

		[Fact]
		public void PauseMapDrawsTheVisitedRoomsAroundHer()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			h.WalkInto(1, KeyCode.RightArrow);
			g.player.upgrade_level[PPGUpgrade.ABILITY_MAP] = 1; // as the map upgrade gives it
			h.Frames(1, KeyCode.Escape);
			h.Frames(60);
			Assert.True(g.paused);
			Assert.Equal(0, g.pause_submenu);

			// centred on room 01 (map scale 0.75): 00 to its left, her icon at her place in 01
			UnityRenderLayer map = g.url[16];
			Assert.Equal(new Vector2(-150f, 0f), g.map_center);
			Assert.True(HasQuadAt(map, Vector2.zero));
			Assert.True(HasQuadAt(map, new Vector2(-150f, 0f)));
			Assert.True(HasQuadAt(map, (g.map_room[1].center + g.player.position) * 0.75f + g.map_center));
			Assert.False(HasQuadAt(map, new Vector2(150f, 0f))); // room 06 not seen

			h.Hold(30, KeyCode.LeftArrow);
			Assert.Equal(0f, g.map_center.x, 2); // the stick scrolls the map
		}

		// a quad of the layer centred at p (UI space, y down; vertices keep -y)
		static bool HasQuadAt(UnityRenderLayer layer, Vector2 p)
		{
			for (int q = 0; q < layer.quads_drawn; q++)
			{
				Vector3 c = (layer.MXvertices[q * 4] + layer.MXvertices[q * 4 + 2]) * 0.5f;
				if (Mathf.Abs(c.x - p.x) < 0.1f && Mathf.Abs(-c.y - p.y) < 0.1f)
					return true;
			}
			return false;
		}

		[Fact]
		public void ARoomsFarBackgroundLayerGetsItsTileset()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			g.PrepareForNextRoom(3); // the room with a background-2 layer
			h.Frames(60);
			Assert.Equal(0, g.level_bg2_idx);
			Assert.True(g.tile_bg2_manager.num_tiles > 0);
			Assert.Equal("tiles_bg2_2", g.url[1].renderer.material.mainTexture.name);
		}

		[Fact]
		public void AMissingLevelFileLogsAndTheGameGoesOn()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			string log = "";
			Action<string> add = s => log += s + "\n";
			EngineHost.Logged += add;
			g.PrepareForNextRoom(92); // no such file
			h.Frames(60);
			EngineHost.Logged -= add;
			Assert.Contains("LEVEL NOT FOUND: PPG_Level_92", log);
			Assert.Equal(RGame.GameState.GS_GAMEPLAY, g.game_state);
			Assert.Equal(1, g.sub_state);
		}

		[Fact]
		public void TheMapPlacesEachRoomByItsDoors()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			// centre = parent centre + parent's door to it - its door to the parent (x on the side walls)
			Assert.Equal(new Vector2(200f, 0f), g.map_room[1].center);
			Assert.Equal(new Vector2(400f, 0f), g.map_room[6].center); // two door pairs, the last decides
			Assert.Equal(new Vector2(-200f, -77f), g.map_room[58].center); // high door of 00 (-30), low door of 58 (47)
			Assert.Equal(new Vector2(2000f, -100f), g.map_room[12].center); // up the two-row room 11, by its upper door
			Assert.True(g.map_room[0].save && !g.map_room[0].boss && g.map_room[3].boss && g.map_room[95].boss);
			Assert.False(g.map_room[92].alive);

			// Blossom's room 03 is the only way on: taken as placed, the map stops there
			g.ResetWorld();
			g.map_room[3].alive = true;
			g.CreateMaps();
			Assert.True(g.map_room[58].alive);
			Assert.False(g.map_room[4].alive || g.map_room[56].alive || g.map_room[64].alive || g.map_room[95].alive);

			// quest 2: warp doors place no room; 03 comes through 02
			g.quest2 = true;
			g.ResetWorld();
			g.CreateMaps();
			Assert.True(g.map_room[0].door_warp[1] && g.map_room[0].door_id[1] == 3);
			Assert.Equal(1, g.map_room[1].door_keys[1]);
			Assert.Equal(new Vector2(600f, 0f), g.map_room[3].center);
		}

		[Fact]
		public void DoorsDecodeAltDoorsKeysAndWarps()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			g.PrepareForNextRoom(1);
			h.Frames(60);
			g.PrepareForNextRoom(6);
			h.Frames(60);
			// flying from 06's low door into its upper door to 01 (marked 1, alt) she comes out of 01's upper door to 06
			g.player.upgrade_level[PPGUpgrade.ABILITY_FLY] = 1;
			h.Hold(232, KeyCode.UpArrow);
			h.Hold(30, KeyCode.LeftArrow);
			Assert.Equal(1, g.room_num);
			Assert.True(g.alt_door);
			h.Frames(30);
			Near(new Vector2(92.5f, -30f), g.player.position);

			// quest 2: a door value is the keys it needs, above NUM_QUEST_KEYS (10) a warp needing value - 11
			g.quest2 = true;
			ItemManager im = g.item_manager;
			Item key1 = im.item[im.CreateItem(new Vector2(500f, 0f), ItemType.DOOR, 3f, 1, 2)];
			Item warp0 = im.item[im.CreateItem(new Vector2(500f, 0f), ItemType.DOOR, 3f, 11, 2)];
			Item warp2 = im.item[im.CreateItem(new Vector2(500f, 0f), ItemType.DOOR, 3f, 13, 2)];
			Assert.True(key1.keys == 1 && !key1.warp);
			Assert.True(warp0.keys == 0 && warp0.warp);
			Assert.True(warp2.keys == 2 && warp2.warp);
			g.num_keys = 0;
			im.Update();
			Assert.True(key1.body.Enabled && !warp0.body.Enabled); // locked: the panel stops her
			g.num_keys = 2;
			im.Update();
			Assert.False(key1.body.Enabled || warp2.body.Enabled);
		}

		[Fact]
		public void LoadLevelWidensTheBordersByTenAndTheCameraStaysInside()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			// file: top -50, bottom 50, left -100, right 100
			Assert.Equal(new[] { -60, 60, -110, 110 }, new[] { g.lvl_border_top, g.lvl_border_bottom, g.lvl_border_left, g.lvl_border_right });
			Assert.Equal(new[] { 0, 0, 110, 60 }, new[] { g.lvl_mid_x, g.lvl_mid_y, g.lvl_width_half, g.lvl_height_half });

			h.Hold(120, KeyCode.LeftArrow);
			GameCamera cam = g.game_camera;
			Assert.Equal(-110f, cam.border_tl.x, 2); // held at the left border
			Assert.True(cam.border_br.y <= 60.01f);
			Assert.True(g.OnScreen(g.player.position, 0f));
		}
	}
}
