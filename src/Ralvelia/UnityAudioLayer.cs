using UnityEngine;
using System.Collections.Generic;

namespace Ralvelia
{
	// The game's sound on the engine's audio sources: one-shot cues on a pool of voices, and one music source
	public class UnityAudioLayer : MonoBehaviour
	{
		public const int MAX_VOICES = 16;

		public float SOUND_VOLUME_MODIFIER = 1f; // set from the sound option level
		public float MUSIC_VOLUME_MODIFIER = 1f; // set from the music option level

		public AudioSource music;
		public AudioLowPassFilter music_filter;
		public AudioSource[] voices;
		public int music_track = -1; // track on the music source, -1 = none

		float[] voice_volume = new float[MAX_VOICES]; // each voice's own volume before the option level
		float music_volume = 1f; // fade set by AdjustMusicVolume
		Dictionary<int, AudioClip> clips = new Dictionary<int, AudioClip>();

		void Awake()
		{
			music = gameObject.AddComponent<AudioSource>();
			music.loop = true;
			music_filter = gameObject.AddComponent<AudioLowPassFilter>();
			voices = new AudioSource[MAX_VOICES];
			for (int i = 0; i < MAX_VOICES; i++)
				voices[i] = gameObject.AddComponent<AudioSource>();
		}

		AudioClip Clip(string folder, int id)
		{
			int key = folder == "Music" ? -1 - id : id;
			AudioClip c;
			if (!clips.TryGetValue(key, out c))
			{
				c = Resources.Load<AudioClip>(folder + "/" + RGlobal.TwoDigits(id));
				clips[key] = c;
			}
			return c;
		}

		// pitch is an offset from normal speed (0 = as recorded)
		public void PlayCue(int cue, float volume, float pitch, bool loop = false)
		{
			AudioSource v = FreeVoice();
			v.clip = Clip("Sounds", cue);
			v.loop = loop;
			v.pitch = 1f + pitch;
			voice_volume[System.Array.IndexOf(voices, v)] = volume;
			v.volume = volume * SOUND_VOLUME_MODIFIER;
			v.Play();
		}

		public void PlayRawClip(AudioClip clip, float volume)
		{
			AudioSource v = FreeVoice();
			v.clip = clip;
			v.loop = false;
			v.pitch = 1f;
			voice_volume[System.Array.IndexOf(voices, v)] = volume;
			v.volume = volume * SOUND_VOLUME_MODIFIER;
			v.Play();
		}

		// the first idle voice, else the first one (cut off)
		AudioSource FreeVoice()
		{
			for (int i = 0; i < MAX_VOICES; i++)
			{
				if (!voices[i].isPlaying)
					return voices[i];
			}
			voices[0].Stop();
			return voices[0];
		}

		// a track already playing keeps playing; -1 stops the music
		public void PlayMusic(int track)
		{
			if (track == music_track && music.isPlaying)
				return;
			music.Stop();
			music_track = track;
			if (track < 0)
				return;
			music.clip = Clip("Music", track);
			music.Play();
		}

		public void KillAllVoices()
		{
			for (int i = 0; i < MAX_VOICES; i++)
				voices[i].Stop();
		}

		public void InitVolumeLevels()
		{
			for (int i = 0; i < MAX_VOICES; i++)
				voices[i].volume = voice_volume[i] * SOUND_VOLUME_MODIFIER;
		}

		public void InitMusicVolume()
		{
			music.volume = music_volume * MUSIC_VOLUME_MODIFIER;
		}

		// v 0..1: fades of the music (pause, track change)
		public void AdjustMusicVolume(float v)
		{
			music_volume = v;
			music.volume = music_volume * MUSIC_VOLUME_MODIFIER;
		}

		// f 0..1 (death_filter): 0 leaves the music clear, 1 muffles it
		public void AdjustMusicFilter(float f)
		{
			music_filter.enabled = f > 0f;
			music_filter.cutoffFrequency = Mathf.Lerp(22000f, 800f, Mathf.Clamp01(f));
		}

		// the listener follows the camera
		public void UpdateCamera(Vector2 center)
		{
			transform.position = new Vector3(center.x, -center.y, 0f);
		}

		// per frame: voices that ended free their slot
		public void UpdateAudio()
		{
			for (int i = 0; i < MAX_VOICES; i++)
			{
				if (!voices[i].isPlaying)
					voices[i].clip = null;
			}
		}
	}
}
