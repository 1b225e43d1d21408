// Stand-in for Unity's assets and media components: Texture, Texture2D (a blank image), TextAsset,
// Font, Material, Renderer, AudioClip/AudioSource, Animation with clips that
// advance in time and fire their events, ParticleSystem and TrailRenderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format and mipChain arguments are ignored. Unity creates the texture in the given
		/// format, with or without mipmaps, but this stub keeps only the width and height.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		/// <summary>
		/// The body is empty. Unity copies the source rectangle of the active render target into
		/// the texture at destX, destY, but here the texture's contents never change.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		/// <summary>
		/// The body is empty. Unity uploads pending pixel changes to the GPU here, while this stub
		/// has no pixel data to upload.
		/// </summary>
		public void Apply() { }

		/// <summary>A valid PNG of the texture's size, every pixel black (nothing is rendered here).</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			Put(ihdr, 0, (uint)width); Put(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Put(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			Put(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte x in head.Skip(4).Concat(data))
			{
				crc ^= x;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] c = new byte[4];
			Put(c, 0, crc ^ 0xFFFFFFFF);
			s.Write(c, 0, 4);
		}
	}

	public class RenderTexture : Texture { }

	public class TextAsset : Object
	{
		string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public class Font : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source)
		{
			mainTexture = source.mainTexture;
			color = source.color;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			name = source.name;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material();
		Material own;
		/// <summary>As in Unity, the first access gives this renderer its own copy of the material.</summary>
		public Material material
		{
			get { if (own == null) { own = new Material(shared); shared = own; } return own; }
			set { shared = own = value; }
		}
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		/// <summary>
		/// Unity gives the world-space box around the rendered mesh. This stub instead centres a
		/// box on the transform's position and uses its lossy scale as the size, so an object at
		/// unit scale always gets a 1×1×1 box.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		internal override Component CloneFor(GameObject target)
		{
			Renderer r = (Renderer)base.CloneFor(target);
			r.own = null;
			return r;
		}
	}
	public class MeshRenderer : Renderer { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		public float spatialBlend;
		bool playing;

		/// <summary>
		/// In Unity, isPlaying turns false once a non-looping clip has finished. Here it stays true
		/// from Play until Stop, as long as a clip is set.
		/// </summary>
		public bool isPlaying { get { return playing && clip != null; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		/// <summary>
		/// The body is empty. Unity plays the clip once alongside the current sound, but here
		/// nothing plays and isPlaying does not change.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Once;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public sealed class AnimationState
	{
		internal AnimationClip clip;
		internal bool enabled;
		public string name;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		public float normalizedTime
		{
			get { return clip.length > 0 ? time / clip.length : 0f; }
			set { time = value * clip.length; }
		}
	}

	/// <summary>Legacy Animation: named clips with speed and time; playing clips advance each frame,
	/// fire their events by SendMessage, and stop at their end unless they loop.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip c, string newName)
		{
			states[newName] = new AnimationState { clip = c, name = newName, wrapMode = c.wrapMode };
			if (clip == null) clip = c;
		}
		public AnimationState this[string n] { get { AnimationState s; states.TryGetValue(n, out s); return s; } }

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string n) { AnimationState s = this[n]; return s != null && s.enabled; }

		public bool Play()
		{
			if (clip == null) return false;
			foreach (AnimationState s in states.Values)
				if (s.clip == clip) return Play(s.name);
			return false;
		}
		public bool Play(string n)
		{
			AnimationState s = this[n];
			if (s == null) { Debug.LogWarning("The animation state " + n + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states.Values) if (o != s) o.enabled = false;
			if (!s.enabled)
			{
				s.enabled = true;
				if (s.speed < 0 && s.time <= 0) s.time = s.clip.length;
				else if (s.speed >= 0 && s.time >= s.clip.length) s.time = 0;
			}
			return true;
		}
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string n) { AnimationState s = this[n]; if (s != null) { s.enabled = false; s.time = 0; } }

		internal static void AdvanceAll(float dt)
		{
			foreach (GameObject go in Engine.LiveObjects().ToList())
			{
				if (!go.activeInHierarchy) continue;
				Animation a = go.GetComponent<Animation>();
				if (a != null && a.enabled) a.Advance(dt);
			}
		}

		void Advance(float dt)
		{
			foreach (AnimationState s in states.Values.Where(x => x.enabled).ToList())
			{
				float before = s.time;
				s.time += dt * s.speed;
				float len = s.clip.length;
				foreach (AnimationEvent e in s.clip.events)
					if ((s.speed >= 0 && e.time > before && e.time <= s.time) || (s.speed < 0 && e.time < before && e.time >= s.time))
						go.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
				bool loops = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
				if (loops && len > 0) { s.time %= len; if (s.time < 0) s.time += len; }
				else if (s.time >= len || s.time <= 0 && s.speed < 0)
				{
					s.enabled = false;
					s.time = s.wrapMode == WrapMode.ClampForever ? len : 0;
				}
			}
		}

		internal override Component CloneFor(GameObject target)
		{
			Animation a = (Animation)base.CloneFor(target);
			a.states = states.ToDictionary(kv => kv.Key, kv => new AnimationState { clip = kv.Value.clip, name = kv.Key, speed = kv.Value.speed, wrapMode = kv.Value.wrapMode });
			return a;
		}

		void OnDisable() { }
	}

	public class ParticleSystem : Component
	{
		bool playing = true;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		/// <summary>
		/// withChildren is ignored, so child particle systems are not started or stopped as they
		/// are in Unity.
		/// </summary>
		public void Play(bool withChildren) { playing = true; }
		public void Stop(bool withChildren) { playing = false; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}
}
