using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the scene and plays it from commands on standard input, one a line: wait S, press X Y,
/// move X Y, release, key K, click NAME, show, quit. Screen pixels have their origin bottom left.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		for (int i = 0; i + 1 < args.Length; i++) {
			if ("--seed" == args[i]) {
				UnityEngine.Random.InitState(int.Parse(args[i + 1], CultureInfo.InvariantCulture));
			}
		}
		Run(Console.In);
	}

	public static void Run(TextReader input) {
		EngineHost.LoadScene(Scene.Build);
		string line;
		while (!EngineHost.QuitRequested && null != (line = input.ReadLine())) {
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (0 == w.Length) {
				continue;
			}
			Console.WriteLine("> " + string.Join(" ", w));
			switch (w[0]) {
			case "wait":
				EngineHost.Wait(Number(w, 1));
				break;
			case "press":
				EngineHost.Press(Number(w, 1), Number(w, 2));
				break;
			case "move":
				EngineHost.Move(Number(w, 1), Number(w, 2));
				break;
			case "release":
				EngineHost.Release();
				break;
			case "key":
				EngineHost.Key(w[1]);
				break;
			case "click":
				if (!EngineHost.Click(w[1])) {
					Console.WriteLine("no active button named " + w[1]);
				}
				break;
			case "show":
				Show();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
			}
		}
		if (!EngineHost.QuitRequested) {
			Application.Quit();
		}
	}

	static float Number(string[] w, int i) {
		return float.Parse(w[i], CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The player's line comes first: where the piece is, its state (with the red border flash),
	/// the balances and the camera (it shakes on a crash); then the background and the piece's
	/// effects, the tiles of the line, then the engine's screen dump.
	/// </summary>
	static void Show() {
		PlayerController p = PlayerController.p;
		Vector3 wp = p.transform.position;
		Vector3 sp = Camera.main.WorldToScreenPoint(wp);
		string state = p.IsGameOver() ? "game over" : p.IsMooving() ? "moving" : "paused";
		if (p.IsDialogVisible) {
			state += ", dialog visible";
		}
		if (Scene.borderFlash.activeInHierarchy) {
			state += ", border flash";
		}
		IAPController store = Controller.c.storeController;
		Vector3 cam = Camera.main.transform.position;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "player: world ({0:0.00}, {1:0.00}) screen ({2:0}, {3:0}) {4}; gems {5}, coins {6}; camera ({7:0.00}, {8:0.00})",
			wp.x, wp.y, sp.x, sp.y, state, store.GetGems(), store.GetCoins(), cam.x, cam.y));
		ShowEffects(p);
		ShowTiles();
		Console.Write(EngineHost.Show());
	}

	/// <summary>
	/// The background items' positions and the background colour; the aura (shown or not, its
	/// scale and colour), the trail's speed and the lines' speed.
	/// </summary>
	static void ShowEffects(PlayerController p) {
		List<string> items = new List<string>();
		foreach (Transform t in Scene.backgroundItems) {
			items.Add(string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", t.position.x, t.position.y));
		}
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "background: items {0}, colour {1}; aura {2} scale {3:0.00} colour {4}; trail speed {5:0.00}; lines speed {6:0.00}",
			string.Join(" ", items), Rgba(p.bgObject.GetComponent<SpriteRenderer>().color), p.aura.activeSelf ? "shown" : "hidden",
			p.aura.transform.localScale.x, Rgba(p.aura.GetComponent<SpriteRenderer>().color), p.trail.GetComponent<ParticleSystem>().startSpeed,
			Controller.c.GetComponent<LinesControl>().Speed));
	}

	static string Rgba(Color c) {
		return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", c.r, c.g, c.b, c.a);
	}

	/// <summary>
	/// The line's tiles from the bottom up, each with what lies on it: coins, items, letters and
	/// obstacles with their position (rotation and scale when they have one).
	/// </summary>
	static void ShowTiles() {
		List<Transform> tiles = new List<Transform>();
		foreach (Transform t in GameObject.FindGameObjectWithTag("TILES").transform) {
			if (t.gameObject.activeInHierarchy) {
				tiles.Add(t);
			}
		}
		tiles.Sort((a, b) => a.position.y.CompareTo(b.position.y));
		foreach (Transform t in tiles) {
			List<string> things = new List<string>();
			Things(t, things);
			Console.WriteLine("tile " + t.tag + " at y " + t.position.y.ToString("0.00", CultureInfo.InvariantCulture) + (0 < things.Count ? ": " + string.Join(", ", things) : ""));
		}
	}

	static void Things(Transform t, List<string> things) {
		foreach (Transform o in t) {
			if (!o.gameObject.activeInHierarchy) {
				continue;
			}
			if (null != o.GetComponent<SpriteRenderer>() && "PATH" != o.tag) {
				string s = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00})", "Untagged" == o.tag ? o.name : o.tag, o.position.x, o.position.y);
				float angle = o.rotation.eulerAngles.z;
				angle = 180f < angle ? angle - 360f : angle;
				if (0.5f <= Mathf.Abs(angle)) {
					s += string.Format(CultureInfo.InvariantCulture, " turned {0:0}", angle);
				}
				if (0.005f < Mathf.Abs(o.lossyScale.x - 1f)) {
					s += string.Format(CultureInfo.InvariantCulture, " scaled {0:0.00}", o.lossyScale.x);
				}
				things.Add(s);
			}
			Things(o, things);
		}
	}
}
