using UnityEngine;

namespace Ralvelia
{
	// The game's three engine cameras and the full-screen effect switches
	public class UnityCamera : MonoBehaviour
	{
		public static float ui_ratio = 1f; // UI height is 640 * ui_ratio units

		// layer numbers the render layers are put on (UnityRenderLayer.Set*Layer)
		public const int LAYER_SKY2 = 8;
		public const int LAYER_SKY = 9;
		public const int LAYER_MAIN2 = 10;
		public const int LAYER_OVERLAY = 11;
		public const int LAYER_OVERLAY2 = 12;
		public const int LAYER_MAP = 13;

		public Camera sky2_camera; // backgrounds; its background colour is the screen's clear colour
		public Camera the_camera; // the level, follows the game camera
		public Camera overlay_camera; // UI, fixed

		public bool blur;
		public bool bloom;
		public bool contrast;
		public bool classic;
		public int pixelate; // 0 off, 1 classic, 2 both
		public bool pixelate_classic;

		void Awake()
		{
			sky2_camera = NewCamera("Sky2Camera", 0, (1 << LAYER_SKY2) | (1 << LAYER_SKY));
			the_camera = NewCamera("MainCamera", 1, 1 | (1 << LAYER_MAIN2)); // layer 0: the layers with no Set*Layer call
			overlay_camera = NewCamera("OverlayCamera", 2, (1 << LAYER_OVERLAY) | (1 << LAYER_OVERLAY2) | (1 << LAYER_MAP));
		}

		Camera NewCamera(string name, float depth, int mask)
		{
			Camera c = new GameObject(name).AddComponent<Camera>();
			c.orthographic = true;
			c.orthographicSize = 320f * ui_ratio;
			c.depth = depth;
			c.cullingMask = mask;
			c.transform.position = new Vector3(0f, 0f, -10f);
			return c;
		}

		// center in game coordinates (y down); scale > 1 zooms in
		public void UpdateCamera(Vector2 center, float scale)
		{
			the_camera.transform.position = new Vector3(center.x, -center.y, -10f);
			the_camera.orthographicSize = 320f * ui_ratio / (GameCamera.VIEW_SCALE * scale);
		}

		public void EnableBlur() { blur = true; }
		public void DisableBlur() { blur = false; }
		public void EnableBloom() { bloom = true; }
		public void DisableBloom() { bloom = false; }
		public void EnableContrast() { contrast = true; }
		public void DisableContrast() { contrast = false; }
		public void SetClassic(bool on) { classic = on; }

		public void SetPixelate(int level, bool classic_style)
		{
			pixelate = level;
			pixelate_classic = classic_style;
		}
	}
}
