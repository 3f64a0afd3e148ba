// A plain stand-in for the Unity engine's drawing: renderers, sprites, textures, meshes, text and animators keep
// their data for the host to read; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public partial class Texture2D : Object
	{
		readonly Color[] pixels;
		public int width { get; }
		public int height { get; }
		public Texture2D(int width, int height)
		{
			this.width = width; this.height = height;
			pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
		}
		int Index(int x, int y) => Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
		public Color GetPixel(int x, int y) => pixels[Index(x, y)];
		public void SetPixel(int x, int y, Color c) => pixels[Index(x, y)] = c;
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		Rect rect;
		float pixelsPerUnit = 100;
		internal Vector2 size => new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit);

		/// <summary>
		/// The pivot is ignored here, so sprite bounds stay centred on the object, while Unity
		/// places them by the pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
			new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
	}

	public partial class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material material { get => mat ??= new Material(); set => mat = value == null ? null : new Material(value); }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }

		public override Bounds bounds
		{
			get {
				if (sprite == null) return new Bounds(transform.position, Vector3.zero);
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(sprite.size.x * s.x), Math.Abs(sprite.size.y * s.y), 0));
			}
		}
	}

	public partial class LineRenderer : Renderer
	{
		List<Vector3> points = new List<Vector3> { Vector3.zero, new Vector3(0, 0, 1) };
		public bool useWorldSpace { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;

		public int positionCount
		{
			get => points.Count;
			set { while (points.Count < value) points.Add(Vector3.zero); if (points.Count > value) points.RemoveRange(value, points.Count - value); }
		}

		public void SetVertexCount(int count) => positionCount = count;
		/// <summary>
		/// Both widths are dropped in this stub, while Unity stores them as the line's start and
		/// end width.
		/// </summary>
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public Vector3 GetPosition(int index) => points[index];

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= points.Count) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			points[index] = position;
		}

		public override Bounds bounds
		{
			get {
				if (points.Count == 0) return new Bounds(transform.position, Vector3.zero);
				var world = points.Select(p => useWorldSpace ? p : transform.TransformPoint(p)).ToList();
				Vector3 min = new Vector3(world.Min(p => p.x), world.Min(p => p.y), world.Min(p => p.z));
				Vector3 max = new Vector3(world.Max(p => p.x), world.Max(p => p.y), world.Max(p => p.z));
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		internal override void AfterClone() => points = new List<Vector3>(points);
	}

	public partial class MeshRenderer : Renderer { }

	public partial class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
	}

	public partial class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public partial class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	/// Keeps the parameters the scripts write, for the host to read; no states are played.
	public partial class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		/// <summary>
		/// Any name is stored here, while Unity warns about a parameter its controller lacks and
		/// ignores the write.
		/// </summary>
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
		public void SetTrigger(string name) => parameters[name] = true;
		public void ResetTrigger(string name) => parameters[name] = false;
		internal override void AfterClone() => parameters = new Dictionary<string, bool>(parameters);
	}
}
