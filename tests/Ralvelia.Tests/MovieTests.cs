using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Ralvelia;
using Xunit;
using GS = Ralvelia.RGame.GameState;

namespace Ralvelia.Tests
{
	// movies: movie 0 on a new game, skipping, where each movie returns, a missing scene file, and the rules they rest on
	public class MovieTests
	{
		// a first run to the main menu, then New game, quest 1, the offered difficulty, slot 1: movie 0 starts
		static GameHost ToMovie0(string resources = null)
		{
			GameHost h = GameHost.Start();
			if (resources != null)
				EngineHost.ResourcesRoot = resources;
			h.SkipToMainMenu();
			h.ToSaveSlots();
			h.PressUntil(KeyCode.Return, GS.GS_MOVIE);
			return h;
		}

		// skipping, on every movie EachMovieReturnsWhereTheCodeSendsIt plays: select twice (SKIP, then
		// skip); the movie goes where it goes
		static void Skip(GameHost h, GS to)
		{
			h.Frames(3, KeyCode.Return);
			Assert.True(h.game.ui_manager.TypeExists(UIElementType.SKIP));
			h.Frames(3, KeyCode.Return);
			h.RunUntil(to, 10);
		}

		// voices playing this cue (clips are named after the cue id)
		static int Playing(GameHost h, SoundEffect voice)
		{
			int n = 0;
			foreach (AudioSource v in h.game.audio.voices)
				if (v.isPlaying && v.clip != null && v.clip.name == ((int) voice).ToString())
					n++;
			return n;
		}

		[Fact]
		public void NewGamePlaysMovie0SceneBySceneThenRoom00()
		{
			GameHost h = ToMovie0();
			h.Frames(2);
			Assert.True(h.game.draw_animatic);
			Assert.Equal(3, h.game.num_scenes);
			Assert.True(h.game.fs_fade > 0.9f); // scene 0 fades in

			HashSet<int> scenes = new HashSet<int>();
			HashSet<SoundEffect> voices = new HashSet<SoundEffect>();
			HashSet<string> labels = new HashSet<string>();
			for (int i = 0; i < 900 && h.game.game_state == GS.GS_MOVIE; i++)
			{
				MovieScene s = h.game.scenes[h.game.cur_scene];
				scenes.Add(h.game.cur_scene);
				foreach (MovieLine l in s.lines)
					if (l.start < h.game.scene_timer && l.end > h.game.scene_timer)
						labels.Add(l.label);
				foreach (SoundEffect v in new[] { SoundEffect.VO_NARRATOR, SoundEffect.VO_MOJO, SoundEffect.VO_BUTTERCUP })
					if (Playing(h, v) > 0)
						voices.Add(v);
				h.Frames(1);
			}
			Assert.Equal(new HashSet<int> { 0, 1, 2 }, scenes);
			Assert.Equal(new HashSet<string> { "NARRATOR", "MOJO", "BUTTERCUP" }, labels);
			Assert.Equal(3, voices.Count);

			Assert.Equal(GS.GS_GAMEPLAY, h.game.game_state);
			Assert.False(h.game.draw_animatic);
			Assert.Equal(0, h.game.room_num);
		}

		// movies 1-3 come from the gameplay fade (sub 4) the boss code starts, 4 from entering room 95, 5 ends the game
		[Fact]
		public void EachMovieReturnsWhereTheCodeSendsIt()
		{
			GameHost h = ToMovie0();
			h.Frames(10);
			Skip(h, GS.GS_GAMEPLAY);
			h.Frames(60); // fade in, first save

			h.game.movie_num = 1;
			h.game.sub_state = 4;
			h.game.state_timer = 0f;
			h.RunUntil(GS.GS_MOVIE, 90);
			h.Frames(10);
			Assert.Equal(3, h.game.num_scenes);
			Skip(h, GS.GS_GAMEPLAY);
			Assert.True(h.game.ui_manager.TypeExists(UIElementType.GOT_UPGRADE)); // Blossom's reward message
			Assert.Equal(0, h.game.room_num); // the slot's room
			h.Frames(60);

			h.game.PrepareForNextRoom(95);
			h.RunUntil(GS.GS_MOVIE, 90);
			Assert.Equal(4, h.game.movie_num);
			h.Frames(10);
			Skip(h, GS.GS_GAMEPLAY);
			Assert.Equal(95, h.game.room_num);
			h.Frames(60);

			h.game.movie_num = 5;
			h.game.sub_state = 4;
			h.game.state_timer = 0f;
			h.RunUntil(GS.GS_MOVIE, 90);
			h.Frames(10);
			Assert.False(h.game.q2_unlocked);
			Skip(h, GS.GS_MAIN_MENU);
			Assert.True(h.game.q2_unlocked);
			Assert.True(h.game.ui_manager.TypeExists(UIElementType.QUEST2_MESSAGE));
		}

