using UnityEngine;
using Ralvelia;
using Xunit;

namespace Ralvelia.Tests
{
	// combat: punches, weapons, robots, props, damage and death, cleared rooms, and the rules they rest on
	public class CombatTests
	{
		// a first run to the main menu, then New game, quest 1, the offered difficulty, slot 1, the
		// intro movie skipped; she has the punch (as its upgrade gives it) and walks into room 01 (two
		// robots, a crate, a barrel, a blast switch and its steel door)
		static GameHost ToRoom01()
		{
			GameHost h = GameHost.NewGame();
			h.game.player.upgrade_level[PPGUpgrade.ABILITY_PUNCH] = 1;
			h.WalkInto(1, KeyCode.RightArrow, 40);
			return h;
		}

		// walks toward x, punching with the key every few frames, until done or max frames
		static void PunchToward(GameHost h, float x, KeyCode punch, System.Func<bool> done, int max = 1200)
		{
			Player p = h.game.player;
			for (int i = 0; i < max && !done(); i++)
			{
				KeyCode walk = p.position.x < x - 1f ? KeyCode.RightArrow : p.position.x > x + 1f ? KeyCode.LeftArrow : KeyCode.None;
				if (i % 8 == 0)
					h.Hold(1, walk, punch);
				else
					h.Hold(1, walk);
			}
			Assert.True(done());
		}

		static int LiveParticles(RGame g)
		{
			int n = 0;
			foreach (Particle pa in g.pm_front.particle)
				if (pa.alive) n++;
			return n;
		}

		[Fact]
		public void HerPunchesWreckARobotWithEffectsThatFade()
		{
			GameHost h = ToRoom01();
			RGame g = h.game;
			Enemy hopper = g.enemy_manager.enemy[0];
			Assert.Equal(EnemyType.HOPPER, hopper.type);

			PunchToward(h, -20f, KeyCode.X, () => !hopper.alive);
			Assert.Equal(1, g.robots_destroyed);
			Assert.Equal(1, g.achieve_manager.achieve_value[(int)AchieveType.VAR_DESTROY_X_ROBOTS]);
			Assert.True(LiveParticles(g) > 0);
			g.enemy_manager.enemy[1].Remove(); // the other robot, out of the way
			h.Frames(240);
			Assert.Equal(0, LiveParticles(g));
		}

		[Fact]
		public void RobotsComeAndShootAHitBlinksAndAtZeroTheDeathMenuComes()
		{
			GameHost h = ToRoom01();
			RGame g = h.game;
			Player p = g.player;
			Vector2 start = g.enemy_manager.enemy[0].position;
			bool shot = false;
			for (int i = 0; i < 900 && p.hit_points == p.hp_max; i++)
			{
				h.Frames(1);
				foreach (Projectile pr in g.proj_manager.proj)
					shot |= pr.alive && pr.type == ProjectileType.ENEMY_MISSILE;
			}
			Assert.True(shot);
			Assert.NotEqual(start, g.enemy_manager.enemy[0].position);
			Assert.True(p.hit_points < p.hp_max && p.invulnerable && p.health_flash > 0f);
			int drawn = g.url[10].quads_drawn; // she blinks: drawn every other frame
			h.Frames(1);
			Assert.NotEqual(drawn, g.url[10].quads_drawn);

			p.hit_points = 1f;
			for (int i = 0; i < 900 && p.alive; i++)
				h.Frames(1);
			Assert.True(p.dead && !p.alive);
			Assert.Equal(6, g.sub_state);
			Assert.True(g.ui_manager.TypeExists(UIElementType.DEATH_MENU));
			Assert.True(g.death_filter > 0f);
			h.Frames(2); // the menu sets itself up
			h.Frames(3, KeyCode.DownArrow);
			h.PressUntil(KeyCode.Return, RGame.GameState.GS_MAIN_MENU); // main menu
		}

