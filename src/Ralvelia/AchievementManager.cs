/*
 * Tracks progress for each achievement in parallel arrays indexed by AchieveType and sized by
 * NUM_ACHIEVEMENTS. The constructor first fills every slot with placeholder defaults, then
 * overrides the goals, the localized text and the two flag arrays for the types it lists. Gameplay
 * code reports progress through AchieveAdd, AchieveAddValue, AchieveMax or AchieveVariety. Each
 * one checks the quest2 gate and updates achieve_value, and while the type is still incomplete it
 * compares against the goal, so RGame.NewAchievement fires on the call that first reaches it.
 * RGame's save code reads achieve_value, achieve_complete and variety_weapon_kills directly.
 */
namespace Ralvelia
{
public class AchievementManager
{
	public static int ACHIEVE_DONE = 0;
	
	/// <summary>
	/// Parallel arrays: index i in each of them describes AchieveType i, so all of them must stay
	/// the same length.
	/// </summary>
	public string[] achieve_names;
	public string[] achieve_desc;
	public long[] achieve_goal;
	public long[] achieve_value;
	public bool[] achieve_complete;
	/// <summary>
	/// Starts true for every type and is cleared below for the room, weapon, booster, health and
	/// power types.
	/// </summary>
	public bool[] achieve_c_stat;
	/// <summary>
	/// While game.quest2 is set, only types flagged true here accept progress; outside quest2 every
	/// type accepts it.
	/// </summary>
	public bool[] quest2_ok;
	
	private RGame game;
	
	/// <summary>
	/// Kill count per weapon index, fed by AchieveVariety and scored by AchVWeaponKills; with five
	/// entries, variety must be 0 to 4.
	/// </summary>
	public int[] variety_weapon_kills = new int[5];
	
