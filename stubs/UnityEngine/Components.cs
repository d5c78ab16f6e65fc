// Stand-in for the Unity engine: rendering, audio, camera, physics and terrain components, with no renderer
// or physics simulation behind them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; name = source.name; foreach (var p in source.properties) properties[p.Key] = p.Value; }
		public void SetFloat(string property, float value) => properties[property] = value;
		public float GetFloat(string property) => properties.TryGetValue(property, out var v) && v is float f ? f : 0f;
		public void SetTexture(string property, Texture value) => properties[property] = value;
		public Texture GetTexture(string property) => properties.TryGetValue(property, out var v) ? v as Texture : null;
		public void SetTextureOffset(string property, Vector2 offset) => properties[property + "_ST"] = offset;
		public Vector2 GetTextureOffset(string property) => properties.TryGetValue(property + "_ST", out var v) && v is Vector2 o ? o : Vector2.zero;
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
	}

	public class Renderer : Component
	{
		Material shared = new Material(), own;
		public bool enabled = true;
		public Material sharedMaterial { get => shared; set { shared = value; own = null; } }
		// The renderer's own copy of its material, made on first use as Unity does.
		public Material material { get => own ??= new Material(shared); set { own = value; shared = value; } }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public enum TextureFormat { ARGB32 = 5, RGB24 = 3 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
		public bool Resize(int w, int h, TextureFormat format, bool hasMipMap) => Resize(w, h);
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		/// <summary>
		/// Does nothing in this stub; in Unity, Apply uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply() { }
		// Reads the screen into the texture; with no renderer the stand-in screen is blank.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
		}

		// An uncompressed RGBA PNG of the pixels.
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255));
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			WriteInt(header, width); WriteInt(header, height);
			header.Write(new byte[] { 8, 6, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Fastest, true)) raw.WriteTo(z);
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void WriteInt(Stream s, int v) => s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(s, (int)~crc);
		}
	}

	public class Sprite : Object { }

	public class Light : Behaviour
	{
		public float range = 10f, intensity = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	// Plays its clips by name; with no animation data a clip plays for no time, so only the last played name is kept.
	public class Animation : Behaviour
	{
		public string lastPlayed;
		public int playCount;
		public bool Play() => Play("");
		/// <summary>
		/// Returns true for any name. Unity returns false when no clip by that name can be played.
		/// </summary>
		public bool Play(string animation) { lastPlayed = animation; playCount++; return true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		float vol = 1f;
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		public int playCount;
		public AudioClip lastOneShot;
		public bool isPlaying { get; private set; }
		public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
		/// <summary>
		/// isPlaying stays true until Stop, even with no clip or a clip that does not loop. In
		/// Unity it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; playCount++; }
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip c) { lastOneShot = c; playCount++; }
		/// <summary>
		/// The volumeScale argument is ignored here, where Unity scales the shot's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();
		public float farClipPlane = 1000f, depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Camera() { cameras.Add(this); }
		internal static void Reset() => cameras.Clear();
		internal static IEnumerable<Camera> allCameras => cameras.Where(c => !c.destroyed && c.isActiveAndEnabled).ToList();
		public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
		// No renderer: rendering draws nothing.
		public void Render() { }
	}
}
