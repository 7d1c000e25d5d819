using UnityEngine;

namespace Ralvelia
{
	// one pickup, door or marker in the room
	public class Item
	{
		const float HEALTH_UP_HP = 25f; // a heart; the mini one (sub_type 1) gives less
		const float HEALTH_UP_MINI_HP = 10f;
		const float POWER_UP_PP = 25f;
		const float POWER_UP_MINI_PP = 10f;
		const int PIECES_PER_LEVEL = 4; // health or power pieces for a quarter more of the maximum
		const int PIECES_PER_SLOT = 10; // booster pieces for one more booster slot
		const float TRAP_DROP = 15f; // a trap's robot appears this far above it

		public RGame game;

		public bool alive;
		public ItemType type;
		public Vector2 position;
		public float size;
		public int sub_type; // UPGRADE: UpgradeSubType, BOOSTER: PPGBooster, HEALTH_UP/POWER_UP: 1 = mini, DOOR: level value l
		public int value; // DOOR: target room
		public int room_id; // object index in the level file
		public bool important_item;
		public int tex_index;
		public FarseerPhysics.Dynamics.Body body;

		public bool cb_moved;
		public bool boss_hidden;

		// doors
		public bool facing_right;
		public float open_anim;
		public float lock_anim;
		public int keys;
		public bool warp;
		public bool save_door;

		public string debug_text1 = "";
		public string debug_text2 = "";
		public string debug_text3 = "";

		public Item(RGame game)
		{
			this.game = game;
		}

		// taken on an earlier visit: gone without a trace
		public void UseInstant()
		{
			alive = false;
			if (body != null)
			{
				game.phys_world.RemoveBody(body);
				body = null;
			}
		}

		// the girl touches it: each kind does its part (doors are ItemManager's)
		public void Use()
		{
			Player p = game.player;
			switch (type)
			{
				case ItemType.HEALTH_UP:
					p.hit_points = Mathf.Min(p.hp_max, p.hit_points + (sub_type == 1 ? HEALTH_UP_MINI_HP : HEALTH_UP_HP));
					p.health_flash = 1f;
					UseInstant();
					break;
				case ItemType.POWER_UP:
					p.power_points = Mathf.Min(p.pp_max, p.power_points + (sub_type == 1 ? POWER_UP_MINI_PP : POWER_UP_PP));
					p.power_flash = 1f;
					UseInstant();
					break;
				case ItemType.COLLECTIBLE_HEALTH:
					p.coll_health++;
					game.achieve_manager.AchieveMax((int)AchieveType.MST_MAX_HEALTH, p.HealthCollected());
					if (p.coll_health % PIECES_PER_LEVEL == 0)
					{
						p.upgrade_level[PPGUpgrade.RESTORE_HP]++;
						p.SetMaxima();
						p.hit_points = p.hp_max;
						p.health_flash = 1f;
						Popup(UIElementType.GOT_COLLECTIBLE_MAJOR, "COLLECTIBLE_HEALTH", game.LS("COLLECTIBLE_HEALTH_UP"), (int)AtlasIndex0.UI_COLL_HEALTH);
					}
					else
					{
						Popup(UIElementType.GOT_COLLECTIBLE, "COLLECTIBLE_HEALTH", p.coll_health + " / 16", (int)AtlasIndex0.UI_COLL_HEALTH);
					}
					Taken();
					break;
				case ItemType.COLLECTIBLE_POWER:
					p.coll_power++;
					game.achieve_manager.AchieveMax((int)AchieveType.MST_MAX_POWER, p.PowerCollected());
					if (p.coll_power % PIECES_PER_LEVEL == 0)
					{
						p.upgrade_level[PPGUpgrade.RESTORE_POWER]++;
						p.SetMaxima();
						p.power_points = p.pp_max;
						p.power_flash = 1f;
						Popup(UIElementType.GOT_COLLECTIBLE_MAJOR, "COLLECTIBLE_POWER", game.LS("COLLECTIBLE_POWER_UP"), (int)AtlasIndex0.UI_COLL_POWER);
					}
					else
					{
						Popup(UIElementType.GOT_COLLECTIBLE, "COLLECTIBLE_POWER", p.coll_power + " / 16", (int)AtlasIndex0.UI_COLL_POWER);
					}
					Taken();
					break;
				case ItemType.COLLECTIBLE_BOOSTER:
					p.coll_booster++;
					game.achieve_manager.AchieveMax((int)AchieveType.MST_ALL_BOOSTER_COLLECTIBLES, p.BoosterCollected());
					// slot idx opens at idx * 10 pieces, as the booster tab shows
					if (1 + Mathf.Min(2, p.coll_booster / PIECES_PER_SLOT) > p.booster_max)
					{
						p.booster_max++;
						Popup(UIElementType.GOT_COLLECTIBLE_MAJOR, "COLLECTIBLE_BOOSTER", game.LS("BOOST_EQUIP1") + " " + p.booster_max + " " + game.LS("BOOST_EQUIP2"), (int)AtlasIndex0.UI_COLL_BOOSTER);
					}
					else
					{
						Popup(UIElementType.GOT_COLLECTIBLE, "COLLECTIBLE_BOOSTER", p.coll_booster + " / 20", (int)AtlasIndex0.UI_COLL_BOOSTER);
					}
					Taken();
					break;
				case ItemType.BOOSTER:
				{
					p.booster_got[sub_type] = true;
					game.highlight_boost = true;
					int e = game.ui_manager.CreateUIElement(Vector2.up * RGame.POPUP_Y1, 4000, UIElementType.GOT_BOOSTER, game.BoosterName((PPGBooster)sub_type));
					if (e > -1)
					{
						game.ui_manager.ui_element[e].tex_index = game.GetBoosterTexture0(sub_type);
					}
					int owned = 0;
					for (int i = 0; i < p.booster_got.Length; i++)
					{
						if (p.booster_got[i])
						{
							owned++;
						}
					}
					game.achieve_manager.AchieveMax((int)AchieveType.MST_ALL_5_BOOSTERS, owned);
					Taken();
					break;
				}
				case ItemType.UPGRADE:
					GiveUpgrade((UpgradeSubType)sub_type);
					Taken();
					break;
				case ItemType.QUEST2_KEY:
					game.num_keys++;
					game.ui_manager.CreateUIElement(Vector2.up * RGame.POPUP_Y1, 4000, UIElementType.GOT_KEY);
					Taken();
					// the last key ends the quest: its screen, then play goes on (GameplayUpdate sub_state 8)
					if (game.num_keys >= RGame.NUM_QUEST_KEYS)
					{
						game.achieve_manager.AchieveAdd((int)AchieveType.MST_QUEST2_COMPLETE);
						game.ui_manager.CreateUIElement(Vector2.zero, 5000, UIElementType.QUEST2_ENDING);
						game.sub_state = 8;
						game.state_timer = 0f;
					}
					break;
				case ItemType.TRAP:
					// the room's trap: its doors lock and its robot comes until the room is cleared
					// (UnlockRoom, then MarkTrapComplete)
					if (!game.room_locked)
					{
						game.room_locked = true;
						game.audio.PlayCue((int)RGAudioCue.TRAP_TRIGGER, 1f, 0f, false);
						game.ui_manager.CreateUIElement(Vector2.up * RGame.POPUP_Y1, 5000, UIElementType.TRAP_START);
						game.enemy_manager.CreateEnemy(position - Vector2.up * TRAP_DROP, (EnemyType)sub_type, 0, true);
					}
					break;
			}
		}

