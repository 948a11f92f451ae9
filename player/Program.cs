// The console start: opens GameSelection and plays the typed commands, one a line, doing the engine's part
// (touches, keys, time, the physics' trigger reports, the device's pause and network); after each command it
// prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	const string HELP = "commands: tap NAME, swipe DX, wait SECONDS, tray N, side N, key escape|menu, offline, online, pause, resume, answer dontask|later|rate, show, quit";
	static Dictionary<string, string> shown = new Dictionary<string, string>();
	static bool loaded;

	static void Main(string[] args)
	{
		Scenes.Automations = args.Contains("--automations");
		EngineHost.SceneBuilder = name =>
		{
			Console.WriteLine("(loading " + name + ")");
			Scenes.Build(name);
			loaded = true;
		};
		Application.LoadLevel("GameSelection");
		EngineHost.Frame();
		Console.WriteLine(HELP);
		Report(false);
		for (string line; !EngineHost.QuitRequested && (line = Console.ReadLine()) != null; )
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (Console.IsInputRedirected) Console.WriteLine("> " + line.Trim());
			if (words[0] == "quit") break;
			try { Do(words[0], words.Length > 1 ? words[1].Trim() : ""); }
			catch (FormatException) { Console.WriteLine(HELP); }
			// A scene just loaded shows once its scripts have started.
			for (; loaded; EngineHost.Frame()) loaded = false;
			Report(words[0] == "show");
		}
		if (EngineHost.QuitRequested) Console.WriteLine("(the game quit)");
		EngineHost.Quit();
	}

	static void Do(string command, string arg)
	{
		switch (command)
		{
			case "tap": Tap(arg); break;
			case "swipe":
				// Across the upper part of the screen, where the selection carousel takes swipes.
				float dx = float.Parse(arg), x = Screen.width / 2f - dx / 2, y = Screen.height * 0.8f;
				Touch(TouchPhase.Began, x, y);
				Touch(TouchPhase.Moved, x + dx / 2, y);
				Touch(TouchPhase.Ended, x + dx, y);
				break;
			case "wait": EngineHost.Run(float.Parse(arg)); break;
			case "tray": Enter("Pan_Player", int.Parse(arg)); break;
			case "side": Enter("Pan_Carnie_Left", int.Parse(arg)); break;
			case "key":
				EngineHost.PressKey(arg == "menu" ? KeyCode.Menu : KeyCode.Escape);
				EngineHost.Frame();
				break;
			case "offline": EngineHost.InternetReachable = false; break;
			case "online": EngineHost.InternetReachable = true; break;
			case "pause": EngineHost.Pause(true); break;
			case "resume": EngineHost.Pause(false); EngineHost.Frame(); break;
			case "answer":
				if (!EtceteraAndroidManager.answer_review_prompt(arg)) Console.WriteLine("(no review prompt takes that answer)");
				EngineHost.Frame();
				break;
			case "show": break;
			default: Console.WriteLine(HELP); break;
		}
	}

	// A touch that begins and ends where the object shows.
	public static void Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if (!target || !OnScreen(target.transform.position))
		{
			Console.WriteLine("(" + name + " is not on screen)");
			return;
		}
		Vector3 point = Showing(target);
		Touch(TouchPhase.Began, point.x, point.y);
		Touch(TouchPhase.Ended, point.x, point.y);
	}

	// Of the points of the screen 4 apart within the corners of the object's box as the camera sees them, the one nearest its
	// centre at which the camera's ray meets the object before anything else; its centre where nothing of it shows.
	static Vector3 Showing(GameObject target)
	{
		Camera camera = Camera.main;
		Vector3 centre = camera.WorldToScreenPoint(target.transform.position);
		if (!target.GetComponent<Collider>()) return centre;
		var corners = Enumerable.Range(0, 8).Select(c => camera.WorldToScreenPoint(target.transform.TransformPoint(new Vector3((c & 1) - 0.5f, (c >> 1 & 1) - 0.5f, (c >> 2 & 1) - 0.5f)))).ToList();
		var points = from x in Steps(corners.Min(c => c.x), corners.Max(c => c.x), Screen.width) from y in Steps(corners.Min(c => c.y), corners.Max(c => c.y), Screen.height)
			orderby (x - centre.x) * (x - centre.x) + (y - centre.y) * (y - centre.y) select new Vector3(x, y, 0);
		return new[] { centre }.Concat(points).FirstOrDefault(p => Physics.Raycast(camera.ScreenPointToRay(p), out RaycastHit hit, 100) && hit.collider.gameObject == target, centre);
	}

	static IEnumerable<float> Steps(float from, float to, int size)
	{
		int first = (int)Math.Ceiling(Math.Max(from, 0) / 4), last = (int)(Math.Min(to, size) / 4);
		return Enumerable.Range(first, Math.Max(0, last - first + 1)).Select(i => i * 4f);
	}

	static void Touch(TouchPhase phase, float x, float y)
	{
		EngineHost.QueueTouches(new Touch { phase = phase, position = new Vector2(x, y) });
		EngineHost.Frame();
	}

	// The coins and prizes nearest the front edge fall into the tray or a gutter, one a physics step, and the
	// trigger there hears of each as the physics engine tells it.
	public static void Enter(string trigger, int count)
	{
		GameObject target = GameObject.Find(trigger);
		if (!target)
		{
			Console.WriteLine("(no " + trigger + " in this scene)");
			return;
		}
		foreach (GameObject item in OnBoard().OrderBy(g => g.transform.position.z).Take(count).ToList())
		{
			if (item) target.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
			EngineHost.Frame();
		}
	}

	// The coins and prizes on the board.
	static IEnumerable<GameObject> OnBoard()
	{
		return Object.FindObjectsOfType(typeof(Rigidbody)).Select(body => ((Rigidbody)body).gameObject).Where(g => g.GetComponent<Coin>() || g.tag == "Trinket");
	}

	// How many plain coins, and the special coins and prizes by name.
	static string Board()
	{
		var plain = OnBoard().Where(g => g.GetComponent<Coin>() && g.GetComponent<Coin>().m_coin_type == 0).ToList();
		return "board: " + plain.Count + " coins " + string.Join(" ", OnBoard().Except(plain).Select(g => g.name.Replace("(Clone)", "")));
	}

	static bool OnScreen(Vector3 position)
	{
		Camera camera = Camera.main;
		Vector3 p = camera ? camera.WorldToScreenPoint(position) : new Vector3(-1, -1, -1);
		return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	// The scene, the machine's screen and coins, the texts showing and the buttons and pop-ups that show or hide.
	static void Report(bool all)
	{
		var now = new Dictionary<string, string>();
		now["scene"] = "scene " + Application.loadedLevelName;
		if (Object.FindObjectOfType(typeof(ScreenManager))) now["screen"] = "screen " + ScreenManager.screen;
		if (GameState.game_script) now["coins"] = "coins " + GameState.player_coins;
		foreach (TextMesh text in Object.FindObjectsOfType(typeof(TextMesh)))
			if (text.text != "" && (text.GetComponent<PopupMessage>() || OnScreen(text.transform.position)))
				now["text " + text.name] = text.name + ": \"" + text.text.Replace("\n", "\\n") + "\"";
		foreach (GameObject shows in Scenes.Reported)
			if (shows && shows.activeInHierarchy && (!shows.renderer || shows.renderer.enabled) && OnScreen(shows.transform.position)
				&& !now.ContainsKey("text " + shows.name)) now["+" + shows.name] = "+" + shows.name;
		if (all && GameState.game_script) now["board"] = Board();
		foreach (var line in now)
			if (all || !shown.TryGetValue(line.Key, out string before) || before != line.Value) Console.WriteLine(line.Value);
		foreach (string gone in shown.Keys.Except(now.Keys)) Console.WriteLine("-" + gone.Substring(gone.IndexOfAny(new[] { ' ', '+' }) + 1));
		now.Remove("board");
		shown = now;
	}
}
