/*
 * Plays whole games through GameHost from a new game, by holding keys, moving between rooms with
 * PrepareForNextRoom, or calling game methods directly, and then checks the player, the item and
 * enemy pools and the UI for what each pickup, trap, boss, booster and quest step leaves behind.
 * WalkTo and Alive are the shared helpers: one holds a direction key a frame at a time until the
 * player crosses an x position, the other counts live items of a type. Most tests enter a room,
 * let it run about sixty frames, act, then assert. One test starts a second host on the same data
 * folder to read back what the first wrote.
 */
using System;
using UnityEngine;
using Ralvelia;
using Xunit;

namespace Ralvelia.Tests
{
	// pickups and progress: items, upgrades, boosters, traps, bosses, quest 2, achievements, the pause
	// screen, and the rules they rest on
	public class PickupTests
	{
		// walks with the key held until she is past x (or max frames)
		static void WalkTo(GameHost h, float x, KeyCode key, int max = 600)
		{
			Player p = h.game.player;
			// The key picks the test: RightArrow walks until x reaches the target, any other key
			// until x falls to it, e.g. WalkTo(h, -69f, LeftArrow) from x 0 holds left until x <=
			// -69. After max frames it stops even if the target was never reached, and the asserts
			// that follow catch that.
			for (int i = 0; i < max && (key == KeyCode.RightArrow ? p.position.x < x : p.position.x > x); i++)
				h.Hold(1, key);
		}

		/// <summary>
		/// Counts pool slots that are both alive and of type t, so a pickup that was taken and not
		/// respawned counts zero.
		/// </summary>
		static int Alive(RGame g, ItemType t)
		{
			int n = 0;
			foreach (Item it in g.item_manager.item)
				if (it.alive && it.type == t) n++;
			return n;
		}

		[Fact]
		public void PauseShowsStatusAndBoostersAndExitWithConfirmGoesToTheMainMenu()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			// One frame of Escape opens the pause, and the thirty frames after it let the menu
			// settle before the next key.
			h.Frames(1, KeyCode.Escape);
			h.Frames(30);
			Assert.True(g.paused && g.ui_manager.TypeExists(UIElementType.PAUSE_MENU_BG));
			// Each S press moves pause_submenu on by one: 0 to 1 (status), then 1 to 2 (boosters).
			h.Frames(30, KeyCode.S);
			Assert.Equal(1, g.pause_submenu);
			Assert.True(g.ui_manager.TypeExists(UIElementType.PAUSE_STATUS));
			h.Frames(30, KeyCode.S);
			Assert.Equal(2, g.pause_submenu);
			Assert.True(g.ui_manager.TypeExists(UIElementType.PAUSE_BOOSTS));
			h.Frames(30, KeyCode.Escape); // continue
			Assert.False(g.paused);

			h.Frames(1, KeyCode.Escape);
			h.Frames(30);
			// Q from the pause opens its confirm box, and Return there leaves for the main menu
			// with the pause cleared.
			h.Frames(30, KeyCode.Q);
			Assert.True(g.ui_manager.TypeExists(UIElementType.PAUSE_CONFIRM));
			h.Frames(1, KeyCode.Return); // exit
			h.RunUntil(RGame.GameState.GS_MAIN_MENU);
			Assert.False(g.paused);
		}