		// an UPGRADE item's gift, its popup, and the prompt for a new control
		void GiveUpgrade(UpgradeSubType st)
		{
			Player p = game.player;
			switch (st)
			{
				case UpgradeSubType.ABILITY_PUNCH:
					p.upgrade_level[PPGUpgrade.ABILITY_PUNCH]++;
					game.DoCommandPrompt(p.CanFly() ? CmdPrompt.PUNCH_LR : CmdPrompt.PUNCH);
					break;
				case UpgradeSubType.ABILITY_PUNCH2:
					p.upgrade_level[PPGUpgrade.ABILITY_PUNCH]++;
					break;
				case UpgradeSubType.ABILITY_FLY:
					p.upgrade_level[PPGUpgrade.ABILITY_FLY]++;
					game.achieve_manager.AchieveAdd((int)AchieveType.PROG_FLYING);
					break;
				case UpgradeSubType.ABILITY_CHARGE:
					p.upgrade_level[PPGUpgrade.ABILITY_CHARGE]++;
					game.DoCommandPrompt(CmdPrompt.CHARGE);
					break;
				case UpgradeSubType.ABILITY_BASH:
					p.upgrade_level[PPGUpgrade.ABILITY_BASH]++;
					break;
				case UpgradeSubType.ABILITY_MAP:
					p.upgrade_level[PPGUpgrade.ABILITY_MAP]++;
					game.DoCommandPrompt(CmdPrompt.PAUSE);
					break;
				case UpgradeSubType.ABILITY_MAP2:
					p.upgrade_level[PPGUpgrade.ABILITY_MAP]++;
					break;
				case UpgradeSubType.ABILITY_DASH:
					p.upgrade_level[PPGUpgrade.ABILITY_DASH]++;
					game.DoCommandPrompt(CmdPrompt.DASH);
					break;
				case UpgradeSubType.ABILITY_EXPLODE_ROBOTS:
					p.upgrade_level[PPGUpgrade.ABILITY_EXPLODE_ROBOTS]++;
					break;
				case UpgradeSubType.ABILITY_DASH_DEFLECT:
					p.upgrade_level[PPGUpgrade.ABILITY_DASH_DEFLECT]++;
					break;
				case UpgradeSubType.ABILITY_PUNCH_DEFLECT:
					p.upgrade_level[PPGUpgrade.ABILITY_PUNCH_DEFLECT]++;
					break;
				case UpgradeSubType.WEAPON_ENERGY:
					p.weapon_level[PPGWeapon.ENERGY]++;
					game.DoCommandPrompt(CmdPrompt.WEAPON);
					break;
				case UpgradeSubType.WEAPON_LASER:
					p.weapon_level[PPGWeapon.LASER]++;
					game.DoCommandPrompt(CmdPrompt.WEAPON);
					break;
				case UpgradeSubType.WEAPON_GIRL:
					p.weapon_level[PPGWeapon.GIRL]++;
					game.DoCommandPrompt(CmdPrompt.WEAPON);
					break;
			}
			game.ui_manager.CreateUIElement(Vector2.up * RGame.POPUP_Y1, 4000, UIElementType.GOT_UPGRADE, game.UpgradeName(st), game.UpgradeDesc(st), game.LS("GOT_UPGRADE2"));
		}

		// a piece's popup: its name, a line, and its icon (counter1)
		void Popup(UIElementType t, string name, string line, int icon)
		{
			game.ui_manager.CreateUIElement(Vector2.up * RGame.POPUP_Y1, 4000, t, game.LS(name), line, icon);
		}

		// a pickup that stays taken: recorded used (saved; LoadLevel calls UseInstant), off the map's item mark
		void Taken()
		{
			game.MarkObjectUsed(room_id);
			UseInstant();
			game.UpdateRoomHasItems();
		}

		// moved by the room's bonus: draws the arrow to it
		public void PlayMoveEffect()
		{
			cb_moved = true;
		}
	}
}