		[Fact]
		public void AfterAWeaponUpgradeSheSwitchesAndItsLaserAndShotsHurtPropsAndRobots()
		{
			GameHost h = ToRoom01();
			RGame g = h.game;
			Player p = g.player;
			p.weapon_level[PPGWeapon.ENERGY] = 1; // as the weapon upgrades give them
			p.weapon_level[PPGWeapon.LASER] = 1;
			g.localizer.LoadLanguage("english");
			h.Hold(20, KeyCode.RightArrow); // away from the door
			h.Frames(2, KeyCode.V);
			Assert.Equal(PPGWeapon.EYE_LASER, p.weapon_current);
			Assert.True(p.weapon_flash > 2.5f);
			Assert.Equal("EYE LASER", g.GetWeaponName());

			Prop crate = g.prop_manager.prop[0];
			Assert.Equal(PropType.CRATE, crate.type);
			h.Hold(60, KeyCode.X); // charge to the right, then let go: the beam burns the crate away
			h.Frames(40);
			Assert.False(crate.alive);
			Assert.True(p.power_points < p.pp_max);

			h.Frames(2, KeyCode.V); // back round to the energy blast
			Assert.Equal(PPGWeapon.ENERGY_BLAST, p.weapon_current);
			Enemy hopper = g.enemy_manager.enemy[0]; // no crate in its way now
			for (int i = 0; i < 1200 && hopper.hit_points == hopper.hp_max; i++)
			{
				// charged, let go when it comes near on her level
				Vector2 d = hopper.position - p.position;
				h.Hold(1, p.charge_beam >= 1.5f && d.y > -2.5f && d.x > 4f && d.x < 25f ? KeyCode.None : KeyCode.X);
			}
			Assert.True(hopper.hit_points < hopper.hp_max);
		}

		[Fact]
		public void ACrateBreaksABarrelBlowsUpTheSwitchOpensItsDoorAndBrokenPropsStayBroken()
		{
			GameHost h = ToRoom01();
			RGame g = h.game;
			Player p = g.player;
			g.enemy_manager.DestroyAll(); // no robots in the way
			Prop crate = g.prop_manager.prop[0], barrel = g.prop_manager.prop[1], sw = g.prop_manager.prop[2], door = g.prop_manager.prop[3];
			Assert.Equal(PropType.BARREL, barrel.type);
			Assert.Equal(PropType.STEEL_DOOR, door.type);

			PunchToward(h, -44f, KeyCode.X, () => !crate.alive);
			Assert.Equal(1, g.achieve_manager.achieve_value[(int)AchieveType.VAR_DESTROY_X_BOXES]);

			float hp = p.hit_points;
			PunchToward(h, -34f, KeyCode.X, () => barrel.dying);
			h.Frames(40);
			Assert.False(barrel.alive);
			Assert.True(p.hit_points < hp);

			p.invulnerable = false;
			PunchToward(h, 16f, KeyCode.X, () => door.was_triggered, 2000);
			h.Frames(90);
			Assert.True(door.gone && door.trigger_anim == 1f);

			h.WalkInto(0, KeyCode.LeftArrow, 40);
			h.WalkInto(1, KeyCode.RightArrow, 40);
			int crates = 0, switches = 0;
			foreach (Prop pr in g.prop_manager.prop)
			{
				if (!pr.alive) continue;
				crates += pr.type == PropType.CRATE || pr.type == PropType.BARREL ? 1 : 0;
				switches += pr.type == PropType.BLAST_SWITCH ? 1 : 0;
			}
			Assert.Equal(0, crates);
			Assert.Equal(1, switches);
		}

