namespace Ralvelia
{
	// sound cue numbers of signs and traps
	public enum RGAudioCue
	{
		SIGN_TOUCH = 50,
		TRAP_TRIGGER = 51
	}
}
