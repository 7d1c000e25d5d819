using UnityEngine;

namespace Ralvelia
{
	// Bosses: the fight's start (meter, music, locked doors), the meter, and the defeat (reward, cell, save, movie)
	public partial class RGame
	{
		bool boss_fight; // the room's boss has started its fight

		/// <summary>
		/// A boss was made: LoadLevelShell keeps the gameplay music off while boss_pct > 0.
		/// </summary>
		public void BossCreated(Enemy e)
		{
			boss_pct = 1f;
			boss_fight = false;
		}

		/// <summary>
		/// Each frame of the boss; the first one starts the fight (a beaten boss is removed before it).
		/// </summary>
		public void BossUpdate(Enemy e)
		{
			if (!boss_fight)
			{
				boss_fight = true;
				room_locked = true;
				ui_manager.CreateUIElement(Vector2.up * (UI_TOP + 28), 1000, UIElementType.BOSS_METER);
				if (e.b_mojo)
				{
					PlayMusicBossFinal();
				}
				else
				{
					PlayMusicBoss();
				}
			}
			boss_pct = e.hit_points / e.hp_max;
			e.stage = boss_pct < 0.5f ? 1 : 0; // past half its hit points: stage 1 (boss 1's flame)
			e.b_offset = Mathf.Sin(state_timer * 2f) * 0.5f; // the final and quest-2 bosses' body bobs
		}

		/// <summary>
		/// The boss is wrecked: its reward, the room's energy cell used, a silent save, then its movie
		/// (GameplayUpdate sub_state 4; the movie's end reloads the save and shows the reward message).
		/// </summary>
		public void BossDefeated(Enemy e)
		{
			boss_fight = false;
			boss_pct = 0f;
			ui_manager.DestroyType(UIElementType.BOSS_METER);

			Item cell = item_manager.GetItemByType(ItemType.MAX_ENERGY_CELL);
			if (cell != null)
			{
				MarkObjectUsed(cell.room_id);
				cell.UseInstant();
				UpdateRoomHasItems();
			}
			ClearRoomMaybe();

			if (e.b_mojo)
			{
				beat_mojo = true;
				achieve_manager.AchieveAdd((int)AchieveType.PROG_MOJO);
				movie_num = 5;
			}
			else
			{
				GiveBossUpgrade(e.boss);
				movie_num = BossMovie(e.boss);
			}
			SaveGameToCurrentSlot(true);
			sub_state = 4;
			state_timer = 0f;
		}

		/// <summary>
		/// The movie after a boss: the inverse of MovieUpdate's GiveBossMessage choice.
		/// </summary>
		public int BossMovie(int boss)
		{
			switch (boss)
			{
				case 1: return 1;
				case 5: return 2;
			}
			return 3;
		}
	}
}
