/*
 * Loads a scene, then steps it by frames, held keys and clicks. Tests run one at a time because
 * timeScale, PlayerPrefs and the static instances are shared.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a scene in the stand-in engine and plays it as a user would.
static class World
{
	public static void Load(Action build)
	{
		SceneManager.Register("Test", build);
		Load("Test");
	}

	/// <summary>
	/// Resetting timeScale and PlayerPrefs keeps pauses and saved keys from one test out of the
	/// next.
	/// </summary>
	public static void Load(string scene)
	{
		Scenes.Register();
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	public static GameObject Ground(float x = 0, float width = 40) =>
		SetLayer(Scenes.Box("Ground", x, -0.5f, width, 1, false), Scenes.GroundLayer);

	public static GameObject SetLayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		return obj;
	}

	public static void Hold(string keys, float seconds)
	{
		foreach (string key in keys.Split('+'))
		{
			Engine.Hold(key, true);
		}
		Engine.Run(seconds);
		foreach (string key in keys.Split('+'))
		{
			Engine.Hold(key, false);
		}
	}

	public static void RunUntil(Func<bool> done, float seconds)
	{
		// Runs at most seconds / 0.02 frames, for example 150 for 3 s, and returns without failing
		// if done never holds.
		for (int frame = 0; frame < seconds / 0.02f && !done(); frame++)
		{
			Engine.Frame();
		}
	}

	public static bool Click(string name)
	{
		// First throws when no Button has that name.
		bool clicked = Engine.Click(UnityEngine.Object.FindObjectsOfType<Button>().First(b => b.name == name));
		Engine.Frame();
		return clicked;
	}

	public static GameObject Find(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;
}
