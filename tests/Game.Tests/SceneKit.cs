using System;
using UnityEngine;
using Xunit;

// The stand-in's world is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the named objects a job's scripts look up, as its scene would. The measurement level and the robot come
/// from the example (MeasurementLevel); each test starts from an empty world.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest() { Host.Reset(); Host.Seed(1); }

	public void Dispose() => Host.Reset();

	protected static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null) =>
		MeasurementLevel.Make(name, parent, x, y, tag);

	protected static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null) where T : Component, new() =>
		Make(name, parent, x, y, tag).AddComponent<T>();

	protected static GameObject Find(string name) => GameObject.Find(name);

	/// Holds the keys for the frames, then lets go.
	protected static void Play(int frames, params KeyCode[] keys)
	{
		Host.Hold(keys);
		Host.Step(frames);
		Host.Release(keys);
	}

	/// Clicks the object under the world point: button down for a frame, then up.
	protected static void Click(Vector2 at)
	{
		Host.SetMouse(at, true);
		Host.Step();
		Host.SetMouse(at, false);
		Host.Step();
	}

	protected static void NoErrors() => Assert.Empty(Host.Errors);
}