	public AchievementManager(RGame gm)
	{
		for(int i = 0; i < variety_weapon_kills.Length; i++)
			variety_weapon_kills[i] = 0;
		
		game = gm;
		
		achieve_names = new string[(int) AchieveType.NUM_ACHIEVEMENTS];
		achieve_desc = new string[(int) AchieveType.NUM_ACHIEVEMENTS];
		achieve_goal = new long[(int) AchieveType.NUM_ACHIEVEMENTS];
		achieve_value = new long[(int) AchieveType.NUM_ACHIEVEMENTS];
		achieve_complete = new bool[(int) AchieveType.NUM_ACHIEVEMENTS];
		achieve_c_stat = new bool[(int) AchieveType.NUM_ACHIEVEMENTS];
		quest2_ok = new bool[(int) AchieveType.NUM_ACHIEVEMENTS];
		
		// Default for every type: zero progress, a stepped goal (index 3 gets 10 + 3 * 10 = 40),
		// placeholder text and the bare enum member name; the types listed below replace these.
		for (int i = 0; i < (int) AchieveType.NUM_ACHIEVEMENTS; i++)
		{
			achieve_value[i] = 0;
			achieve_goal[i] = 10 + i * 10;
			achieve_desc[i] = game.LS("DEBUG_1");
			achieve_names[i] = ((AchieveType) i).ToString();
			achieve_complete[i] = false;
			achieve_c_stat[i] = true;
			quest2_ok[i] = false;
		}
		
		// Progression types complete on their first report because the goal is 1.
		int k = (int) AchieveType.PROG_FLYING;
		achieve_goal[k] = 1;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		
		k = (int) AchieveType.PROG_SEWERS;
		achieve_goal[k] = 1;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		
		k = (int) AchieveType.PROG_BLOSSOM;
		achieve_goal[k] = 1;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		
		k = (int) AchieveType.PROG_BUBBLES;
		achieve_goal[k] = 1;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		
		k = (int) AchieveType.PROG_MAYOR;
		achieve_goal[k] = 1;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		
		k = (int) AchieveType.PROG_MOJO;
		achieve_goal[k] = 1;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		
		k = (int) AchieveType.VAR_CHARGED;
		achieve_goal[k] = 1;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		quest2_ok[k] = true;
		
		// The description places the goal between two localized halves, so a goal of 100 reads as
		// the DESCA text, " 100 ", then the DESCB text.
		k = (int) AchieveType.VAR_DESTROY_X_BOXES;
		achieve_goal[k] = 100;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESCA") + " " + achieve_goal[k] + " " + game.LS(((AchieveType) k).ToString() + "_DESCB");
		quest2_ok[k] = true;
		
		k = (int) AchieveType.VAR_DESTROY_X_ROBOTS;
		achieve_goal[k] = 100;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESCA") + " " + achieve_goal[k] + " " + game.LS(((AchieveType) k).ToString() + "_DESCB");
		quest2_ok[k] = true;
		
		k = (int) AchieveType.VAR_DESTROY_X_ROBOTS_BASH;
		achieve_goal[k] = 10;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESCA") + " " + achieve_goal[k] + " " + game.LS(((AchieveType) k).ToString() + "_DESCB");
		quest2_ok[k] = true;
		
		k = (int) AchieveType.VAR_VISIT_ALL_ROOMS;
		// Needs one point per room, so the goal equals the room count.
		achieve_goal[k] = RGame.NUM_ROOMS;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		achieve_c_stat[k] = false;
		
		k = (int) AchieveType.VAR_X_ROBOTS_ALL_WEAPONS;
		// The goal of 10 here is kills per weapon, not the target for achieve_value;
		// AchVWeaponKills completes the type once all five weapons reach 10.
		achieve_goal[k] = 10;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESCA") + " " + achieve_goal[k] + " " + game.LS(((AchieveType) k).ToString() + "_DESCB");
		achieve_c_stat[k] = false;
		quest2_ok[k] = true;
		
		k = (int) AchieveType.MST_ALL_5_BOOSTERS;
		achieve_goal[k] = 5;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		achieve_c_stat[k] = false;
		quest2_ok[k] = true;
		
		k = (int) AchieveType.MST_ALL_BOOSTER_COLLECTIBLES;
		achieve_goal[k] = 20;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		achieve_c_stat[k] = false;
		quest2_ok[k] = true;
		
		k = (int) AchieveType.MST_CLEAR_ALL_ROOMS;
		achieve_goal[k] = RGame.NUM_ROOMS;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		achieve_c_stat[k] = false;
		
		k = (int) AchieveType.MST_HARD_1ST_SAVE;
		achieve_goal[k] = 1;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		
		k = (int) AchieveType.MST_MAX_HEALTH;
		achieve_goal[k] = 16;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		achieve_c_stat[k] = false;
		quest2_ok[k] = true;
		
		k = (int) AchieveType.MST_MAX_POWER;
		achieve_goal[k] = 16;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		achieve_c_stat[k] = false;
		quest2_ok[k] = true;
		
		k = (int) AchieveType.MST_QUEST2_COMPLETE;
		achieve_goal[k] = 1;
		achieve_names[k] = game.LS(((AchieveType) k).ToString() + "_NAME");
		achieve_desc[k] = game.LS(((AchieveType) k).ToString() + "_DESC");
		quest2_ok[k] = true;
	}
	
	public static int ACHIEVE_TYPES = 0;
	
	/// <summary>
	/// Rebuilds names and descriptions, e.g. after a language change; only the four variety
	/// types get the goal embedded between two text parts.
	/// </summary>
	public void UpdateAchievementNames()
	{
		for (int i = 0; i < (int) AchieveType.NUM_ACHIEVEMENTS; i++)
		{
			switch(i)
			{
				case (int) AchieveType.VAR_DESTROY_X_BOXES:
				case (int) AchieveType.VAR_DESTROY_X_ROBOTS:
				case (int) AchieveType.VAR_DESTROY_X_ROBOTS_BASH:
				case (int) AchieveType.VAR_X_ROBOTS_ALL_WEAPONS:
					achieve_names[i] = game.LS(((AchieveType) i).ToString() + "_NAME");
					achieve_desc[i] = game.LS(((AchieveType) i).ToString() + "_DESCA") + " " + achieve_goal[i] + " " + game.LS(((AchieveType) i).ToString() + "_DESCB");
					break;
					
				default:
					achieve_names[i] = game.LS(((AchieveType) i).ToString() + "_NAME");
					achieve_desc[i] = game.LS(((AchieveType) i).ToString() + "_DESC");
					break;
			}
		}
	}
	
