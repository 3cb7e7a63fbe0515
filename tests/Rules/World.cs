using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Rules;

[CollectionDefinition("Rules", DisableParallelization = true)]
public class RulesCollection : ICollectionFixture<World> {
}

/// <summary>
/// Gives the rule tests their own data folder and an empty web root, and resets the process-wide
/// state between tests.
/// </summary>
public class World : IDisposable {
	static string root;
	readonly string oldData = Environment.GetEnvironmentVariable("STANDIN_DATA_DIR");
	readonly string oldWww = Environment.GetEnvironmentVariable("STANDIN_WWW_ROOT");

	public World() {
		root = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(root, "www"));
		Environment.SetEnvironmentVariable("STANDIN_DATA_DIR", Path.Combine(root, "data"));
		Environment.SetEnvironmentVariable("STANDIN_WWW_ROOT", Path.Combine(root, "www"));
	}

	public void Dispose() {
		Environment.SetEnvironmentVariable("STANDIN_DATA_DIR", oldData);
		Environment.SetEnvironmentVariable("STANDIN_WWW_ROOT", oldWww);
		Directory.Delete(root, true);
	}

	/// <summary>A first start: no files, no PlayerPrefs, no GameStats or TrackingEngine yet.</summary>
	public static void Fresh() {
		string data = Path.Combine(root, "data");
		if (Directory.Exists(data)) {
			Directory.Delete(data, true);
		}
		Directory.CreateDirectory(Path.Combine(data, "data"));
		Restart();
	}

	/// <summary>A later start: the saved files stay, everything in memory is dropped.</summary>
	public static void Restart() {
		EngineHost.LoadScene(() => { });
		Static(typeof(GameStats), "gameStats", null);
		Static(typeof(TrackingEngine), "tracking", null);
	}

	/// <summary>A fresh start with the start program's scene, after its first frame; saved runs first.</summary>
	public static void Scene(Action saved = null) {
		Fresh();
		if (saved != null) {
			saved();
			PlayerPrefs.Save();
		}
		UnityEngine.Random.InitState(1);
		EngineHost.LoadScene(global::Scene.Build);
		EngineHost.Frame();
	}

	/// <summary>A controller that never wakes, for the classes that only keep a reference.</summary>
	public static Controller Sleeping() {
		GameObject go = new GameObject("Controller");
		go.SetActive(false);
		return go.AddComponent<Controller>();
	}

	public static void Static(Type t, string name, object value) {
		t.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	/// <summary>Seeds Random so that its next value lies in [lo, hi).</summary>
	public static void NextValueIn(float lo, float hi) {
		for (int s = 0; ; s++) {
			UnityEngine.Random.InitState(s);
			float v = UnityEngine.Random.value;
			if (lo <= v && v < hi) {
				UnityEngine.Random.InitState(s);
				return;
			}
		}
	}

	/// <summary>How many Random values the action draws.</summary>
	public static int Draws(Action a) {
		UnityEngine.Random.InitState(7);
		float[] seq = new float[40];
		for (int i = 0; i < seq.Length; i++) {
			seq[i] = UnityEngine.Random.value;
		}
		UnityEngine.Random.InitState(7);
		a();
		return Array.IndexOf(seq, UnityEngine.Random.value);
	}
}
