/*
 * Drives the game through GameHost a frame at a time with simulated keys and checks the save
 * system: choosing a new game, saving at the console, loading after a restart, continuing after
 * death, the cloud slot conflict, deleting the save, and the per-room flag encoding. A test that
 * needs a restart reads EngineHost.DataPath and hands it to GameHost.ToMainMenu, so the new host
 * works on the same prefs.txt and everything it checks comes back from disk. HoldUntil and
 * SavedGame build the played state that several tests start from.
 */
using System.IO;
using UnityEngine;
using Ralvelia;
using Xunit;

namespace Ralvelia.Tests
{
	// new game, save slots, saving at the console, loading, continuing after death, slot conflict,
	// deleting the save, and the rules they rest on
	public class SaveTests
	{
		static void HoldUntil(GameHost h, KeyCode key, System.Func<bool> done)
		{
			// The condition is checked before each one-frame hold, so no frame is spent once it
			// holds, and the 900-frame cap makes a stalled walk fail the assertion below rather
			// than loop forever.
			for (int i = 0; i < 900 && !done(); i++)
				h.Hold(1, key);
			Assert.True(done());
		}

		// a new game in slot 1: she takes room 00's upgrade (object 3), steps onto the console, walks
		// into room 01 and back, and steps onto the console again; returns the data folder
		static string SavedGame(out GameHost h)
		{
			// The new game is saved once on its own, so num_saves reaches 2 at the first console
			// touch and 3 at the second.
			h = GameHost.ToMainMenu();
			h.StartGame();
			RGame g = h.game;
			HoldUntil(h, KeyCode.LeftArrow, () => g.player.upgrade_level[PPGUpgrade.ABILITY_PUNCH] == 1);
			HoldUntil(h, KeyCode.RightArrow, () => g.num_saves == 2);
			HoldUntil(h, KeyCode.RightArrow, () => g.room_num == 1);
			// Forty idle frames after each room change before she walks on again.
			h.Frames(40);
			HoldUntil(h, KeyCode.LeftArrow, () => g.room_num == 0);
			h.Frames(40);
			HoldUntil(h, KeyCode.LeftArrow, () => g.num_saves == 3);
			// ToMainMenu has set this folder, and the caller can hand it back to a new host.
			return EngineHost.DataPath;
		}

