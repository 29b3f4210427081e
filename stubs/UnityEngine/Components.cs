// Stand-in for Unity's built-in components and assets (not the real engine): they hold the values
// the game gives them and draw or play nothing. Animator keeps its parameters; WWW really reads
// its URL and decodes the texture from the bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using StbImageSharp;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly List<string> triggers = new List<string>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		/// <summary>Triggers are kept in the order they were set.</summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public IList<string> Triggers { get { return triggers.AsReadOnly(); } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Camera : Behaviour
	{
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam) return cam;
				}
				return null;
			}
		}
	}

	public class TextMesh : Component { public string text; }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }
	public class Mesh : Object { }

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material instance;
		public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
	}

	public class MeshFilter : Component { public Mesh mesh; }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }
	public class CharacterController : Collider { }

	/// <summary>Reads a file or http URL when made; error holds the failure, texture the decoded image.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		byte[] data;

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
					data = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
				else
					data = File.ReadAllBytes(url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url);
			}
			catch (Exception ex) { error = ex.Message; }
		}

		public string error { get; private set; }
		public byte[] bytes { get { return data; } }
		public bool isDone { get { return true; } }
		public void Dispose() { data = null; }

		/// <summary>The decoded image; bytes that are no image give null.</summary>
		public Texture2D texture
		{
			get
			{
				if (data == null) return null;
				try
				{
					ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
					return new Texture2D(image.Width, image.Height);
				}
				catch (Exception) { return null; }
			}
		}
	}
}
