using UnityEngine;

namespace Ralvelia
{
	// One quad mesh the drawing code fills each frame: 4 vertices a quad (BL, TL, TR, BR), buffers shared with RGame
	public class UnityRenderLayer : MonoBehaviour
	{
		public Material material; // set before InitRenderLayer
		public int atlas_index = -1; // atlas the quads' UVs come from, -1 = a whole texture
		public int X_QUADS_MIN; // quads at start
		public int X_QUADS_STEP; // quads added when a frame fills the buffer
		public int X_STEPS; // most steps, the first included

		public int MXnumQuads;
		public Vector3[] MXvertices;
		public Vector2[] MXUVs;
		public Color[] MXcolors;

		public int steps;
		public Mesh mesh;
		public int quads_drawn;

		void Awake()
		{
			mesh = gameObject.AddComponent<MeshFilter>().mesh = new Mesh();
			mesh.MarkDynamic();
			gameObject.AddComponent<MeshRenderer>();
		}

		public void InitRenderLayer(int i)
		{
			gameObject.name = "RenderLayer" + i;
			renderer.material = new Material(material);
			steps = 1;
			Allocate(X_QUADS_MIN);
		}

		void Allocate(int quads)
		{
			MXnumQuads = quads;
			MXvertices = new Vector3[quads * 4];
			MXUVs = new Vector2[quads * 4];
			MXcolors = new Color[quads * 4];
			mesh.Clear();
			mesh.vertices = MXvertices;
			mesh.uv = MXUVs;
			mesh.colors = MXcolors;
			mesh.triangles = new int[0];
		}

		// hands the first n quads to the mesh; the rest are not drawn. A full buffer grows by a step
		// for the next frame while steps remain.
		public void EndDrawing(int n)
		{
			quads_drawn = n;
			int[] tris = new int[n * 6];
			for (int q = 0; q < n; q++)
			{
				tris[q * 6] = q * 4;
				tris[q * 6 + 1] = q * 4 + 1;
				tris[q * 6 + 2] = q * 4 + 2;
				tris[q * 6 + 3] = q * 4;
				tris[q * 6 + 4] = q * 4 + 2;
				tris[q * 6 + 5] = q * 4 + 3;
			}
			mesh.vertices = MXvertices;
			mesh.uv = MXUVs;
			mesh.colors = MXcolors;
			mesh.triangles = tris;

			if (n >= MXnumQuads && steps < X_STEPS)
			{
				steps++;
				Allocate(MXnumQuads + X_QUADS_STEP);
			}
		}

		// a new material that keeps the current texture
		public void SetNewMaterial(Material m)
		{
			Texture t = renderer.material.mainTexture;
			material = m;
			renderer.material = new Material(m);
			renderer.material.mainTexture = t;
		}

		public void SetSkyLayer() { gameObject.layer = UnityCamera.LAYER_SKY; }
		public void SetSky2Layer() { gameObject.layer = UnityCamera.LAYER_SKY2; }
		public void SetMain2Layer() { gameObject.layer = UnityCamera.LAYER_MAIN2; }
		public void SetOverlayLayer() { gameObject.layer = UnityCamera.LAYER_OVERLAY; }
		public void SetOverlay2Layer() { gameObject.layer = UnityCamera.LAYER_OVERLAY2; }
		public void SetMapLayer() { gameObject.layer = UnityCamera.LAYER_MAP; }
	}
}