		[Fact]
		public void NewGameRefusesLockedQuest2AndEasyInQuest2ThenStartsFreshAndSavesSilently()
		{
			GameHost h = GameHost.ToMainMenu();
			RGame g = h.game;
			// Set before the new game so the asserts after it can show they are reset to zero.
			g.player.upgrade_level[PPGUpgrade.ABILITY_FLY] = 1; // as an earlier game leaves her
			g.player.coll_health = 5;
			h.Frames(3, KeyCode.DownArrow);
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_QUEST_SELECT);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.DownArrow); // quest 2
			// A fixed 40 frames instead of PressUntil, because the state is expected not to change
			// and the next assert checks that it stayed.
			h.Frames(40, KeyCode.Return);
			Assert.Equal(RGame.GameState.GS_QUEST_SELECT, g.game_state); // locked
			g.q2_unlocked = true; // as the last movie's end unlocks it
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_DIFF_SELECT);
			Assert.True(g.quest2);
			// A few frames with no key held between one menu press and the next.
			h.Frames(3);
			h.Frames(3, KeyCode.UpArrow); // easy
			h.Frames(40, KeyCode.Return);
			Assert.Equal(RGame.GameState.GS_DIFF_SELECT, g.game_state); // refused in quest 2
			h.PressUntil(KeyCode.Escape, RGame.GameState.GS_QUEST_SELECT);
			h.Frames(3);
			h.Frames(3, KeyCode.DownArrow); // quest 1
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_DIFF_SELECT);
			h.Frames(3);
			h.Frames(3, KeyCode.UpArrow); // easy
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_SAVE_SLOTS);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.Return);
			// Return is pressed for ten frames at a time, at most 1200 times, through whatever
			// screens lie between the slot choice and gameplay.
			for (int i = 0; i < 1200 && g.game_state != RGame.GameState.GS_GAMEPLAY; i++)
				h.Frames(10, KeyCode.Return);
			h.Frames(150);

			Assert.Equal(0, g.room_num);
			Assert.False(g.quest2);
			Assert.Equal(0, g.diff_level);
			Assert.Equal(0, g.player.upgrade_level[PPGUpgrade.ABILITY_FLY]);
			Assert.Equal(0, g.player.coll_health);
			// The silent start save counts as the first, and the slot's count is written to
			// prefs.txt under the key checked below.
			Assert.Equal(1, g.num_saves);
			Assert.False(g.ui_manager.TypeExists(UIElementType.SAVED_GAME)); // silently
			Assert.Equal(1, g.save_slots[0].num_saves);
			Assert.Contains("int:S0NS=1", File.ReadAllText(Path.Combine(EngineHost.DataPath, "prefs.txt")));
		}

		[Fact]
		public void TheConsoleSavesWithAPopupAndTheSlotShowsPercentDifficultyAndArea()
		{
			GameHost h;
			SavedGame(out h);
			RGame g = h.game;
			Assert.True(g.ui_manager.TypeExists(UIElementType.SAVED_GAME));
			h.Frames(30);
			// Thirty more frames on the console leave the count at 3.
			Assert.Equal(3, g.num_saves); // once per touch
			Assert.Equal(2, g.save_slots[0].rooms_visited);
			Assert.Equal(1, g.save_slots[0].rooms_cleared); // room 01 has its robots
			// (2 + 1) / 93 * 50 is about 1.613, shown with one decimal.
			Assert.Equal("1.6%", g.GetSaveSlotPercent(0)); // (2 + 1) / 93 * 50
			Assert.Equal("NORMAL", g.GetSaveSlotDifficulty(0));
			Assert.Equal("CAVES", g.GetSaveSlotArea(0));
		}

		[Fact]
		public void LoadAfterARestartRestoresRoomProgressVisitsAndUsedObjects()
		{
			GameHost h;
			string data = SavedGame(out h);
			// A fresh host over the folder SavedGame filled, so nothing carries over in memory.
			h = GameHost.ToMainMenu(data);
			RGame g = h.game;
			Assert.True(g.SlotUsed(0) && !g.SlotUsed(1));
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_LOAD_SLOTS);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.DownArrow); // slot 2 is empty
			h.Frames(40, KeyCode.Return);
			// Return on the empty slot leaves the load screen as it was.
			Assert.Equal(RGame.GameState.GS_LOAD_SLOTS, g.game_state);
			h.Frames(3, KeyCode.UpArrow);
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_GAMEPLAY);
			h.Frames(60);

			Assert.Equal(0, g.room_num);
			Assert.Equal(1, g.diff_level);
			Assert.False(g.quest2);
			Assert.Equal(3, g.num_saves);
			Assert.Equal(1, g.player.upgrade_level[PPGUpgrade.ABILITY_PUNCH]);
			Assert.True(g.map_room[0].visited && g.map_room[0].cleared);
			Assert.True(g.map_room[1].visited && !g.map_room[1].cleared);
			Assert.Equal(2, g.map_visit_count);
			foreach (Item it in g.item_manager.item)
				Assert.False(it.alive && it.room_id == 3); // the upgrade stays taken
			Assert.Equal(-60f, g.player.position.x, 1); // at the console
		}

		[Fact]
		public void DeathContinueReloadsTheLastSaveAndMainMenuLeaves()
		{
			GameHost h = GameHost.ToMainMenu();
			h.StartGame();
			RGame g = h.game;
			HoldUntil(h, KeyCode.LeftArrow, () => g.player.upgrade_level[PPGUpgrade.ABILITY_PUNCH] == 1); // not saved
			g.player.ApplyDamageExplosion(1000f, Vector2.zero);
			// Sub-state 6 is where the fatal hit leaves gameplay, before the menu below is read.
			Assert.Equal(6, g.sub_state);
			h.Frames(2);
			h.Frames(3, KeyCode.Return); // Continue
			h.Frames(60);
			Assert.Equal(RGame.GameState.GS_GAMEPLAY, g.game_state);
			Assert.True(g.player.alive);
			Assert.Equal(0, g.player.upgrade_level[PPGUpgrade.ABILITY_PUNCH]);
			// Back to the silent start save, which is why the punch upgrade taken after it is
			// gone.
			Assert.Equal(1, g.num_saves);
			Assert.NotNull(g.item_manager.GetItemByType(ItemType.UPGRADE)); // back in its place

			// Cleared so the second explosion can kill her again and bring back the same menu.
			g.player.invulnerable = false;
			g.player.ApplyDamageExplosion(1000f, Vector2.zero);
			h.Frames(2);
			h.Frames(3, KeyCode.DownArrow);
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_MAIN_MENU);
		}

		// cloud slot 1 as a cloud would hand it back (the Cloud getters of the game keep nothing)
		static void CloudHas(RGame g)
		{
			SaveSlot c = g.cloud_slots[0];
			c.num_saves = 4;
			c.diff_level = 2;
			for (int i = 0; i < 3; i++)
				c.room_data[i].visited = true;
			// UpdateStats recomputes the slot's totals from the room data, giving the three
			// visited rooms checked after the cloud is taken.
			c.UpdateStats();
		}

		[Fact]
		public void SlotConflictKeepsLocalOrTakesTheCloudSlots()
		{
			string data = GameHost.NewDataFolder();
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, "prefs.txt"), "bool:OIC=true\nint:OXRI=0\n"); // the cloud option on
			GameHost h = GameHost.ToMainMenu(data);
			RGame g = h.game;
			Assert.True(g.opt_icloud);

			// Filled again before each Load press so both runs meet the same conflict.
			CloudHas(g);
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_SLOT_CONFLICT); // Load
			h.Frames(3, KeyCode.DownArrow); // keep local
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_LOAD_SLOTS);
			// After keeping local, slot 0 is unused both with and without the second argument.
			Assert.False(g.SlotUsed(0));
			Assert.False(g.SlotUsed(0, true));
			h.PressUntil(KeyCode.Escape, RGame.GameState.GS_MAIN_MENU);
			h.Frames(3);

			CloudHas(g);
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_SLOT_CONFLICT);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.DownArrow); // take cloud
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_LOAD_SLOTS);
			Assert.True(g.SlotUsed(0));
			Assert.Equal(3, g.save_slots[0].rooms_visited);
			h.Frames(3, KeyCode.DownArrow);
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_GAMEPLAY);
			// The difficulty of the loaded game is the cloud slot's value.
			Assert.Equal(2, g.diff_level);
		}

		[Fact]
		public void DeleteSaveEmptiesThePrefsAndTheNextStartHasNoUsedSlots()
		{
			GameHost h = GameHost.ToMainMenu();
			string data = EngineHost.DataPath;
			h.StartGame();
			h = GameHost.ToMainMenu(data);
			// With IsEditor set, F3 at the confirm prompt empties prefs.txt.
			EngineHost.IsEditor = true;
			h.ToSaveSlots();
			h.Frames(40, KeyCode.Return);
			Assert.True(h.game.ui_manager.TypeExists(UIElementType.SAVE_SLOT_CONFIRM)); // a used slot asks
			h.Frames(3, KeyCode.F3);
			Assert.Equal("", File.ReadAllText(Path.Combine(data, "prefs.txt")));

			// The true argument starts it as a first run, with no options left either.
			h = GameHost.ToMainMenu(data, true); // the first run again: no options either
			RGame g = h.game;
			Assert.False(g.SlotUsed(0) || g.SlotUsed(1) || g.SlotUsed(2));
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_LOAD_SLOTS);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(40, KeyCode.Return);
			Assert.Equal(RGame.GameState.GS_LOAD_SLOTS, g.game_state);
		}

		[Fact]
		public void RoomFlagsRoundTripWithTheirUsablesAndZeroMeansNothingStored()
		{
			SaveRoomData d = new SaveRoomData();
			d.EncodeFlags();
			// With nothing set the encoded flags are zero, so zero reads back as nothing stored.
			Assert.Equal(0, d.flags);

			d.visited = true;
			d.has_items = true;
			// The most usables a room can hold, checked to survive the round trip beside the
			// booleans.
			d.num_usables = RGame.USABLES_PER_ROOM;
			d.EncodeFlags();
			SaveRoomData e = new SaveRoomData();
			e.flags = d.flags;
			e.DecodeFlags();
			Assert.True(e.visited && !e.cleared && e.has_items);
			Assert.Equal(RGame.USABLES_PER_ROOM, e.num_usables);

			// A value of 2 decodes to cleared alone, with no visit, items or usables.
			e.flags = 2;
			e.DecodeFlags();
			Assert.True(!e.visited && e.cleared && !e.has_items && e.num_usables == 0);
		}
	}
}
