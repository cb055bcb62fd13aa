// Plain stand-in for the Unity engine, written for this project: Resources (registered prefabs and the placeholder files) and JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
		static string root;

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			if (cache.TryGetValue((path, type), out var hit) && hit) return hit;
			Object o = Find(path, type);
			if (o != null) { o.name = Path.GetFileName(path); cache[(path, type)] = o; }
			return o;
		}

		static Object Find(string path, Type type)
		{
			if (World.prefabs.TryGetValue(path, out var recipe))
				return type.IsAssignableFrom(typeof(GameObject)) ? new GameObject(Path.GetFileName(path), true) { recipe = recipe } : null;
			root ??= Root(Directory.GetCurrentDirectory()) ?? Root(AppContext.BaseDirectory);
			if (root == null) return null;
			string dir = Path.Combine(root, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f))
			{
				string ext = Path.GetExtension(f).ToLowerInvariant();
				Object o = ext switch
				{
					".png" or ".jpg" => type == typeof(Texture2D) ? Png(f) : Create(Png(f)),
					".wav" => Wav(f),
					".ttf" or ".otf" => new Font(),
					_ => null
				};
				if (o != null && type.IsInstanceOfType(o)) return o;
			}
			return null;
		}

		static string Root(string dir)
		{
			for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && Directory.Exists(Path.Combine(d.FullName, "stubs"))) return d.FullName;
			return null;
		}

		static Sprite Create(Texture2D t) => Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));

		static Texture2D Png(string f)
		{
			var b = File.ReadAllBytes(f);
			int W(int i) => b.Length >= i + 4 ? b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3] : 1;
			// Only the width and height are read from the file header and no pixels are loaded,
			// unlike Unity, which imports the whole image.
			return new Texture2D(Math.Max(1, W(16)), Math.Max(1, W(20)));
		}

		static AudioClip Wav(string f)
		{
			var b = File.ReadAllBytes(f);
			float len = 0;
			int rate = 0, block = 0;
			for (int i = 12; i + 8 <= b.Length;)
			{
				string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if (id == "fmt " && i + 22 <= b.Length) { rate = BitConverter.ToInt32(b, i + 12); block = BitConverter.ToInt16(b, i + 20); }
				if (id == "data" && rate > 0 && block > 0) { len = (float)Math.Min(size, b.Length - i - 8) / block / rate; break; }
				i += 8 + size + (size & 1);
			}
			return new AudioClip { length = len };
		}
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Only public fields are written and read, because every property is removed. Unlike
		/// Unity's JsonUtility, private fields marked for serialization are left out.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { ti => { if (ti.Kind == JsonTypeInfoKind.Object) foreach (var p in ti.Properties.Where(p => !(p.AttributeProvider is FieldInfo)).ToList()) ti.Properties.Remove(p); } } }
		};
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
		/// <summary>Throws ArgumentException on text that is not JSON, as Unity's does.</summary>
		public static T FromJson<T>(string json)
		{
			try { return JsonSerializer.Deserialize<T>(json, options); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
		}
	}
}
