// Stand-in for the game engine's audio API: keeps play state and settings, makes no sound.
using System;

namespace UnityEngine
{
	// A sound with a length in seconds and no samples.
	public class AudioClip : Object
	{
		// Length given to clips loaded by name, whose real length is unknown.
		public const float PlaceholderLength = 1f;

		readonly float clip_length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			clip_length = Math.Max(0f, length);
		}

		public float length
		{
			get { return clip_length; }
		}
	}

	// Plays a clip: EngineHost advances time each frame; a non-looping source stops at the clip's end.
	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		// Play position in seconds.
		public float time { get; set; }

		public bool isPlaying
		{
			get { return playing; }
		}

		// Starts (or resumes after Pause); nothing happens without a clip.
		public void Play()
		{
			if (clip == null)
				return;
			if (time >= clip.length)
				time = 0f;
			playing = true;
		}

		// Stops and rewinds.
		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		// Called by EngineHost once a frame.
		internal void Advance(float dt)
		{
			if (!playing)
				return;
			if (clip == null)
			{
				Stop();
				return;
			}
			time += dt * Math.Abs(pitch);
			// Small tolerance so a whole number of frames ends the clip despite float sums.
			if (time < clip.length - 1e-4f)
				return;
			if (loop)
				time = clip.length > 0f ? Math.Max(0f, time - clip.length) % clip.length : 0f;
			else
				Stop();
		}
	}

	// Low-pass filter on a source; only its settings are kept.
	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency { get; set; } = 5000f;
	}
}
