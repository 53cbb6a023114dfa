// The start: does the engine's host part over the stand-in in stubs/. It holds the build list and
// what each scene contains, plays frames of a fixed step and passes the player's commands, one a
// line on standard input, to the scripts.
using System;
using System.Globalization;
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Seconds of game time per frame: "wait 4.9" plays Math.Round(4.9 / 0.02) = 245 frames, and a
	/// wait under 0.01 s plays none.
	/// </summary>
	public const float Step = 0.02f;

	/// <summary>
	/// The position in this array is the build index, so the twelve missions take indices 6 to 17.
	/// In MainMenu, fields whose names start with "car" get prefabs that stay out of the scene.
	/// </summary>
	public static readonly (string, Action)[] Build =
	{
		("Loading", () => Script<loading_Manager>()),
		("MainMenu", () => Script<MainMenuManager>(n => n.StartsWith("car") ? Prefab(n) : new GameObject(n))),
		("CarSelection", CarSelectionScene),
		("ModeSelection", () => Script<ModeSelection>()),
		("LevelSelection", () => Script<ModeSelection>()),
		("FreeRoam", FreeRoamScene),
		("01", Mission), ("02", Mission), ("03", Mission), ("04", Mission), ("05", Mission), ("06", Mission),
		("07", Mission), ("08", Mission), ("09", Mission), ("10", Mission), ("11", Mission), ("12", Mission),
	};

	// The panel each button sits on; a handler that no panel of the scene holds is on the screen itself.
	static readonly (string panel, string buttons)[] Panels =
	{
		("MainMenu", "Play SelectCar RateUs MoreGames privacypolicy Sound AdsRemove CoinPurchase"),
		("modeSelection", "CareerMode FreeMode Back"),
		("levelSelection", "Level01 Level02 Level03 Level04 Level05 Level06 Level07 Level08 Level09 Level10 Level11 Level12"),
		("pausePanel", "Resume Restart MainMenu Back"),
		("missionComplete", "Continue Restart MainMenu"),
		("missionFailed", "Restart MainMenu"),
		("levelCompletePanel", "NextLevel MainMenu"),
		("gameOverPanel", "Restart MainMenu"),
	};

	public static void Main()
	{
		// Must be set before Load, which reads Scenes by index.
		Host.Scenes = Build;
		Host.Load(0);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// A failing command, such as an unknown key name or a number that does not parse,
			// prints its innermost message, and reading goes on.
			try { Do(line); }
			catch (Exception e) { Console.WriteLine(e.GetBaseException().Message); }
		}
	}

	public static void Do(string line)
	{
		// At most two parts: the command word, and everything after it as the argument.
		var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		var arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words.FirstOrDefault())
		{
			// A blank line yields no words and returns before Flush.
			case null: return;
			case "wait":
				// InvariantCulture makes "0.1" parse with a dot in any locale, and "wait 0.1" then
				// runs five frames.
				for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Step); i > 0; i--) Host.Frame(Step);
				break;
			case "click": Click(arg); break;
			case "enter":
				// Only objects in the scene count, so the mission's car prefabs are skipped and
				// the clone made from one is found.
				var car = Host.Objects.FirstOrDefault(o => o.activeSelf && o.tag == "PlayerCar");
				var trigger = GameObject.Find(arg);
				if (car == null || trigger == null) Console.WriteLine($"no car or {arg} here");
				else Host.Enter(trigger, car.GetComponent<Collider>());
				break;
			case "key":
				// The key is held for exactly one frame and released before the next command.
				Host.Held.Add(Enum.Parse<KeyCode>(arg));
				Host.Frame(Step);
				Host.Held.Clear();
				break;
			case "close": Admob.Instance().closeInterstitial(); break;
			case "show": Show(); break;
			default: Console.WriteLine("commands: wait S, click NAME, enter NAME, key R, close, show"); break;
		}
		// A scene load requested by a click or a close runs here, so the next command already sees
		// the new scene.
		Host.Flush();
	}

	static void Click(string name)
	{
		// The handler is the first behaviour on an active object that has a public method of this
		// name taking no arguments.
		var script = Host.Behaviours().FirstOrDefault(b => b.GetType().GetMethod(name, Type.EmptyTypes) != null);
		// A button object shares the handler's name without "Button", ignoring case: NextButton
		// matches an object named next.
		var button = Host.Objects.FirstOrDefault(o => string.Equals(o.name, name.Replace("Button", ""), StringComparison.OrdinalIgnoreCase));
		// These are the panels of this scene that list the name. Restart, for example, is listed
		// on four panels, and clicking it needs one of those present to be active.
		var panels = Panels.Where(p => p.buttons.Split(' ').Contains(name))
			.Select(p => Host.Objects.FirstOrDefault(o => o.name == p.panel)).Where(o => o != null).ToList();
		// && binds tighter than ||. The click is refused when there is no handler, when the
		// matching button is hidden, or when every panel holding it is hidden.
		if (script == null || button != null && !button.activeSelf || panels.Count > 0 && !panels.Any(p => p.activeSelf))
			Console.WriteLine($"no {name} on screen");
		else
			script.GetType().GetMethod(name, Type.EmptyTypes).Invoke(script, null);
	}

	static void Show()
	{
		Console.WriteLine($"scene {Application.loadedLevelName} ({Application.loadedLevel})");
		foreach (var o in Host.Objects.Where(o => o.activeSelf))
		{
			var text = o.GetComponent<Text>();
			var renderer = o.GetComponent<Renderer>();
			Console.WriteLine("  " + o.name + (text != null ? $" \"{text.text}\"" : "")
				+ (renderer != null ? $" texture {renderer.material.mainTexture?.name ?? "none"} offset {renderer.material.mainTextureOffset}" : "")
				+ (o.GetComponent<Camera>() != null ? $" at {o.transform.position}" : ""));
		}
		Console.WriteLine($"  timeScale {Time.timeScale}, audio {(AudioListener.pause ? "paused" : "on")}, AdMob interstitial {(Admob.Instance().showing ? "on screen" : "none")}");
		// PlayerPrefs.saved is sorted, so keys print in order.
		Console.WriteLine("  saved " + string.Join(", ", PlayerPrefs.saved.Select(p => $"{p.Key}={p.Value}")));
	}

	// The script's object, with an object made for each of its GameObject and Text fields, named after it.
	static T Script<T>(Func<string, GameObject> make = null) where T : MonoBehaviour, new()
	{
		// Only public instance fields that are still null get filled, so values set by the
		// script's own initialisers stay. make may return null, which leaves the field empty.
		var script = new GameObject(typeof(T).Name).AddComponent<T>();
		foreach (var f in typeof(T).GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null))
		{
			if (f.FieldType == typeof(GameObject)) f.SetValue(script, (make ?? (n => new GameObject(n)))(f.Name));
			// Text fields always get a plain scene object; make decides only the GameObject
			// fields.
			if (f.FieldType == typeof(Text)) f.SetValue(script, new GameObject(f.Name).AddComponent<Text>());
		}
		return script;
	}

	static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		// Once removed from Host.Objects, the object is never found, woken or updated, so only its
		// clones take part in the scene.
		Host.Objects.Remove(prefab);
		return prefab;
	}

	static GameObject Hidden(string name)
	{
		var o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	static T[] Many<T>(string name, Func<string, T> make)
	{
		// Three items named with the suffixes 0 to 2, such as objects0, objects1 and objects2.
		return Enumerable.Range(0, 3).Select(i => make(name + i)).ToArray();
	}

	static void CarSelectionScene()
	{
		// Tagged so that Camera.main finds it.
		new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
		Script<CarSelection>().objects = Many("objects", n =>
		{
			var car = new GameObject(n);
			// x is 10 times the name's last digit: objects0 sits at 0, objects1 at 10 and objects2
			// at 20.
			car.transform.position = new Vector3(10 * (n[^1] - '0'), 0, 0);
			car.AddComponent<RCCCarControllerV2>();
			return car;
		});
	}

	static void FreeRoamScene()
	{
		var active = Script<ActiveCar>();
		// Cars and cameras start hidden, so only what a script activates shows.
		active.objects = Many<GameObject>("objects", Hidden);
		active.Cameras = Many<GameObject>("Cameras", Hidden);
		Script<LevelManager>(Hidden);
		var road = new GameObject("Road");
		road.AddComponent<Renderer>();
		road.AddComponent<AnimateTexture>();
	}

	static void Mission()
	{
		// loadingPanel stays null, and every other GameObject field gets a hidden object that
		// shows only when a script activates it.
		var game = Script<GameManager>(n => n == "loadingPanel" ? null : Hidden(n));
		game.cars = Many("cars", n =>
		{
			var car = Prefab(n);
			// The tag lets the enter command pick a clone as the car, and the Collider is what it
			// hands to the trigger.
			car.tag = "PlayerCar";
			car.AddComponent<Renderer>();
			car.AddComponent<Collider>();
			return car;
		});
		// Plain textures named textures0 to textures2, for the scripts to put on the cars'
		// renderers.
		game.textures = Many("textures", n => new Texture { name = n });
		new GameObject("Loading");
		Script<PointSystem>();
		Script<PointTextDisplay>();
		new GameObject("BusStop").AddComponent<BusTrigger>();
		var water = new GameObject("Water");
		water.AddComponent<Renderer>();
		water.AddComponent<WaterDestroyer>();
		water.AddComponent<AnimateTexture>();
	}
}
