namespace Ralvelia
{
	// sound cue numbers passed to PlayCue as ints
	public enum UnityCueID
	{
		ACB_CUE_BLAST = 20,
		ACB_CUE_SAVE = 30,
		ACB_CUE_S02_Q2_MUSIC = 40,
		ACB_CUE_MENU_SWITCH = 84,
		ACB_CUE_PAUSE = 85,
		ACB_CUE_PAUSE_BACK = 86,
		ACB_CUE_CROSS = 87,
		ACB_CUE_PAUSE_CHANGE_MENU = 88,
		ACB_CUE_MENU_BACK = 92,
		ACB_CUE_MENU_SELECT = 93
	}
}
