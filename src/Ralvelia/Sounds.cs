namespace Ralvelia
{
	// sound cue numbers passed to PlayCue
	public static class Sounds
	{
		public const int SND_EXTEND_01 = 95;
	}
}