		[Fact]
		public void TheRoomsLastKillClearsItAndOpensALockedRoom()
		{
			GameHost h = ToRoom01();
			RGame g = h.game;
			g.room_locked = true;
			Enemy a = g.enemy_manager.enemy[0], b = g.enemy_manager.enemy[1];
			a.ApplyDamageExplosion(1000f, Vector2.zero, false);
			Assert.False(g.map_room[1].cleared);
			Assert.True(g.room_locked);
			b.ApplyDamageExplosion(1000f, Vector2.zero, false);
			Assert.True(g.map_room[1].cleared);
			Assert.False(g.room_locked);
			Assert.True(g.ui_manager.TypeExists(UIElementType.BONUS_BOOSTER_MINOR) || g.ui_manager.TypeExists(UIElementType.BONUS_BOOSTER));
			Assert.True(g.ui_manager.TypeExists(UIElementType.TRAP_END));

			// a cleared room comes back with half its robots
			h.WalkInto(0, KeyCode.LeftArrow, 40);
			h.WalkInto(1, KeyCode.RightArrow, 40);
			int alive = 0;
			foreach (Enemy e in g.enemy_manager.enemy)
				if (e.alive) alive++;
			Assert.Equal(1, alive);
		}

		// a robot's shot (an ENEMY_MISSILE, as Enemy.Shoot fires it) that meets her low from the side
		// pushes her away, and up only if she flies
		[Fact]
		public void OneRobotShotLeavesAGirlWithoutFlightOnTheGround()
		{
			GameHost h = GameHost.NewGame();
			Player p = h.game.player;
			h.game.enemy_manager.DestroyAll();
			float y = p.position.y, top = y;
			h.game.proj_manager.CreateProj(ProjectileType.ENEMY_MISSILE, p.position + new Vector2(4f, 0.9f), new Vector2(-25f, 0f), 10f);
			for (int i = 0; i < 90; i++)
			{
				h.Frames(1);
				top = Mathf.Min(top, p.position.y);
			}
			Assert.True(p.hit_points < p.hp_max);
			Assert.True(top > y - 0.5f);
		}

		// boss 1 enters stage 1 (its part-6 flame) once its fight has taken half its hit points
		[Fact]
		public void BossOneReachesStageOnePartwayThroughItsFight()
		{
			GameHost h = GameHost.NewGame();
			RGame g = h.game;
			g.enemy_manager.DestroyAll();
			Enemy boss = g.enemy_manager.enemy[g.enemy_manager.CreateEnemy(g.player.position + new Vector2(0f, -20f), EnemyType.BOSS1, 0, false)];
			h.Frames(30);
			Assert.True(g.room_locked && g.boss_pct == 1f);
			Assert.Equal(0, boss.stage);
			boss.ApplyDamageExplosion(boss.hp_max * 0.6f, Vector2.zero, false);
			h.Frames(1);
			Assert.True(boss.alive);
			Assert.Equal(1, boss.stage);
		}

		[Fact]
		public void ExplosionsFallOffWithDistanceScaleWithDifficultyAndASecondHitIsIgnored()
		{
			GameHost h = ToRoom01();
			RGame g = h.game;
			Player p = g.player;
			g.enemy_manager.DestroyAll();
			Vector2 at = p.position + new Vector2(4f, 0f);

			g.diff_level = 2;
			g.LoadDiffSettings();
			g.PlayerExplosion(at, 10f, 50f, 10f, 0f); // frac (10-4)/10 * 1.25 = 0.75
			Assert.Equal(100f - (40f * 0.75f + 10f), p.hit_points, 3);
			Assert.True(p.invulnerable);
			g.PlayerExplosion(at, 10f, 50f, 10f, 0f);
			Assert.Equal(60f, p.hit_points, 3);

			// robots and props get no difficulty scale; props no minimum
			Enemy e = g.enemy_manager.enemy[g.enemy_manager.CreateEnemy(at, EnemyType.TANK, 0, false)];
			float ehp = e.hit_points;
			g.EnemyExplosion(p.position, 10f, 50f, 10f, 0f);
			Assert.Equal(ehp - (40f * 0.6f + 10f), e.hit_points, 3);
			Prop crate = g.prop_manager.prop[0];
			g.PropExplosion(crate.position + new Vector2(8f, 0f), 10f, 50f, 0f);
			Assert.Equal(20f - 50f * 0.2f, crate.hit_points, 3);
		}
	}
}
