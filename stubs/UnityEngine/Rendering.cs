// Stand-in for the game engine's UnityEngine API (console, simulated time): renderers, materials, textures, films, cameras, lights as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		Material mat;

		// The renderer's own material, made on first use.
		public Material material
		{
			get { return mat ?? (mat = new Material((Shader)null)); }
			set { mat = value; }
		}

		/// <summary>
		/// A unit box at the transform; Unity gives the world bounds of the rendered mesh.
		/// </summary>
		public Bounds bounds { get { return Physics.Box(transform, Vector3.zero, Vector3.one); } }
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> cache = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name yields a shader here, made and cached on first request; Unity returns null for
		/// a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!cache.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				cache[name] = s;
			}
			return s;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "Material";
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string prop, Texture tex) { textures[prop] = tex; }
		public Texture GetTexture(string prop)
		{
			Texture t;
			return textures.TryGetValue(prop, out t) ? t : null;
		}
	}

	public class Texture : Object
	{
		public Texture() { }
		public Texture(string name) { this.name = name; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture() { }
		public RenderTexture(string name) : base(name) { }
	}

	// A blank film of a given length; play state follows real time like an AudioSource.
	public class MovieTexture : Texture
	{
		public AudioClip audioClip;
		public float duration;
		Playhead head;

		public MovieTexture(string name, float length, AudioClip audioClip) : base(name)
		{
			duration = length;
			this.audioClip = audioClip;
		}

		public bool isPlaying { get { return head.Running(duration, false); } }

		public void Play()
		{
			if (head.Start(duration, false))
				System.Console.WriteLine("[film] " + name);
		}

		public void Pause() { head.Pause(duration, false); }
		public void Stop() { head.Stop(); }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
	}

	public class Light : Behaviour
	{
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
