// A plain stand-in for the Unity engine: Object, GameObject, Component and Transform, with the world they live in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name;

		internal Object ShallowCopy() => (Object)MemberwiseClone();

		public static Object Instantiate(Object original) => World.Clone(original, null, false, Vector3.zero, Quaternion.identity);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)World.Clone(original, null, true, position, rotation);

		public static T Instantiate<T>(T original, Transform parent) where T : Object =>
			(T)World.Clone(original, parent, false, Vector3.zero, Quaternion.identity);

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) World.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			// For a child, the whole root is kept here. Unity keeps nothing and warns unless the
			// object is itself a root.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, isAsset, keepOnLoad;
		Transform transform_;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = World.loadingAsset;
			transform_ = new Transform { go = this };
			components.Add(transform_);
			if (!isAsset) World.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform => transform_;
		public GameObject gameObject => this;
		public bool activeSelf => activeSelf_;
		public bool activeInHierarchy => !destroyed && !isAsset && activeSelf_ && (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// No OnEnable or OnDisable is sent on a change; Unity sends both.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			bool wasActive = activeInHierarchy;
			activeSelf_ = value;
			if (wasActive && !value) {
				foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true)) World.StopCoroutines(mb, null);
			}
			else if (activeInHierarchy) {
				foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) World.Awake(mb);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return default;
		}

		public T GetComponentInChildren<T>()
		{
			// The object's own component is returned even when the object is inactive. Unity
			// returns components only from active objects unless told to include inactive ones.
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform_.children) {
				if (!child.gameObject.activeInHierarchy) continue;
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
			foreach (Transform child in go.transform_.children) Collect(child.gameObject, list, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			// Inactive ancestors are searched too, where Unity by default skips them.
			for (Transform t = transform_; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy) World.Awake(mb);
		}

		/// <summary>
		/// The name must match whole here, so a slash path, which Unity walks down the hierarchy,
		/// finds nothing.
		/// </summary>
		public static GameObject Find(string name) =>
			World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public static GameObject FindGameObjectWithTag(string tag) =>
			World.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			World.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public partial class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

		// Deep-copies what a clone must not share with its original.
		internal virtual void AfterClone() { }
	}

	public partial class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public partial class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, localScl = Vector3.one;
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }
		internal Quaternion localRotation { get => localRot; set => localRot = value; }
		internal Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

		public Vector3 position
		{
			get => parentT == null ? localPos : parentT.TransformPoint(localPos);
			set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentT == null ? localRot : parentT.rotation * localRot;
			set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public Transform parent
		{
			get => parentT;
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
				rotation = r;
				position = p;
			}
		}

		public Transform root => parentT == null ? this : parentT.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only a direct child whose name matches whole is found, while Unity also follows a path
		/// with slashes.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void Rotate(float x, float y, float z) => localRot = localRot * Quaternion.Euler(x, y, z);
		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
	}
}
