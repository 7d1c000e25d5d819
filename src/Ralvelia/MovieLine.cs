using UnityEngine;

namespace Ralvelia
{
	// one subtitle line of a movie scene, with an optional voice
	public class MovieLine
	{
		public float start = -1f; // seconds into the scene, < 0 = unused slot
		public float end = -1f;
		public string label = "";
		public string text = "";
		public string voice = ""; // SoundEffect member name, "" = none
		public int voice_sound = -1; // cue id, -1 = none
		public bool played = true;
		public bool fade_start = true;
		public bool fade_end = true;
	}
}
