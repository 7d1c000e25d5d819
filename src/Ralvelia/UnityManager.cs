using UnityEngine;

namespace Ralvelia
{
	// The game's engine component and the program's start: wires the engine objects, creates the game, runs its frames
	public class UnityManager : MonoBehaviour
	{
		public static float ratio = 16f / 9f; // screen width / height
		public static bool fps30; // 30 fps mode (off)

		// option ranges (graphics menus) and the levels in force
		public const int DETAIL_MIN = 0, DETAIL_MAX = 2;
		public const int PARTICLE_MIN = 0, PARTICLE_MAX = 3;
		public const int TEX_MIN = 0, TEX_MAX = 2;
		public const int TEXUI_MIN = 0, TEXUI_MAX = 2;
		public static int IDETAIL = 2;
		public static int IPARTICLE = 2;
		public static int ITEXTURE = 2;
		public static int ITEXTUREUI = 2;

		public RGame game;
		public UnityCamera camera_script;
		public UnityAudioLayer audio_layer_script;
		public UnityRenderLayer[] render_layer_script;
		public Collider box; // plane the mouse rays hit
		public Material default_material;
		public Material level_material;
		public Material levelui_material;
		public Texture noise_cave;
		public Texture noise_sewer;
		public Texture noise_city;
		public Texture noise_factory;

		public Resolution[] fs_resolutions; // the screen's own modes
		public Resolution[] custom_resolutions; // window sizes
		public int FS_RES_NUM;
		public int CUSTOM_RES_NUM;
		public int last_width;

		void Awake()
		{
			ratio = Screen.width / (float)Screen.height;
			last_width = Screen.width;

			camera_script = gameObject.AddComponent<UnityCamera>();
			audio_layer_script = gameObject.AddComponent<UnityAudioLayer>();

			default_material = new Material("Default");
			level_material = new Material("Level");
			levelui_material = new Material("LevelUI");
			render_layer_script = new UnityRenderLayer[17];
			for (int i = 0; i < 17; i++)
				render_layer_script[i] = new GameObject("RenderLayer" + i).AddComponent<UnityRenderLayer>();

			BoxCollider b = new GameObject("MouseBox").AddComponent<BoxCollider>();
			b.size = new Vector3(100000f, 100000f, 1f);
			box = b;

			noise_cave = Resources.Load<Texture2D>("Textures/noise_cave");
			noise_sewer = Resources.Load<Texture2D>("Textures/noise_sewer");
			noise_city = Resources.Load<Texture2D>("Textures/noise_city");
			noise_factory = Resources.Load<Texture2D>("Textures/noise_factory");

			fs_resolutions = Screen.resolutions;
			FS_RES_NUM = fs_resolutions.Length;
			custom_resolutions = new Resolution[] { Res(960, 540), Res(1280, 720), Res(1600, 900), Res(1920, 1080) };
			CUSTOM_RES_NUM = custom_resolutions.Length;
		}

		static Resolution Res(int w, int h)
		{
			Resolution r = new Resolution();
			r.width = w;
			r.height = h;
			return r;
		}

		void Start()
		{
			game = new RGame(this);

			// the options just loaded take effect
			IDETAIL = game.opt_gfx_detail;
			IPARTICLE = game.opt_gfx_particles;
			ITEXTURE = game.opt_gfx_tex;
			ITEXTUREUI = game.opt_gfx_texui;
			QualitySettings.vSyncCount = game.opt_gfx_vsync ? 1 : 0;
			if (game.opt_gfx_res_idx >= 0)
			{
				if (game.opt_gfx_res_custom)
					SetCustomResolution(game.opt_gfx_res_idx);
				else
					SetFSResolution(game.opt_gfx_res_idx, game.opt_gfx_fullscreen);
			}

			game.InitAtlasUVs();
			game.InitDrawing();

			game.intro_movie = Resources.Load<MovieTexture>("Movies/intro");
			game.url[RGame.qid_bg_mesh].renderer.material.mainTexture = game.intro_movie;
			SetTexturesBase();
			SetTexturesUI();
			LoadGirlsLow(false);

			game.Initialize();
		}

		void Update()
		{
			game.UpdateInput();
			game.Update();
			game.Draw();
		}

		// the engine is closing: options and progress are written first
		void OnApplicationQuit()
		{
			game.SaveToDevice();
		}

		// end of the intro movie: the studio logo on the backdrop layer
		public void SetGradientBarRG()
		{
			game.url[RGame.qid_bg_mesh].renderer.material.mainTexture = Resources.Load<Texture2D>("Textures/logo_rg");
		}

		// end of the logos: the gradient the menus draw behind them
		public void SetGradientBar()
		{
			game.url[RGame.qid_bg_mesh].renderer.material.mainTexture = Resources.Load<Texture2D>("Textures/gradient_bar");
		}

		// gives a layer a new material (when one is given) and the texture of that name
		public void SetTextureByName(UnityRenderLayer layer, Material material, Texture texture, string tex_name, bool ui)
		{
			if (material != null)
				layer.SetNewMaterial(material);
			if (texture == null)
				texture = Resources.Load<Texture2D>("Textures/" + tex_name + "_" + (ui ? ITEXTUREUI : ITEXTURE));
			layer.renderer.material.mainTexture = texture;
		}

		// the atlas textures of the level layers, at the texture level in force
		public void SetTexturesBase()
		{
			for (int i = 4; i <= 12; i++)
			{
				if (i != 5 && i < 8 || i > 10)
					SetAtlasTexture(i, false);
			}
		}

		// the atlas texture of the UI and map layers
		public void SetTexturesUI()
		{
			SetAtlasTexture(RGame.qid_effectf_mesh, true);
			SetAtlasTexture(RGame.qid_overlays_mesh, true);
		}

		// the girls' layers use the high-resolution atlases (movies)
		public void LoadGirlsHigh()
		{
			SetGirls(game.opt_classic ? 16 : 12);
		}

		// the girls' layers use the low-resolution atlases; with reload the other textures follow too (style change)
		public void LoadGirlsLow(bool reload)
		{
			SetGirls(game.opt_classic ? 6 : 2);
			if (reload)
				SetTexturesBase();
		}

		void SetGirls(int first_atlas)
		{
			for (int i = 0; i < 3; i++)
			{
				game.url[RGame.qid_player_mesh + i].atlas_index = first_atlas + i;
				SetAtlasTexture(RGame.qid_player_mesh + i, false);
			}
		}

		void SetAtlasTexture(int layer, bool ui)
		{
			SetTextureByName(game.url[layer], null, null, "atlas" + game.url[layer].atlas_index, ui);
		}

		// index of the resolution whose width is closest to last_width
		public int ClosestResIndex(bool custom)
		{
			Resolution[] list = custom ? custom_resolutions : fs_resolutions;
			int best = 0;
			for (int i = 1; i < list.Length; i++)
			{
				if (Mathf.Abs(list[i].width - last_width) < Mathf.Abs(list[best].width - last_width))
					best = i;
			}
			return best;
		}

		public void SetCustomResolution(int i)
		{
			SetResolution(custom_resolutions[i].width, custom_resolutions[i].height, false);
		}

		public void SetFSResolution(int i, bool fullscreen)
		{
			SetResolution(fs_resolutions[i].width, fs_resolutions[i].height, fullscreen);
		}

		// the screen takes the size and the UI layout follows
		void SetResolution(int w, int h, bool fullscreen)
		{
			Screen.SetResolution(w, h, fullscreen);
			last_width = w;
			ratio = w / (float)h;
			if (game.url != null)
			{
				game.InitUISizes();
				game.SetBGColor();
			}
		}
	}
}