	/// <summary>
	/// Counts only the achieve_complete entries that are true; progress below its goal adds
	/// nothing.
	/// </summary>
	public int GetAchievementCount()
	{
		int r = 0;
		
		for (int i = 0; i < (int) AchieveType.NUM_ACHIEVEMENTS; i++)
			if (achieve_complete[i])
				r = r + 1;
		
		return r;
	}
	
	/// <summary>
	/// Does not test achieve_complete itself; every caller here checks it first, so NewAchievement
	/// is raised on the first call that meets the goal.
	/// </summary>
	public bool AchieveCompare(int type)
	{
		if (achieve_value[type] >= achieve_goal[type])
		{
			achieve_complete[type] = true;
			game.NewAchievement(type);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The value keeps growing after completion, but the goal check and NewAchievement run only
	/// while the type is incomplete.
	/// </summary>
	public bool AchieveAdd(int type)
	{
		if(!game.quest2 || quest2_ok[type])
		{
			achieve_value[type] = achieve_value[type] + 1;
		
			if (!achieve_complete[type])
				return AchieveCompare(type);
		}
		return false;
	}
	
	/// <summary>
	/// Like AchieveAdd, but adds new_value; for example, 95 plus 10 gives 105, which meets a goal
	/// of 100 and completes the type.
	/// </summary>
	public bool AchieveAddValue(int type, long new_value)
	{
		if(!game.quest2 || quest2_ok[type])
		{
			achieve_value[type] = achieve_value[type] + new_value;
		
			if (!achieve_complete[type])	
				return AchieveCompare(type);
		}
		
		return false;
	}

	/// <summary>
	/// Keeps the highest value reported: with 12 stored, a new value of 9 leaves 12, while 16
	/// raises it to 16 and meets a goal of 16.
	/// </summary>
	public bool AchieveMax(int type, long new_value)
	{
		if(!game.quest2 || quest2_ok[type])
		{
			achieve_value[type] = (new_value > achieve_value[type]) ? new_value : achieve_value[type];
		
			if (!achieve_complete[type])
				return AchieveCompare(type);
		}
		
		return false;
	}
	
	/// <summary>
	/// Only VAR_X_ROBOTS_ALL_WEAPONS is handled; any other type, or a negative variety, returns
	/// false and changes nothing.
	/// </summary>
	public bool AchieveVariety(int type, int variety)
	{
		if(!game.quest2 || quest2_ok[type])
		{
			if(variety < 0)
				return false;
		
			switch(type)
			{
				case (int) Ralvelia.AchieveType.VAR_X_ROBOTS_ALL_WEAPONS:
					variety_weapon_kills[variety] += 1;
					return AchVWeaponKills(type);
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Rebuilds achieve_value from scratch as the number of weapons whose kills reached
	/// achieve_goal. For example, kills {12, 10, 3, 0, 9} give a value of 2. Completion compares
	/// against the array length of 5, not against achieve_goal.
	/// </summary>
	public bool AchVWeaponKills(int type)
	{
		if (!achieve_complete[type])
		{
			achieve_value[type] = 0;
		
			for(int j = 0; j < variety_weapon_kills.Length; j++)
			{
				if(variety_weapon_kills[j] >= achieve_goal[type])
					achieve_value[type] ++;
			}
		
			if(achieve_value[type] >= variety_weapon_kills.Length)
			{
				achieve_complete[type] = true;
				game.NewAchievement(type);
				return true;
			}
		}
		return false;
	}
}

}
