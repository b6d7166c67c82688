/*
 * Drives the game from text commands on standard input through the stub engine's frame loop. Boot
 * clears the engine's shared state, registers the two level builders and runs one frame so that
 * the pending level 0 load builds the menu. Run turns a line into input: click and key act within
 * one frame, tap holds touches for one frame and releases them on the next, and wait runs 60
 * frames a second. Menu and Game build each level with the Make helpers and hand the objects to
 * the scripts.
 */
using System;
using System.Linq;
using UnityEngine;
using GooglePlayGames;

public static class Program {

	static void Main ()
	{
		Boot ();
		string line;
		// Reading stops at end of input or once a script calls Application.Quit. Quitting is
		// tested first, so no line is read after a quit.
		while (!Application.quitting && (line = Console.ReadLine ()) != null)
			Run (line);
		if (Application.quitting) Console.WriteLine ("game quit");
	}

	public static void Boot ()
	{
		Engine.Reset ();
		Engine.levels[0] = ("menu", Menu);
		Engine.levels[1] = ("game", Game);
		PlayGamesPlatform.acceptSignIn = true;
		Screen.width = 1280;
		Screen.height = 720;
		// LoadLevel only records the index. The menu is built at the end of the next frame, and
		// its scripts get Start on the frame after that.
		Application.LoadLevel (0);
		Engine.Frame ();
	}

	public static void Run (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.FirstOrDefault ()) {
			case "click":
				Engine.Frame (() => GameObject.Find (words[1]).SendMessage ("OnMouseDown"));
				break;
			case "tap":
				// Positions become screen pixels through the main camera. In the game the camera
				// sits at (0, 0, -10) with size 5 on a 1280×720 screen, so button2 at (7, -3) maps
				// to (1144, 144). The menu has no camera, so a tap there throws and is reported.
				Input.touches = words.Skip (1).Select (n => new Touch { position = Camera.main.WorldToScreenPoint (GameObject.Find (n).transform.position) }).ToArray ();
				Engine.Frame ();
				Input.touches = new Touch[0];
				Engine.Frame ();
				break;
			case "key":
				Input.keyDown = Enum.Parse<KeyCode> (words[1]);
				Engine.Frame ();
				Input.keyDown = null;
				break;
			case "wait":
				// Seconds become whole frames by rounding: wait 0.4 runs 24 frames, wait 0.02 runs
				// 1, and wait 0.005 runs none.
				for (int i = 0; i < Math.Round (double.Parse (words[1]) * 60) && !Application.quitting; i++)
					Engine.Frame ();
				break;
			case "screen":
				Screen.width = int.Parse (words[1]);
				Screen.height = int.Parse (words[2]);
				break;
			case "signin":
				PlayGamesPlatform.acceptSignIn = words[1] == "yes";
				break;
			case "show":
				foreach (var g in Engine.scene) {
					var r = g.renderer;
					var t = g.GetComponent<TextMesh> ();
					Console.WriteLine (g.name + " " + g.transform.position + " scale " + g.transform.localScale
						+ (r == null ? "" : " " + r.material.color + (r.enabled ? "" : " hidden")) + (t == null ? "" : " \"" + t.text + "\""));
				}
				break;
			// A blank line splits into no words, so FirstOrDefault gives null and nothing runs.
			case null:
				break;
			default:
				Console.WriteLine ("commands: click NAME, tap NAME..., key NAME, wait SECONDS, screen W H, signin yes|no, show");
				break;
			}
		} catch (Exception e) {
			// Start, Update and sent messages are called through reflection, which wraps a
			// script's exception in another one, so the inner message is printed when there is
			// one.
			Console.WriteLine ("could not run \"" + line + "\": " + (e.InnerException ?? e).Message);
		}
	}

	static GameObject Make (string name, float x, float y, Transform parent = null)
	{
		var g = new GameObject (name);
		if (parent != null) g.transform.SetParent (parent);
		g.transform.localPosition = new Vector3 (x, y, 0);
		g.AddComponent<Renderer> ();
		return g;
	}

	static GameObject Text (string name, float x, float y, string text, Transform parent = null)
	{
		var g = Make (name, x, y, parent);
		g.AddComponent<TextMesh> ().text = text;
		return g;
	}

	static GameObject Button (string name, float x, float y)
	{
		var g = Make (name, x, y);
		g.AddComponent<Collider> ();
		return g;
	}

	static GameObject Runner (string name, float x)
	{
		var g = Make (name, x, 0);
		g.tag = "Player";
		g.AddComponent<Animator> ();
		return g;
	}

	static void Menu ()
	{
		Console.WriteLine ("level 0 loaded: menu");
		new GameObject ("leaderboards").AddComponent<Leaderboards> ();
		Button ("play", 0, 1).AddComponent<Play> ();
		Button ("leaderboard", 0, -0.5f).AddComponent<OpenLeaderboard> ();
		Button ("moreapps", 0, -2).AddComponent<MoreApps> ();
	}

	static void Game ()
	{
		Console.WriteLine ("level 1 loaded: game");
		var camera = new GameObject ("camera") { tag = "MainCamera" };
		camera.transform.localPosition = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ();
		var player = Runner ("Player", -2).AddComponent<PlayerControl> ();
		player.O_Player2 = Runner ("Player2", -1);
		player.O_Player3 = Runner ("Player3", 0);
		player.O_Player4 = Runner ("Player4", 1);
		player.O_Player5 = Runner ("Player5", 2);
		player.go_timer1 = Text ("timer1", -2, -1, "0");
		player.go_timer2 = Text ("timer2", -1, -1, "0");
		player.go_timer3 = Text ("timer3", 0, -1, "0");
		player.go_timer4 = Text ("timer4", 1, -1, "0");
		player.go_timer5 = Text ("timer5", 2, -1, "0");
		player.message = Text ("message", 0, 2, "");
		player.go_but1 = Button ("button1", -7, -3);
		var ui = player.go_but1.AddComponent<handleGOui> ();
		ui.offset = 0.3f;
		ui.marginFactor = 5;
		player.go_but2 = Button ("button2", 7, -3);
		Button ("restart", 7, 4);
		var leaderboard = Button ("leaderboard", 5, 4);
		leaderboard.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
		leaderboard.AddComponent<OpenLeaderboard> ();
		var board = Make ("board", 0, 0);
		// Prefab takes champ out of the scene, and below it board with all its rows. While they
		// stay templates they are not found, shown or updated.
		board.AddComponent<Result> ().champ = Engine.Prefab (Make ("champ", 0, 3.5f));
		for (int i = 1; i <= 5; i++) {
			Text ("" + i, -3, 3 - i, "" + i, board.transform);
			Text ("player" + i, -1, 3 - i, "", board.transform);
			Text ("time" + i, 2, 3 - i, "", board.transform);
		}
		player.resultBoard = Engine.Prefab (board);
		player.PistolSound = Engine.Prefab (new GameObject ("pistol"));
		player.PistolSound.AddComponent<DestroyMe> ();
		player.WinningSound = Engine.Prefab (new GameObject ("winning"));
		player.WinningSound.AddComponent<DestroyMe> ().time = 3;
	}
}
