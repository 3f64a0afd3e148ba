// A plain stand-in for the Unity engine: the host's side of it. Not engine API: what a test or the example uses to
// play the game's scripts without the engine (run frames, hold keys, point and click, list the build's scenes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// The build's scene names by build index.
		public static string[] Scenes = new string[0];
		/// Called after a LoadScene took effect, with the new build index: the host makes that scene's objects.
		public static Action<int> SceneLoaded;
		public static bool QuitCalled;
		/// Exceptions thrown by the scripts' messages and coroutines, as written out.
		public static readonly List<string> Errors = new List<string>();

		/// Clears the world, the keys, the mouse and the time, for a new run.
		public static void Reset()
		{
			World.Clear();
			Input.Clear();
			Errors.Clear();
			SceneLoaded = null;
			QuitCalled = false;
			Scenes = new string[0];
		}

		/// Runs frames; with physics false they are rendered frames in which no physics step falls.
		public static void Step(int frames = 1, bool physics = true)
		{
			for (int i = 0; i < frames; i++) World.RunFrame(physics);
		}

		public static void Hold(params KeyCode[] keys)
		{
			foreach (KeyCode k in keys) if (Input.held.Add(k)) Input.pressedNext.Add(k);
		}

		public static void Release(params KeyCode[] keys)
		{
			foreach (KeyCode k in keys) Input.held.Remove(k);
		}

		/// Holds the key for the next frame only.
		public static void Press(KeyCode key)
		{
			Hold(key);
			Input.releaseAfter.Add(key);
		}

		/// Puts the pointer at a world position, with the button down or up.
		public static void SetMouse(Vector2 world, bool down)
		{
			Input.mouse = world;
			Input.mouseButton = down;
		}

		public static void Seed(int seed) => Random.rng = new System.Random(seed);

		/// Makes a networked script the local player's, as the network layer would when it spawns.
		public static void MakeLocalPlayer(Networking.NetworkBehaviour player)
		{
			player.isLocalPlayer = true;
			player.OnStartLocalPlayer();
		}
	}
}
