namespace Ralvelia
{
	// boss rewards; a value indexes player.upgrade_level
	public static class BossReward
	{
		public const int YELLOW = 4;
	}
}