		[Fact]
		public void SelectBoosterTurnsOwnedOnesOnAndOffWithinBoosterMax()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Player p = g.player;
			p.booster_got[0] = true;
			p.booster_got[1] = true;
			// Only boosters marked in booster_got can be turned on, so index 2 stays off.
			g.SelectBooster(2); // not found yet
			Assert.False(p.booster_active[2]);
			g.SelectBooster(0);
			g.SelectBooster(1); // one slot: refused
			Assert.True(p.booster_active[0] && !p.booster_active[1]);
			// Raising booster_max to 2 lets the second one on, and selecting an active booster
			// turns it off again.
			p.booster_max = 2;
			g.SelectBooster(1);
			Assert.Equal(2, p.BoostersActive());
			g.SelectBooster(0); // off again
			Assert.True(!p.booster_active[0] && p.booster_active[1]);
		}

		[Fact]
		public void EachPieceCountsOnceWithItsPopupRaisesItsMaximumAndLeavesTheMap()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Player p = g.player;
			// coll_health 3 plus the piece taken here makes 4, and the fourth raises hp_max from
			// 100 to 125.
			p.upgrade_level[PPGUpgrade.ABILITY_FLY] = 1; // over room 01's crate, as the fly upgrade gives it
			p.coll_health = 3; // as three earlier pieces
			g.PrepareForNextRoom(1);
			h.Frames(60);
			Assert.True(g.map_room[1].has_items);
			// Fly up over the crate, walk right to x -20, drop down, then walk on to x 1, where
			// the health piece lies.
			h.Hold(40, KeyCode.UpArrow);
			WalkTo(h, -20f, KeyCode.RightArrow);
			h.Hold(60, KeyCode.DownArrow);
			WalkTo(h, 1f, KeyCode.RightArrow);
			Assert.Equal(4, p.HealthCollected());
			Assert.Equal(125f, p.hp_max); // every 4th a quarter more, as the HUD's bar grows
			Assert.True(g.ui_manager.TypeExists(UIElementType.GOT_COLLECTIBLE_MAJOR));
			WalkTo(h, 11f, KeyCode.RightArrow);
			Assert.Equal(1, p.PowerCollected());
			Assert.True(g.ui_manager.TypeExists(UIElementType.GOT_COLLECTIBLE));

			// the first clear moves the booster piece to the room's CB_POSSIBLE marker
			foreach (Enemy e in g.enemy_manager.enemy)
				if (e.alive) e.ApplyDamageExplosion(1000f, Vector2.zero, false);
			Assert.True(g.ui_manager.TypeExists(UIElementType.BONUS_BOOSTER));
			Item piece = g.item_manager.GetItemByType(ItemType.COLLECTIBLE_BOOSTER);
			Assert.True(piece.cb_moved && piece.position == new Vector2(-70f, 20f));
			h.Hold(90, KeyCode.UpArrow);
			WalkTo(h, -69f, KeyCode.LeftArrow);
			Assert.Equal(1, p.BoosterCollected());
			Assert.False(g.map_room[1].has_items);
			// Room objects 9, 10 and 11 are the three pieces marked used, which is what the
			// re-entry below relies on.
			Assert.True(g.IsRoomObjectUsed(9) && g.IsRoomObjectUsed(10) && g.IsRoomObjectUsed(11));

			h.Hold(90, KeyCode.DownArrow);
			// Leaving to room 0 and coming back rebuilds room 1, and none of the three piece types
			// returns alive.
			h.WalkInto(0, KeyCode.LeftArrow);
			h.WalkInto(1, KeyCode.RightArrow);
			Assert.Equal(0, Alive(g, ItemType.COLLECTIBLE_HEALTH) + Alive(g, ItemType.COLLECTIBLE_POWER) + Alive(g, ItemType.COLLECTIBLE_BOOSTER));
			Assert.Equal(4, p.HealthCollected());
		}

		[Fact]
		public void RoomSixsTrapLocksTheDoorsUntilItsRobotIsWrecked()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			g.PrepareForNextRoom(1);
			h.Frames(60);
			g.PrepareForNextRoom(6);
			h.Frames(60);
			// Walking to x 40 in room 06 springs the trap, locks the room and brings in its one
			// live enemy, a HOPPER.
			WalkTo(h, 40f, KeyCode.RightArrow);
			Assert.True(g.room_locked);
			Assert.True(g.ui_manager.TypeExists(UIElementType.TRAP_START));
			Enemy robot = null;
			foreach (Enemy e in g.enemy_manager.enemy)
				if (e.alive) robot = e;
			Assert.Equal(EnemyType.HOPPER, robot.type);
			// Two seconds of holding right do not carry her out while room_locked is set.
			h.Hold(120, KeyCode.RightArrow);
			Assert.Equal(6, g.room_num); // the door stays shut

			robot.ApplyDamageExplosion(1000f, Vector2.zero, false);
			Assert.False(g.room_locked);
			Assert.True(g.ui_manager.TypeExists(UIElementType.TRAP_END));
			Assert.True(g.IsRoomObjectUsed(7));
			// Going to room 2 and back checks that the used trap object 7 leaves no TRAP item
			// alive.
			h.WalkInto(2, KeyCode.RightArrow);
			h.WalkInto(6, KeyCode.LeftArrow);
			Assert.Equal(0, Alive(g, ItemType.TRAP)); // done for good
		}

		// a trap's robot comes in with its spawn effect and is shielded until the effect ends
		[Fact]
		public void ATrapsRobotCantBeHurtWhileItsSpawnEffectPlays()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			// Clearing the pool first makes the trap's robot the only live enemy for the search
			// below.
			g.enemy_manager.DestroyAll();
			// The last argument is the enemy type the trap brings in, and placing it at the player
			// springs it on the next frame.
			g.item_manager.CreateItem(g.player.position, ItemType.TRAP, 0f, (int)EnemyType.HOPPER);
			h.Frames(1);
			Enemy robot = null;
			foreach (Enemy e in g.enemy_manager.enemy)
				if (e.alive) robot = e;
			Assert.True(g.room_locked && robot.spawn_fx > 0f);
			robot.ApplyDamageExplosion(10f, Vector2.zero, false);
			Assert.Equal(robot.hp_max, robot.hit_points);
			// Frames run until spawn_fx reaches zero, capped at 120, and only then does damage
			// lower hit_points.
			for (int i = 0; i < 120 && robot.spawn_fx > 0f; i++)
				h.Frames(1);
			robot.ApplyDamageExplosion(10f, Vector2.zero, false);
			Assert.True(robot.hit_points < robot.hp_max);
		}

		[Fact]
		public void TheFlightAchievementShowsItsBannerAndIsKeptAcrossARestart()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			string data = EngineHost.DataPath;
			g.PrepareForNextRoom(1);
			h.Frames(60);
			g.PrepareForNextRoom(6);
			h.Frames(60);
			// Walking to x 1 in room 06 completes achievement 0 and shows its banner.
			WalkTo(h, 1f, KeyCode.RightArrow);
			Assert.True(g.achieve_manager.achieve_complete[0]);
			Assert.True(g.ui_manager.TypeExists(UIElementType.ACHIEVEMENT_ADD));

			h.Frames(1, KeyCode.Escape); // pause, exit, main menu, quit: progress is written on the way out
			h.Frames(30);
			h.Frames(30, KeyCode.Q);
			h.Frames(1, KeyCode.Return);
			h.RunUntil(RGame.GameState.GS_MAIN_MENU);
			h.Frames(30);
			h.PressUntil(KeyCode.Q, RGame.GameState.GS_QUIT_CONFIRM);
			h.Frames(3);
			h.Frames(60, KeyCode.Return);
			Assert.True(EngineHost.QuitRequested);

			// A second host on the same data folder reads back the achievement written before the
			// quit.
			h = GameHost.Start(data);
			h.RunUntil(RGame.GameState.GS_MAIN_MENU, 900);
			Assert.True(h.game.achieve_manager.achieve_complete[0]);
		}

		[Fact]
		public void TheBossFightHasItsMeterAndItsDefeatGivesItsRewardMovieAndSave()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			g.PrepareForNextRoom(2);
			h.Frames(60);
			g.PrepareForNextRoom(3);
			h.Frames(60);
			Enemy boss = Array.Find(g.enemy_manager.enemy, e => e.alive && e.boss > 0);
			Assert.True(g.ui_manager.TypeExists(UIElementType.BOSS_METER));
			Assert.True(g.room_locked && g.item_manager.GetItemByType(ItemType.CONSOLE).boss_hidden);
			Assert.Equal(4, g.music_next_track); // the boss music
			// A quarter of the boss's hit points shows on the meter after one frame as boss_pct
			// 0.75.
			boss.ApplyDamageExplosion(boss.hp_max * 0.25f, Vector2.zero, false);
			h.Frames(1);
			Assert.Equal(0.75f, g.boss_pct, 2);

			// The killing blow sets movie_num to 1 and unlocks Blossom at once, and the save slot
			// already holds two girls before the movie starts.
			boss.ApplyDamageExplosion(boss.hp_max, Vector2.zero, false);
			Assert.Equal(1, g.movie_num);
			Assert.True(g.player.blossom_unlocked);
			Assert.Equal(2, g.save_slots[g.cur_slot].p_girl_max); // saved before the movie
			h.RunUntil(RGame.GameState.GS_MOVIE, 120);
			h.SkipMovies();
			h.Frames(30);
			Assert.True(g.ui_manager.TypeExists(UIElementType.GOT_UPGRADE)); // the reward message
			Assert.Equal(3, g.room_num);
			Assert.Null(Array.Find(g.enemy_manager.enemy, e => e.alive)); // beaten for good
			Assert.False(g.item_manager.GetItemByType(ItemType.CONSOLE).boss_hidden);
			Assert.True(g.player.blossom_unlocked);
			// Two frames of S switch to Blossom with no room change in between.
			h.Frames(2, KeyCode.S);
			Assert.Equal(PPGirl.BLOSSOM, g.player.girl); // usable at once
		}

		[Fact]
		public void EachBossGivesItsRewardAndMovie()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Player p = g.player;
			EnemyType[] types = { EnemyType.BOSS1, EnemyType.BOSS2, EnemyType.BOSS3, EnemyType.BOSS4 };
			int[] movies = { 1, 2, 3, 5 };
			for (int i = 0; i < types.Length; i++)
			{
				// sub_state is reset to 1 before each kill so that the defeat's move to 4 is seen
				// again.
				g.sub_state = 1;
				// Each boss is spawned 30 units right of the player; bosses 1 to 4 lead to movies
				// 1, 2, 3 and 5, and boss_pct returns to 0.
				Enemy boss = g.enemy_manager.enemy[g.enemy_manager.CreateEnemy(p.position + Vector2.right * 30f, types[i], 0, false)];
				boss.ApplyDamageExplosion(boss.hp_max, Vector2.zero, false);
				Assert.Equal(movies[i], g.movie_num);
				Assert.Equal(4, g.sub_state);
				Assert.Equal(0f, g.boss_pct);
			}
			Assert.True(p.blossom_unlocked && p.bubbles_unlocked);
			Assert.Equal(1, p.upgrade_level[BossReward.YELLOW]); // boss 2 raises the map
			Assert.True(g.beat_mojo && g.achieve_manager.achieve_complete[5]);
		}

		[Fact]
		public void UpgradesInRoom06GiveTheirAbilitiesAndWeaponsUsableAtOnce()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Player p = g.player;
			g.PrepareForNextRoom(1);
			h.Frames(60);
			g.PrepareForNextRoom(6);
			h.Frames(60);
			WalkTo(h, 21f, KeyCode.RightArrow); // dash, energy blast, flight, eye laser
			Assert.True(p.upgrade_level[PPGUpgrade.ABILITY_DASH] == 1 && p.CanFly());
			Assert.True(p.weapon_level[PPGWeapon.ENERGY] == 1 && p.weapon_level[PPGWeapon.LASER] == 1);
			Assert.True(g.ui_manager.TypeExists(UIElementType.GOT_UPGRADE));
			Assert.True(g.ui_manager.TypeExists(UIElementType.COMMAND_PROMPT));

			float y = p.position.y;
			h.Hold(30, KeyCode.UpArrow);
			Assert.True(p.position.y < y - 5f); // flies
			h.Frames(2, KeyCode.V);
			Assert.Equal(PPGWeapon.EYE_LASER, p.weapon_current);
			h.Frames(2, KeyCode.C);
			Assert.True(p.body.LinearVelocity.X > 40f); // dashes
		}

		[Fact]
		public void ABoosterFoundInRoom02IsTurnedOnInThePauseScreenAndHalvesDamage()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Player p = g.player;
			// Room 06 is visited first so that its upgrades are held before room 2.
			g.PrepareForNextRoom(1);
			h.Frames(60);
			g.PrepareForNextRoom(6);
			h.Frames(60);
			g.PrepareForNextRoom(2);
			h.Frames(60);
			foreach (Enemy e in g.enemy_manager.enemy)
				if (e.alive) e.ApplyDamageExplosion(1000f, Vector2.zero, false);
			WalkTo(h, 0f, KeyCode.RightArrow);
			Assert.True(p.booster_got[(int)PPGBooster.DAMAGE_PROTECTION] && g.highlight_boost);
			Assert.True(g.ui_manager.TypeExists(UIElementType.GOT_BOOSTER));
			Assert.False(p.booster_active[0]);

			h.Frames(1, KeyCode.Escape);
			h.Frames(30);
			// Two S presses reach the booster tab, and Return turns the first booster on.
			h.Frames(30, KeyCode.S);
			h.Frames(30, KeyCode.S); // the booster tab
			h.Frames(2, KeyCode.Return);
			Assert.True(p.booster_active[0]);
			h.Frames(30, KeyCode.Escape);
			Assert.False(g.paused);
			// With damage protection on, 20 damage costs 10, so 100 hit points drop to 90.
			p.ApplyDamageExplosion(20f, Vector2.zero);
			Assert.Equal(90f, p.hit_points);
		}

		[Fact]
		public void AfterTheFinalMovieQuest2UsesItsRoomsAndKeysAndTheLastKeyEndsIt()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			Assert.False(g.q2_unlocked);
			g.PrepareForNextRoom(3);
			h.Frames(60);
			g.PrepareForNextRoom(95); // its first entry plays movie 4
			h.RunUntil(RGame.GameState.GS_MOVIE, 120);
			h.SkipMovies();
			h.Frames(60);
			Enemy mojo = Array.Find(g.enemy_manager.enemy, e => e.alive && e.b_mojo);
			mojo.ApplyDamageExplosion(mojo.hp_max, Vector2.zero, false);
			Assert.False(g.ui_manager.TypeExists(UIElementType.TRAP_END)); // 95 is a boss room
			h.RunUntil(RGame.GameState.GS_MOVIE, 120);
			// Return is held ten frames at a time until the final movie ends, capped at 900
			// frames.
			for (int i = 0; i < 900 && g.game_state == RGame.GameState.GS_MOVIE; i += 10)
				h.Frames(10, KeyCode.Return);
			h.RunUntil(RGame.GameState.GS_MAIN_MENU);
			Assert.True(g.q2_unlocked);

			// the save made after the fight: at 95's console, the boss beaten for good
			h.Frames(3);
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_LOAD_SLOTS);
			h.Frames(3, KeyCode.DownArrow); // slot 1
			// Slot 1 holds the save made after the fight: room 95 at x -60, no live enemy, the
			// room unlocked.
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_GAMEPLAY);
			h.Frames(60);
			Assert.Equal(95, g.room_num);
			Assert.Equal(-60f, g.player.position.x, 1);
			Assert.Null(Array.Find(g.enemy_manager.enemy, e => e.alive));
			Assert.False(g.room_locked);
			h.Frames(1, KeyCode.Escape);
			h.Frames(30);
			h.Frames(30, KeyCode.Q);
			h.Frames(1, KeyCode.Return);
			h.RunUntil(RGame.GameState.GS_MAIN_MENU);

			h.Frames(3);
			// StartGame(true) begins quest 2, which opens on its intro (sub_state 8) until Return
			// lets play begin.
			h.StartGame(true);
			Assert.True(g.quest2);
			Assert.Equal(8, g.sub_state); // the quest's intro
			h.Frames(60, KeyCode.Return);
			Assert.Equal(1, g.sub_state);
			Assert.Equal(1, g.room_world); // Quest2/PPG_Level_00

			h.WalkInto(3, KeyCode.LeftArrow); // a warp door
			// The warp door's room holds five keys on the walk to x -75, and the way back through
			// room 1 brings the count to 9.
			WalkTo(h, -75f, KeyCode.LeftArrow); // five keys
			Assert.Equal(5, g.num_keys);
			Assert.True(g.ui_manager.TypeExists(UIElementType.GOT_KEY));
			h.WalkInto(0, KeyCode.RightArrow); // its warp back; four more keys
			h.WalkInto(1, KeyCode.RightArrow);
			Assert.Equal(9, g.num_keys);
			// Holding right until num_keys reaches NUM_QUEST_KEYS takes room 01's key, the tenth,
			// which starts the ending in sub_state 8 and completes achievement 18.
			for (int i = 0; i < 600 && g.num_keys < RGame.NUM_QUEST_KEYS; i++)
				h.Hold(1, KeyCode.RightArrow); // room 01's key is the tenth
			Assert.Equal(8, g.sub_state);
			Assert.True(g.ui_manager.TypeExists(UIElementType.QUEST2_ENDING));
			Assert.True(g.achieve_manager.achieve_complete[18]);
			// During quest 2, AchieveAdd(0) returns false and leaves the value at 0.
			Assert.False(g.achieve_manager.AchieveAdd(0)); // not a quest-2 achievement
			Assert.Equal(0, g.achieve_manager.achieve_value[0]);
			// After 130 frames, Return closes the ending, play resumes in sub_state 1 with the
			// quest message, and the last walk tries door 2, which needs a key.
			h.Frames(130);
			h.Frames(2, KeyCode.Return);
			Assert.Equal(1, g.sub_state);
			Assert.True(g.ui_manager.TypeExists(UIElementType.QUEST2_MESSAGE));
			h.WalkInto(2, KeyCode.RightArrow); // its door needs a key
		}
	}
}