		// movie 1 (after boss 1) opens with fx 2, made for one second: no quad of its first scene has a
		// negative alpha, and the effect's quad (drawn last in front) is not turned inside out
		[Fact]
		public void Movie1PlaysItsFirstSceneWithTheEffectsValuesInRange()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			g.movie_num = 1;
			g.sub_state = 4; // as the boss code starts it
			g.state_timer = 0f;
			h.RunUntil(GS.GS_MOVIE, 90);
			h.Frames(2);
			Assert.Equal(2, g.scenes[0].fx_type);
			int frames = 0;
			for (; frames < 600 && g.cur_scene == 0; frames++)
			{
				foreach (int q in new[] { RGame.qid_fore_mesh, RGame.qid_effectf_mesh })
					for (int i = 0; i < g.url[q].quads_drawn; i++)
						Assert.True(g.url[q].MXcolors[i * 4].a >= 0f);
				UnityRenderLayer fore = g.url[RGame.qid_fore_mesh];
				int fx = (fore.quads_drawn - 1) * 4;
				Assert.True(fore.MXvertices[fx + 2].x > fore.MXvertices[fx].x);
				h.Frames(1);
			}
			Assert.True(frames > 50 && g.game_state == GS.GS_MOVIE);
		}

		[Fact]
		public void AMissingSceneFileLogsAndTheMovieEnds()
		{
			GameHost.Start();
			string src = EngineHost.ResourcesRoot; // a copy without PPGScene00
			string res = Path.Combine(Path.GetTempPath(), "ralvelia-res-" + Guid.NewGuid().ToString("N"));
			foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
			{
				string to = Path.Combine(res, Path.GetRelativePath(src, f));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(f, to);
			}
			File.Delete(Path.Combine(res, "Scenes", "PPGScene00.txt"));

			List<string> log = new List<string>();
			Action<string> listen = s => log.Add(s);
			EngineHost.Logged += listen;
			try
			{
				GameHost h = ToMovie0(res);
				h.RunUntil(GS.GS_GAMEPLAY, 5);
				Assert.Contains("SCENES NOT FOUND: PPGScene00", log);
				Assert.Equal(0, h.game.room_num);
			}
			finally
			{
				EngineHost.Logged -= listen;
				Directory.Delete(res, true);
			}
		}

		// "MOJO-" has no fade-out and "-MOJO" no fade-in: the bar stays put at the join; an unmarked line slides in
		[Fact]
		public void LabelMarkersTurnOffTheLineFades()
		{
			GameHost h = GameHost.Start();
			RGame g = h.game;
			g.LoadMovieNumber(0);
			MovieLine first = g.scenes[1].lines[0], second = g.scenes[1].lines[1];
			Assert.Equal("MOVIE_SPEAKER_MOJO", first.label);
			Assert.True(first.fade_start && !first.fade_end);
			Assert.True(!second.fade_start && second.fade_end);

			Assert.Equal(0f, BarOffset(g, 1, first.end - 0.01f));
			Assert.Equal(0f, BarOffset(g, 1, second.start + 0.01f));
			Assert.True(BarOffset(g, 1, first.start + 0.01f) > 50f);
			Assert.True(BarOffset(g, 1, second.end - 0.01f) > 50f);
			Assert.True(BarOffset(g, 0, g.scenes[0].lines[0].start + 0.01f) > 50f);
		}

		// how far the subtitle bar is drawn below its place
		static float BarOffset(RGame g, int scene, float t)
		{
			g.SetScene(scene);
			g.scene_timer = t;
			UnityRenderLayer layer = g.url[RGame.qid_effectf_mesh];
			g.StartDrawing(layer);
			g.DrawMovieLines();
			g.EndDrawing();
			Assert.True(layer.quads_drawn > 0);
			float y = (layer.MXvertices[0].y + layer.MXvertices[1].y) * 0.5f;
			return (float)Math.Round(Mathf.Abs(-g.line_posbg.y - y));
		}

		[Fact]
		public void AVoiceIsCuedOnceAtItsStart()
		{
			GameHost h = GameHost.Start();
			RGame g = h.game;
			g.LoadMovieNumber(0);
			g.SetScene(2); // Buttercup at 0.2 s
			for (int i = 0; i < 11; i++)
				g.UpdateMovie();
			Assert.Equal(0, Playing(h, SoundEffect.VO_BUTTERCUP));
			g.UpdateMovie();
			g.UpdateMovie();
			Assert.Equal(1, Playing(h, SoundEffect.VO_BUTTERCUP));
			for (int i = 0; i < 60; i++)
				g.UpdateMovie();
			Assert.Equal(1, Playing(h, SoundEffect.VO_BUTTERCUP));
			Assert.True(g.scenes[2].lines[0].played);
		}
	}
}
