// Plain stand-in for the Unity engine, written for this project: renderers, sprites, textures, lights, particles, cameras, audio and animators hold their values and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object { public Color color = Color.white; }
	public class Font : Object { public Material material = new Material(); }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public Material material = new Material();
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public bool isVisible
		{
			get
			{
				var cam = Camera.main;
				// Only Camera.main and the bounds center are tested here; Unity counts a renderer
				// as visible when any camera, scene view included, renders it.
				if (cam == null || !enabled || !gameObject.activeInHierarchy) return false;
				Vector3 v = cam.WorldToViewportPoint(bounds.center);
				return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(b.center), new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), 0));
			}
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		Vector2 pivot;
		float pixelsPerUnit;
		public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
			=> new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture?.name };
	}

	public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		/// <summary>
		/// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
		/// according to the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		public Color[] GetPixels() => (Color[])pixels.Clone();
		/// <summary>
		/// The body is empty, so nothing is uploaded, unlike Unity, where Apply sends the pixel
		/// changes to the GPU.
		/// </summary>
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f, range = 10f;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying => playing;
		public void Play() => playing = true;
		public void Stop() => playing = false;
	}

	public class Camera : Behaviour
	{
		internal static Camera current_;
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public static Camera current => current_;
		public static Camera main
		{
			get
			{
				// Unity's Camera.main returns only an enabled camera tagged MainCamera, and
				// otherwise null; this stub prefers the camera given to SetupCurrent and falls
				// back to any enabled camera.
				if (current_ != null && current_.enabled && current_.gameObject.activeInHierarchy) return current_;
				Camera any = null;
				foreach (var g in World.objects)
					if (g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled)
					{
						if (g.tag == "MainCamera") return c;
						any ??= c;
					}
				return any;
			}
		}
		public static void SetupCurrent(Camera c) => current_ = c;
		public float aspect => (float)Screen.width / Screen.height;
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographic ? orthographicSize : l.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			if (h == 0) h = 1e-6f;
			return new Vector3(0.5f + l.x / (2 * h * aspect), 0.5f + l.y / (2 * h), l.z);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float volume_ = 1f;
		public float volume { get => volume_; set => volume_ = Mathf.Clamp01(value); }
		public float pitch = 1f;
		public bool loop, playOnAwake = true;
		float started = float.NaN, stopAt;
		public bool isPlaying => !float.IsNaN(started) && (loop || Time.unscaledTime < stopAt);
		public void Play()
		{
			started = Time.unscaledTime;
			stopAt = started + (clip != null ? clip.length / Math.Max(Math.Abs(pitch), 0.01f) : 0);
		}
		public void Stop() => started = float.NaN;
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) => name == state || name == "Base Layer." + state;
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
		readonly Dictionary<string, string> triggerMap = new Dictionary<string, string>();
		readonly Dictionary<string, (string next, float seconds)> follow = new Dictionary<string, (string, float)>();
		readonly HashSet<string> triggers = new HashSet<string>();
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		string state = "";
		float inState;
		public float speed = 1f;

		public void MapTrigger(string trigger, string state) => triggerMap[trigger] = state;
		public void MapFollow(string state, string next, float seconds) => follow[state] = (next, seconds);

		/// <summary>
		/// This uses string.GetHashCode, which .NET randomizes per process, and Play(int) only
		/// finds names that were hashed here earlier; Unity's hash is fixed for a given name.
		/// </summary>
		public static int StringToHash(string name) { int h = name.GetHashCode(); hashes[h] = name; return h; }
		public void SetTrigger(string name) => triggers.Add(name);
		public void ResetTrigger(string name) => triggers.Remove(name);
		public void SetBool(string name, bool value) => values[name] = value;
		public bool GetBool(string name) => values.TryGetValue(name, out var v) && v is bool b && b;
		public void SetFloat(string name, float value) => values[name] = value;
		public void Play(string stateName) { state = stateName; inState = 0; }
		public void Play(int stateNameHash) { if (hashes.TryGetValue(stateNameHash, out var s)) Play(s); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
			=> new AnimatorStateInfo { state = state, normalizedTime = follow.TryGetValue(state, out var f) && f.seconds > 0 ? inState / f.seconds : inState };

		internal void Advance(float dt)
		{
			foreach (var t in new List<string>(triggers))
				if (triggerMap.TryGetValue(t, out var s)) { triggers.Remove(t); Play(s); }
			inState += dt * speed;
			for (int i = 0; i < 16 && follow.TryGetValue(state, out var f) && inState >= f.seconds; i++)
			{
				float rest = inState - f.seconds;
				Play(f.next);
				inState = rest;
			}
		}
	}
}
