using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Ralvelia;
using Xunit;
using GS = Ralvelia.RGame.GameState;

namespace Ralvelia.Tests
{
	// The options screens reached from the main menu, with keys and with the mouse, and the options kept between runs
	public class OptionsTests
	{
		// a first run to the main menu, then Options
		static GameHost ToOptions()
		{
			GameHost h = GameHost.ToMainMenu();
			Choose(h, 2);
			h.RunUntil(GS.GS_OPTIONS);
			h.Frames(3);
			return h;
		}

		// keys: down from the first item to item n, then select
		static void Choose(GameHost h, int n)
		{
			for (int i = 0; i < n; i++)
				h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.Return);
		}

		// mouse: move over the UI point, hover, press and release
		static void Click(GameHost h, float x, float y)
		{
			Camera cam = h.manager.camera_script.overlay_camera;
			Vector2 px = new Vector2((x / (cam.orthographicSize * cam.aspect) + 1f) * 0.5f * Screen.width,
				(-y / cam.orthographicSize + 1f) * 0.5f * Screen.height);
			EngineHost.SetMouse(px, false);
			h.Frames(3);
			EngineHost.SetMouse(px, true);
			h.Frames(1);
			EngineHost.SetMouse(px, false);
			h.Frames(3);
		}

		[Fact]
		public void SettingsChangeStyleVolumesAndLanguage()
		{
			GameHost h = ToOptions();
			RGame g = h.game;
			Click(h, 250f, -28f); // settings
			h.RunUntil(GS.GS_SETTINGS);
			h.Frames(10);

			int sfx = g.opt_volume_sfx, music = g.opt_volume_music;
			Click(h, -250f, -160f); // style
			Assert.True(g.opt_classic);
			Assert.True(h.manager.camera_script.classic);
			Click(h, -250f, -72f); // sound
			Assert.Equal((sfx + 1) % 5, g.opt_volume_sfx);
			Assert.Equal(g.v_sfx[g.opt_volume_sfx], g.audio.SOUND_VOLUME_MODIFIER);
			Click(h, -250f, 16f); // music
			Assert.Equal(g.v_music[g.opt_volume_music], g.audio.MUSIC_VOLUME_MODIFIER);
			Assert.NotEqual(music, g.opt_volume_music);

			Click(h, -250f, 104f); // language
			Assert.Equal(1, g.opt_language);
			Assert.Equal("VOLVER", g.LS("MENU_BACK"));
			Assert.Equal("title_spanish_" + UnityManager.ITEXTUREUI, g.url[15].renderer.material.mainTexture.name);
			Assert.Equal("DESPEGUE", g.achieve_manager.achieve_names[0]);
			foreach (string name in new[] { "french", "italian", "portuguese", "english" })
			{
				Click(h, -250f, 104f); // the cycle reaches five languages and wraps
				Assert.Equal(name, g.localizer.language);
			}
			Assert.Equal(0, g.opt_language);

			h.PressUntil(KeyCode.Escape, GS.GS_OPTIONS);
		}

		[Fact]
		public void EachLanguageFileHasEveryKeyOfTheEnglishOne()
		{
			GameHost.Start();
			string dir = Path.Combine(EngineHost.ResourcesRoot, "Languages");
			string english = string.Join(",", Keys(Path.Combine(dir, "english.txt")));
			foreach (string name in new[] { "spanish", "french", "italian", "portuguese" })
				Assert.Equal(english, string.Join(",", Keys(Path.Combine(dir, name + ".txt"))));
		}

		static List<string> Keys(string file)
		{
			List<string> keys = new List<string>();
			foreach (string line in File.ReadAllLines(file, Encoding.Latin1))
			{
				if (line.IndexOf('=') > 0 && line[0] != '#')
					keys.Add(line.Substring(0, line.IndexOf('=')));
			}
			keys.Sort();
			return keys;
		}

