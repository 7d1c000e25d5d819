// Stand-in for the game engine's rendering API: no renderer, so textures, materials, meshes and cameras only keep what they are given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Image with a size in pixels; there are no pixels here.
	public class Texture : Object
	{
		protected Texture()
		{
		}
	}

	// A still texture. Textures loaded by name are blank 4x4 placeholders (the art is missing).
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}

	// A blank movie: plays for its duration (EngineHost advances it each frame) and then stops.
	public class MovieTexture : Texture
	{
		// Length given to movies loaded by name, whose real length is unknown.
		public const float PlaceholderDuration = 3f;

		readonly float movie_duration;
		readonly AudioClip sound;
		float position;
		bool playing;

		// Blank movie of the given length; its sound track is a blank clip of the same length.
		public MovieTexture(string name, float duration)
		{
			this.name = name;
			movie_duration = Math.Max(0f, duration);
			sound = new AudioClip(name, movie_duration);
		}

		public AudioClip audioClip
		{
			get { return sound; }
		}

		public bool isPlaying
		{
			get { return playing; }
		}

		// Starts or resumes; a movie that ran to its end starts over.
		public void Play()
		{
			if (playing)
				return;
			playing = true;
			EngineHost.AddPlayingMovie(this);
		}

		// Stops where it is.
		public void Pause()
		{
			playing = false;
		}

		// Called by EngineHost once a frame while playing.
		internal void Advance(float dt)
		{
			if (!playing)
				return;
			position += dt;
			// Small tolerance so a whole number of frames ends the movie despite float sums.
			if (position >= movie_duration - 1e-4f)
			{
				playing = false;
				position = 0f;
			}
		}
	}

	// Shader settings: keeps every value it is given.
	public class Material : Object
	{
		const string MainTex = "_MainTex";

		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public Material(string name)
		{
			this.name = name;
			color = Color.white;
		}

		// Copy of another material (name and all values).
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			vectors = new Dictionary<string, Vector4>(source.vectors);
		}

		public Color color { get; set; }

		// The texture named "_MainTex".
		public Texture mainTexture
		{
			get { return GetTexture(MainTex); }
			set { SetTexture(MainTex, value); }
		}

		public void SetFloat(string property, float value)
		{
			floats[property] = value;
		}

		public void SetTexture(string property, Texture texture)
		{
			textures[property] = texture;
		}

		// null when never set.
		public Texture GetTexture(string property)
		{
			Texture t;
			return textures.TryGetValue(property, out t) ? t : null;
		}

		public void SetVector(string property, Vector4 value)
		{
			vectors[property] = value;
		}
	}

	// Triangle mesh data. Setting an array keeps a copy (as an upload would); getters return the kept array.
	public class Mesh : Object
	{
		Vector3[] mesh_vertices = new Vector3[0];
		Vector2[] mesh_uv = new Vector2[0];
		Color[] mesh_colors = new Color[0];
		int[] mesh_triangles = new int[0];

		public Vector3[] vertices
		{
			get { return mesh_vertices; }
			set { mesh_vertices = Copy(value); }
		}

		public Vector2[] uv
		{
			get { return mesh_uv; }
			set { mesh_uv = Copy(value); }
		}

		public Color[] colors
		{
			get { return mesh_colors; }
			set { mesh_colors = Copy(value); }
		}

		public int[] triangles
		{
			get { return mesh_triangles; }
			set { mesh_triangles = Copy(value); }
		}

		// Empties all arrays.
		public void Clear()
		{
			mesh_vertices = new Vector3[0];
			mesh_uv = new Vector2[0];
			mesh_colors = new Color[0];
			mesh_triangles = new int[0];
		}

		// Hint for frequent updates; nothing to do here.
		public void MarkDynamic()
		{
		}

		static T[] Copy<T>(T[] a)
		{
			return a == null ? new T[0] : (T[])a.Clone();
		}
	}

	// Holds the mesh of a game object.
	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	// Draws nothing; keeps its material and switch.
	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	// A camera: keeps its settings; ScreenPointToRay does the orthographic maths.
	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;

		// Width over height of the screen.
		public float aspect
		{
			get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; }
		}

		// Ray into the scene through a screen pixel (origin bottom-left). Always orthographic (the game is 2D):
		// the ray starts on the camera plane and points along +z.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 cam = transform == null ? Vector3.zero : transform.position;
			float w = Math.Max(1, Screen.width);
			float h = Math.Max(1, Screen.height);
			float x = cam.x + (pos.x / w * 2f - 1f) * orthographicSize * aspect;
			float y = cam.y + (pos.y / h * 2f - 1f) * orthographicSize;
			return new Ray(new Vector3(x, y, cam.z), new Vector3(0f, 0f, 1f));
		}
	}
}
