namespace Ralvelia
{
	// movie voice clips; scene files name them, the value is the cue id given to PlayCue
	public enum SoundEffect
	{
		NONE = -1,
		VO_NARRATOR = 200,
		VO_BLOSSOM = 201,
		VO_BUBBLES = 202,
		VO_BUTTERCUP = 203,
		VO_MAYOR = 204,
		VO_MOJO = 205
	}
}