		[Fact]
		public void GraphicsListsFullscreenVsyncApplyAndCancel()
		{
			GameHost h = ToOptions();
			RGame g = h.game;
			Choose(h, 4);
			h.RunUntil(GS.GS_GRAPHICS);
			h.Frames(10);

			int vsync = QualitySettings.vSyncCount;
			h.Frames(3, KeyCode.Return); // custom list on: windowed only
			Assert.True(g.opt_gfx_res_custom);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.Return); // fullscreen refused
			Assert.False(g.opt_gfx_fullscreen);
			h.Frames(3, KeyCode.UpArrow);
			h.Frames(3, KeyCode.UpArrow);
			h.Frames(3, KeyCode.Return); // preset list, at 1280x720
			Assert.False(g.opt_gfx_res_custom);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.Return); // next size
			int idx = g.opt_gfx_res_idx;
			Click(h, -250f, 60f); // vsync
			Assert.Equal(1 - vsync, QualitySettings.vSyncCount);
			Click(h, 0f, 148f); // apply
			Resolution r = h.manager.fs_resolutions[idx];
			Assert.Equal(1280, r.width);
			Assert.Equal(800, r.height);
			Assert.Equal(r.height, Screen.height);
			Assert.Equal(640f * 1.6f, RGame.UI_WIDTH, 3); // the UI follows the new shape

			Click(h, -250f, -116f); // another size, not applied
			Assert.Equal(idx + 1, g.opt_gfx_res_idx);
			Click(h, -250f, 266f); // cancel restores the applied one and leaves
			Assert.Equal(idx, g.opt_gfx_res_idx);
			h.RunUntil(GS.GS_OPTIONS);
		}

		[Fact]
		public void AdvancedGraphicsReachTheCameraAndLevels()
		{
			GameHost h = ToOptions();
			RGame g = h.game;
			UnityCamera cam = h.manager.camera_script;
			Choose(h, 4);
			h.RunUntil(GS.GS_GRAPHICS);
			h.Frames(10);
			Click(h, 250f, 266f); // advanced
			h.RunUntil(GS.GS_ADVANCED);
			h.Frames(10);

			int particles = g.opt_gfx_particles;
			h.Frames(3, KeyCode.DownArrow); // the keys take over from the mouse
			h.Frames(3, KeyCode.Return); // particles
			Assert.Equal((particles + 1) % (UnityManager.PARTICLE_MAX + 1), UnityManager.IPARTICLE);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.Return); // pixelate
			Assert.Equal(g.opt_gfx_pixel, cam.pixelate);
			bool bloom = cam.bloom, contrast = cam.contrast, blur = cam.blur;
			Click(h, -250f, -28f);
			Click(h, -250f, 60f);
			Click(h, -250f, 148f);
			Assert.Equal(!bloom, cam.bloom);
			Assert.Equal(!contrast, cam.contrast);
			Assert.Equal(!blur, cam.blur);
			Assert.Equal(cam.bloom, g.opt_gfx_bloom);

			h.PressUntil(KeyCode.Escape, GS.GS_GRAPHICS);
			UnityManager.IPARTICLE = 2; // the level is static: back to the default for later tests
		}

		[Fact]
		public void ControlsRebindCancelAndReset()
		{
			GameHost h = ToOptions();
			Controller c = h.game.controller;
			Choose(h, 3);
			h.RunUntil(GS.GS_CONTROLS);
			h.Frames(10);

			Choose(h, 1); // move up: waits for a key
			h.Frames(5);
			Assert.Equal(2, h.game.sub_state);
			h.Frames(6, KeyCode.W);
			Assert.Equal(KeyCode.W, c.kc_kb_up);
			h.Frames(6, KeyCode.W); // the new key drives the menu at once
			Assert.Equal(0, h.game.menu_selection);

			Click(h, -250f, -178f + 73f * 2f + 15f - 32f); // exit
			h.Frames(5);
			Assert.Equal(2, h.game.sub_state);
			h.Frames(6, KeyCode.Escape); // cancels
			Assert.Equal(1, h.game.sub_state);
			Assert.Equal(KeyCode.Q, c.kc_kb_exit);

			Click(h, -212f, -242f); // gamepad page
			Assert.False(h.game.show_kb);
			Click(h, -212f, -242f);
			Click(h, 0f, 292f - 44f); // reset the keyboard
			Assert.Equal(KeyCode.UpArrow, c.kc_kb_up);

			h.PressUntil(KeyCode.Escape, GS.GS_OPTIONS);
		}

		[Fact]
		public void HelpAndBack()
		{
			GameHost h = ToOptions();
			h.PressUntil(KeyCode.Return, GS.GS_HELP);
			h.Frames(10);
			h.PressUntil(KeyCode.Escape, GS.GS_OPTIONS);
			h.Frames(10);
			Click(h, -250f, -28f);
			h.RunUntil(GS.GS_HELP);
			h.Frames(10);
			Click(h, 0f, 266f);
			h.RunUntil(GS.GS_OPTIONS);
		}

		[Fact]
		public void AchievementsListAndOverlayItem()
		{
			GameHost h = ToOptions();
			AchievementManager a = h.game.achieve_manager;
			Click(h, -250f, 60f);
			h.RunUntil(GS.GS_ACHIEVEMENTS);
			h.Frames(10);
			Assert.Equal("TAKE OFF", a.achieve_names[0]);
			Assert.Equal("Destroy " + a.achieve_goal[6] + " boxes.", a.achieve_desc[6]);

			Click(h, 250f, 266f); // platform overlay: no client here, the screen stays
			Assert.Equal(GS.GS_ACHIEVEMENTS, h.game.game_state);
			h.PressUntil(KeyCode.Escape, GS.GS_OPTIONS);
		}

		[Fact]
		public void CreditsTwoPagesThenOptions()
		{
			GameHost h = ToOptions();
			Click(h, 408f, 266f);
			h.RunUntil(GS.GS_CREDITS);
			h.Frames(10);
			h.Frames(3, KeyCode.DownArrow); // the keys take over from the mouse
			h.Frames(3, KeyCode.Return);
			Assert.Equal(1, h.game.credits_stage);
			Assert.Equal(GS.GS_CREDITS, h.game.game_state);
			h.Frames(3, KeyCode.Return);
			h.RunUntil(GS.GS_OPTIONS);
		}

		// No goes back to the main menu (StartTests answers Yes)
		[Fact]
		public void QuitConfirmNoReturns()
		{
			GameHost h = GameHost.ToMainMenu();
			h.PressUntil(KeyCode.Q, GS.GS_QUIT_CONFIRM);
			h.Frames(10);
			Click(h, 0f, 100f); // no
			h.RunUntil(GS.GS_MAIN_MENU);
		}

		// closing the options saves them; the next start on the same data folder restores every one
		[Fact]
		public void OptionsSurviveARestart()
		{
			GameHost h = ToOptions();
			RGame g = h.game;
			string data = EngineHost.DataPath;
			Choose(h, 4); // graphics: vsync, custom size, apply, advanced particles and bloom
			h.RunUntil(GS.GS_GRAPHICS);
			h.Frames(10);
			h.Frames(3, KeyCode.Return);
			Choose(h, 1); // 1600x900
			Choose(h, 2);
			Choose(h, 1);
			h.Frames(3, KeyCode.DownArrow);
			h.Frames(3, KeyCode.DownArrow);
			h.PressUntil(KeyCode.Return, GS.GS_ADVANCED);
			h.Frames(10);
			h.Frames(3, KeyCode.Return);
			Choose(h, 2);
			h.PressUntil(KeyCode.Escape, GS.GS_GRAPHICS);
			h.Frames(10);
			h.PressUntil(KeyCode.Escape, GS.GS_OPTIONS);
			h.Frames(10);
			Choose(h, 3); // controls: weapon on B
			h.RunUntil(GS.GS_CONTROLS);
			h.Frames(10);
			Choose(h, 10);
			h.Frames(5);
			h.Frames(6, KeyCode.B);
			h.PressUntil(KeyCode.Escape, GS.GS_OPTIONS);
			h.Frames(10);
			h.PressUntil(KeyCode.Escape, GS.GS_MAIN_MENU); // close: saves

			int particles = g.opt_gfx_particles, vsync = QualitySettings.vSyncCount, width = Screen.width;
			Assert.NotEqual(2, particles);
			UnityManager.IPARTICLE = 2; // a new process
			h = GameHost.Start(data);
			g = h.game;
			Assert.Equal(particles, UnityManager.IPARTICLE);
			Assert.Equal(vsync, QualitySettings.vSyncCount);
			Assert.Equal(width, Screen.width);
			Assert.False(g.opt_gfx_bloom);
			Assert.Equal(KeyCode.B, g.controller.kc_kb_weapon);
			h.RunUntil(GS.GS_INIT);
			h.RunUntil(GS.GS_MAIN_MENU, 300);
			Assert.False(h.manager.camera_script.bloom);
			UnityManager.IPARTICLE = 2; // the default, for later tests
		}

		[Fact]
		public void CycleLimitOptionBounds()
		{
			RGame g = GameHost.Start().game;
			int v = 1;
			Assert.True(g.CycleLimitOption(ref v, 0, 2));
			Assert.True(g.CycleLimitOption(ref v, 0, 2));
			Assert.Equal(0, v); // past max back to min
			Assert.True(g.CycleLimitOption(ref v, 0, 2, true));
			Assert.Equal(1, v);
			v = 2;
			Assert.True(g.CycleLimitOption(ref v, 0, 2, true));
			Assert.Equal(1, v); // med_limit: the minimum is 1
			Assert.False(g.CycleLimitOption(ref v, 0, 1, true));
			Assert.Equal(1, v); // no range: unchanged
		}

		[Fact]
		public void RebindSwapsATakenKeyOrReplaces()
		{
			Controller c = GameHost.Start().game.controller;
			c.game.captured_input = KeyCode.X; // punch right's key, for punch left
			c.AssignKeyboard(7);
			Assert.Equal(KeyCode.X, c.kc_kb_fire_left);
			Assert.Equal(KeyCode.Z, c.kc_kb_fire_right);
			c.game.captured_input = KeyCode.F;
			c.AssignKeyboard(9);
			Assert.Equal(KeyCode.F, c.kc_kb_dash);
			Assert.Equal(KeyCode.V, c.kc_kb_weapon); // a free key: the others keep theirs
			c.game.captured_input = KeyCode.JoystickButton3; // weapon's button, for dash
			c.AssignGamepad(9);
			Assert.Equal(KeyCode.JoystickButton3, c.kc_gp_dash);
			Assert.Equal(KeyCode.JoystickButton0, c.kc_gp_weapon);
		}
	}
}
