// A plain stand-in for the Unity engine: input, logging, the application and loading the game's placeholder assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Space, Return, Escape, BackQuote, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8,
		Equals, Minus, UpArrow, DownArrow, LeftArrow, RightArrow, A, D, S, W, J, M
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(),
			pressedNext = new HashSet<KeyCode>(), releaseAfter = new HashSet<KeyCode>();
		static float horizontal;
		internal static Vector2 mouse;
		internal static bool mouseButton, mouseWasDown;
		static GameObject hover, pressedOn;

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		public static float GetAxis(string axis)
		{
			// Any axis other than Horizontal reads 0 here. Unity defines Vertical by default and
			// throws for an axis not set up in its input settings.
			if (axis != "Horizontal") return 0;
			return horizontal;
		}

		internal static void Clear()
		{
			held.Clear(); down.Clear(); pressedNext.Clear(); releaseAfter.Clear();
			horizontal = 0; mouseButton = mouseWasDown = false; hover = pressedOn = null;
		}

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressedNext);
			pressedNext.Clear();
			float target = (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
			horizontal = Mathf.MoveTowards(horizontal, target, 3 * World.Step);
		}

		internal static void EndFrame()
		{
			held.ExceptWith(releaseAfter);
			releaseAfter.Clear();
		}

		// The messages OnMouseEnter/Over/Exit/Down/Up go to the object whose collider holds the pointer.
		internal static void MouseEvents()
		{
			// The pointer is tested against each enabled collider's bounds box, not its shape, and
			// the last match in object order wins. Unity instead casts a ray from the camera to
			// pick the collider.
			GameObject now = World.objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Collider2D>())
				.Where(c => c.enabled && Contains(c.bounds, mouse)).Select(c => c.gameObject).LastOrDefault();
			if (now != hover) {
				if (hover != null) World.SendToObject(hover, "OnMouseExit", null);
				hover = now;
				if (hover != null) World.SendToObject(hover, "OnMouseEnter", null);
			}
			if (hover != null) World.SendToObject(hover, "OnMouseOver", null);
			if (mouseButton && !mouseWasDown && hover != null) { pressedOn = hover; World.SendToObject(hover, "OnMouseDown", null); }
			if (!mouseButton && mouseWasDown && pressedOn != null) { World.SendToObject(pressedOn, "OnMouseUp", null); pressedOn = null; }
			mouseWasDown = mouseButton;
		}

		static bool Contains(Bounds b, Vector2 p) => p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
		public static void LogError(object message) => Console.Error.WriteLine(message?.ToString() ?? "Null");
	}

	public static class Application
	{
		/// <summary>
		/// Only sets the flag a host can read, and frames keep running afterwards; a Unity player
		/// closes.
		/// </summary>
		public static void Quit() => Host.QuitCalled = true;
	}

	/// Reads the game's assets from the Resources folder beside the built game: blank placeholder images (.png) as
	/// sprites, materials (.mat) and prefabs (.prefab: a text file, one component a line with its values).
	public static class Resources
	{
		internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load<Object>(path);

		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(Root, path);
			if (typeof(T) != typeof(Sprite) && File.Exists(file + ".prefab")) return Cached(file + ".prefab", LoadPrefab) as T;
			if (typeof(T) != typeof(Sprite) && File.Exists(file + ".mat")) return Cached(file + ".mat", f => new Material { name = Path.GetFileNameWithoutExtension(f) }) as T;
			if (File.Exists(file + ".png")) return Cached(file + ".png", LoadSprite) as T;
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).Where(a => a != null).Distinct().ToArray();
		}

		static Object Cached(string file, Func<string, Object> make)
		{
			if (!World.assets.TryGetValue(file, out Object asset) || asset == null) World.assets[file] = asset = make(file);
			return asset;
		}

		static Object LoadSprite(string file)
		{
			// Only the size is read from the PNG header; placeholder art is blank.
			byte[] header = new byte[24];
			using (FileStream s = File.OpenRead(file)) s.ReadExactly(header, 0, 24);
			int w = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
			int h = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
			Sprite sprite = Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
			sprite.name = Path.GetFileNameWithoutExtension(file);
			return sprite;
		}

		static Object LoadPrefab(string file)
		{
			// While this flag is set, new objects are marked as assets. They stay out of the
			// world's list and are never active in hierarchy, so their scripts get no Awake or
			// other messages, as with a prefab asset in Unity.
			World.loadingAsset = true;
			try {
				var go = new GameObject(Path.GetFileNameWithoutExtension(file));
				foreach (string raw in File.ReadAllLines(file)) {
					string[] words = raw.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
					if (words.Length == 0) continue;
					if (words[0] == "tag") { go.tag = words[1]; continue; }
					Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(words[0]) ?? a.GetType("UnityEngine." + words[0])).First(t => t != null);
					var c = (Component)Activator.CreateInstance(type);
					go.Attach(c);
					foreach (string setting in words.Skip(1)) {
						string[] kv = setting.Split('=');
						PropertyInfo p = type.GetProperty(kv[0]);
						FieldInfo f = type.GetField(kv[0]);
						Type vt = p?.PropertyType ?? f.FieldType;
						object value = Parse(vt, kv[1]);
						if (p != null) p.SetValue(c, value); else f.SetValue(c, value);
					}
				}
				return go;
			}
			finally { World.loadingAsset = false; }
		}

		static object Parse(Type t, string s)
		{
			float[] n = s.Split(',').Select(x => t == typeof(Sprite) || t == typeof(string) || t == typeof(bool) ? 0 : float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
			if (t == typeof(Sprite)) return Load<Sprite>(s);
			if (t == typeof(string)) return s;
			if (t == typeof(bool)) return bool.Parse(s);
			if (t == typeof(int)) return (int)n[0];
			if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
			return n[0];
		}
	}
}
