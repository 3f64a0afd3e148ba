// A plain stand-in for the Unity engine: MonoBehaviour, coroutines and the frame loop that calls the scripts' messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName)
		{
			// A name with no matching parameterless method leaves m null and throws on Invoke;
			// Unity logs an error instead. Unity's overload also accepts methods taking one
			// argument.
			MethodInfo m = World.FindMessage(GetType(), methodName, 0);
			return World.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(IEnumerator routine) => World.StopCoroutines(this, c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => World.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(string methodName) => World.StopCoroutines(this, c => c.methodName == methodName);
		public void StopAllCoroutines() => World.StopCoroutines(this, null);
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string methodName;
		internal double resumeAt;
		internal long resumeFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		/// <summary>
		/// This is always the fixed step, in Update as in FixedUpdate; Unity's varies with the real
		/// frame time.
		/// </summary>
		public static float deltaTime => World.Step;
	}

	/// The stand-in's world: every object, the pending destroys and scene load, the coroutines, and one frame of play.
	internal static class World
	{
		internal const float Step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static bool loadingAsset;
		internal static int activeScene = 0, pendingScene = -1;
		internal static long frame;
		internal static double time;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal static void Clear()
		{
			foreach (GameObject o in objects.ToList()) Kill(o);
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear();
			activeScene = 0; pendingScene = -1; frame = 0; time = 0;
			Physics2D.Clear();
		}

		internal static MethodInfo FindMessage(Type type, string name, int maxParams)
		{
			if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= maxParams);
			}
			return messages[(type, name)] = found;
		}

		internal static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMessage(mb.GetType(), message, 1);
			if (m == null) return;
			try {
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator e) StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException); }
		}

		internal static void Report(Exception ex)
		{
			string text = ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace;
			Host.Errors.Add(text);
			Console.Error.WriteLine(text);
		}

		internal static void SendToObject(GameObject go, string message, object arg)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Send(mb, message, arg);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine { routine = routine, owner = owner, methodName = methodName };
			if (!owner.gameObject.activeInHierarchy) {
				Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"));
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception ex) { c.done = true; Report(ex); return; }
			c.resumeFrame = frame + 1;
			// Any yield other than WaitForSeconds, a yielded Coroutine included, resumes on the
			// next frame here. Unity waits for a yielded Coroutine to finish.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : 0;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner && (match == null || match(c))) c.done = true;
		}

		static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.started || !mb.enabled || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				Send(mb, "Start");
			}
		}

		static void RunMessage(string message)
		{
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, message);
			}
		}

		internal static void RunFrame(bool physics = true)
		{
			frame++;
			Input.BeginFrame();
			RunStarts();
			if (physics) {
				RunMessage("FixedUpdate");
				Physics2D.Simulate();
			}
			RunStarts();
			RunMessage("Update");
			// Mouse messages come after Update here, while Unity sends them before Update.
			Input.MouseEvents();
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.done || c.resumeFrame > frame || c.resumeAt > time) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Object o in pendingDestroy.ToList()) Kill(o);
			pendingDestroy.Clear();
			if (pendingScene >= 0) LoadPendingScene();
			Input.EndFrame();
			time = frame * (double)Step;
		}

		/// <summary>
		/// Destroying sends no OnDisable or OnDestroy, both of which Unity sends.
		/// </summary>
		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go) {
				foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
				foreach (Component c in go.components.ToList()) Kill(c);
				go.destroyed = true;
				go.transform.parentT?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else {
				o.destroyed = true;
				if (o is Component c) {
					c.go.components.Remove(c);
					if (c is MonoBehaviour mb) StopCoroutines(mb, null);
				}
			}
		}

		static void LoadPendingScene()
		{
			int scene = pendingScene;
			pendingScene = -1;
			foreach (GameObject o in objects.ToList()) if (!o.transform.root.gameObject.keepOnLoad) Kill(o);
			coroutines.RemoveAll(c => c.owner.destroyed);
			activeScene = scene;
			Host.SceneLoaded?.Invoke(scene);
		}

		internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
			GameObject copy = CloneTree(source, parent);
			copy.name = source.name + "(Clone)";
			if (placed) { copy.transform.position = position; copy.transform.rotation = rotation; }
			foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>()) Awake(mb);
			return original is Component ? copy.components.First(c => c.GetType() == original.GetType()) : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent)
		{
			bool wasLoading = loadingAsset;
			loadingAsset = false;
			var copy = new GameObject(source.name) { tag = source.tag, activeSelf_ = source.activeSelf_ };
			loadingAsset = wasLoading;
			copy.transform.parentT = parent;
			parent?.children.Add(copy.transform);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				// Fields are copied as they stand, so a reference to another object in the
				// original's tree still points into the original. Unity points such references at
				// the matching part of the copy.
				var cc = (Component)c.ShallowCopy();
				cc.go = copy;
				if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				cc.AfterClone();
				copy.components.Add(cc);
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform);
			return copy;
		}
	}
}
