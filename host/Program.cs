// The one short example that plays the Unity engine's part, which can't run here: it builds each
// level as its scene would hold it, loads the main menu and runs the game on typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each level's objects in code. Prefab and the named table register objects by name, so Add
/// can fill a script's GameObject field of the same name. The object must be registered before that
/// script is added; a field with no match stays null.
/// </summary>
public static class Levels
{
	// The objects that the scripts' inspector fields point at, by field name.
	static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	// The levels in build order.
	public static void Register()
	{
		// The order of these calls is the build order, so MainMenu is level 0 and GameOver level 6
		// for Application.LoadLevel(int).
		Engine.AddLevel("MainMenu", () => { Add<MainMenu>(Obj("MainMenu")); Music(); });
		Engine.AddLevel("CarSelection", () => Add<CarSelection>(Obj("CarSelection")));
		Engine.AddLevel("Options", () => { Add<Options>(Obj("Options")); Music(); });
		Engine.AddLevel("HighScores", () => Add<HighScore>(Obj("HighScore")));
		Engine.AddLevel("Quit", () => { GameObject quit = Obj("Quit"); Add<Quit>(quit); Add<StartAppBackPlugin>(quit); });
		Engine.AddLevel("TestTrack", TestTrack);
		Engine.AddLevel("GameOver", () => Add<GameOver>(Obj("GameOver")));
	}

	static void Music()
	{
		GameObject music = Obj("Music");
		Add<AudioSource>(music);
		Add<MusicOff>(music);
	}

	static void TestTrack()
	{
		// Each load of the track builds new objects, so entries left from an earlier load are
		// dropped first.
		named.Clear();
		GameObject general = Obj("GeneralScripts");
		// Pairs of object name and tag; the trigger collider makes Engine.Collide send
		// OnTriggerEnter, where CoinCollection tells coins from boosts by the tag.
		foreach (string[] pickup in new[] { new[] { "coins", "Coin" }, new[] { "pickup1", "NOS" }, new[] { "pickup2", "NOS" } })
		{
			GameObject p = Obj(pickup[0], null, pickup[1]);
			Add<Collider>(p).isTrigger = true;
			Prefab(p);
		}
		Add<Collider>(Prefab(Obj("bullet", null, "Bullet")));
		foreach (string effect in new[] { "flash", "hitSparkles", "fire", "blast1" })
			Prefab(Obj(effect));
		Add<GUIText>(Prefab(Obj("blastText")));
		// The three cars are not prefabs: they stay in the level, switched off, under car1 to
		// car3.
		for (int i = 1; i <= 3; i++)
			named["car" + i] = Car();
		Prefab(Tile("straightTile"));
		// Six tile prefabs, each with a car ahead at x -3, z 30 and an oncoming car at x 3, z 60,
		// local to the tile.
		for (int i = 1; i <= 6; i++)
		{
			GameObject tile = Tile("Tile_" + i);
			Enemy<ObjectsMovement>("EnemyCar", tile, -3, 30);
			Enemy<OppositeMovement>("OncomingCar", tile, 3, 60);
			Prefab(tile);
		}

		GameObject start = named["startStraightTile"] = Tile("startStraightTile");
		Add<MeshFilter>(start).mesh = new Mesh { triangles = new[] { 0, 1, 2, 2, 1, 3 } };
		Add<test>(start);
		GameObject fireButton = named["fireBtn"] = Obj("FireButton");
		EasyButton button = Add<EasyButton>(fireButton);
		button.buttonName = "FireButton";
		// At the 800 by 480 screen this is 640, 312, 120 by 120 pixels, so 'click 0.85 0.75' (680,
		// 360) falls on it.
		button.rect = new Rect(Screen.width * 0.8f, Screen.height * 0.65f, Screen.width * 0.15f, Screen.height * 0.25f);
		Add<Shoot>(fireButton);
		// The position is set before the first frame, where CameraShake.Start takes it as the
		// point to shake about.
		Add<CameraShake>(Obj("Camera", null, "MainCamera")).transform.position = new Vector3(0, 4, -10);
		Obj("CarHandler", null, "CarHandler");
		Add<PathGeneration>(general);
		Add<GUIScript>(general);
	}

	// Each car is named "Player" and stays off until PathGeneration turns on the chosen one.
	static GameObject Car()
	{
		GameObject car = Obj("Player", null, "MyCar");
		car.SetActive(false);
		MyCarMovement movement = Add<MyCarMovement>(car);
		Add<CoinCollection>(car);
		Add<AudioSource>(car);
		Add<Collider>(car);
		TyresRotation tyres = Add<TyresRotation>(car);
		// One child per public field that TyresRotation declares itself, named after the field and
		// set into it.
		foreach (FieldInfo tyre in typeof(TyresRotation).GetFields(BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public))
			tyre.SetValue(tyres, Obj(tyre.Name, car));
		GameObject pivot = Obj("Pivot", car);
		pivot.transform.localPosition = new Vector3(0, 0.5f, 2);
		Add<Fire>(pivot);
		Add<AudioSource>(pivot);
		movement.nos = Obj("nos", car);
		movement.nos.SetActive(false);
		return car;
	}

	// A tile 96 long, with a wall on each side.
	static GameObject Tile(string name)
	{
		GameObject tile = Obj(name);
		Add<TileDestroy>(tile);
		foreach (string side in new[] { "LeftSideWall", "RightSideWall" })
		{
			GameObject wall = Obj(side, tile, side);
			wall.transform.localPosition = new Vector3(side == "LeftSideWall" ? -12 : 12, 0, 48);
			Add<Collider>(wall);
		}
		return tile;
	}

	// Traffic that moves ahead (ObjectsMovement) or comes towards the car (OppositeMovement).
	static void Enemy<T>(string name, GameObject tile, float x, float z) where T : Component, new()
	{
		GameObject enemy = Obj(name, tile, "Enemy");
		enemy.transform.localPosition = new Vector3(x, 0.5f, z);
		Add<EnemyScript>(enemy);
		Add<EnemyDestroy>(enemy);
		Add<T>(enemy);
		Add<Collider>(enemy);
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// Takes the object and its children out of the running level and keeps it under its own name,
	/// for Add to hand to GameObject fields.
	/// </summary>
	static GameObject Prefab(GameObject prefab)
	{
		Engine.MakePrefab(prefab);
		named[prefab.name] = prefab;
		return prefab;
	}

	// Adds a component with its inspector values: a blank placeholder for each texture and sound,
	// named after its field, and the object of the field's name for each GameObject field.
	static T Add<T>(GameObject o) where T : Component, new()
	{
		T c = o.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D))
				f.SetValue(c, new Texture2D { name = f.Name });
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(GameObject) && named.ContainsKey(f.Name))
				f.SetValue(c, named[f.Name]);
		return c;
	}
}

public static class Program
{
	const string Prefs = "playerprefs.txt";

	public static void Main()
	{
		Levels.Register();
		Engine.UsePrefs(Prefs);
		Application.LoadLevel("MainMenu");
		// LoadLevel only marks the level as pending; LoadPending builds it, and Flush prints its
		// 'level MainMenu' event.
		Engine.LoadPending();
		Flush();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (words.Length > 0)
					Run(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// A bad number, a missing argument or an unknown command, key or object is
				// reported, and the loop goes on.
				Console.WriteLine("error: " + line + ": " + e.Message);
			}
			Flush();
		}
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "frames":
				for (int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--)
					Step();
				break;
			case "click":
				// Coordinates are fractions of the screen: 'click 0.5 0.5' taps at 400, 240. The
				// tap reaches only OnGUI buttons, not Input.GetMouseButton, and the next frame
				// uses it.
				Engine.Tap(Number(w[1]) * Screen.width, Number(w[2]) * Screen.height);
				Step();
				break;
			case "key":
				// Both are queued for the same frame, which sees the key down, held and up at
				// once; after it the key is no longer held.
				Engine.Press(Key(w[1]));
				Engine.Release(Key(w[1]));
				Step();
				break;
			// No frame runs: the key counts from the next frame and stays held until release.
			case "hold": Engine.Press(Key(w[1])); break;
			case "release": Engine.Release(Key(w[1])); break;
			case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
			// Messages are sent at once, with no frame run; both objects must be active and carry
			// a Collider.
			case "hit": Engine.Collide(Find(w[1]), Find(w[2])); break;
			case "show": Show(); break;
			case "prefs": Console.Write(File.Exists(Prefs) ? File.ReadAllText(Prefs) : "nothing saved\n"); break;
			default: throw new ArgumentException("no such command (frames, click, key, hold, release, tilt, hit, show, prefs)");
		}
	}

	static void Step()
	{
		Engine.Frame();
		Flush();
	}

	// Level loads, opened addresses, ads and quitting, as they happen.
	static void Flush()
	{
		foreach (string e in Engine.events)
			Console.WriteLine(e);
		Engine.events.Clear();
	}

	static void Show()
	{
		foreach (KeyValuePair<string, Rect> d in Engine.drawn)
			Console.WriteLine(d.Key + " " + d.Value);
		foreach (GameObject o in Engine.objects)
		{
			AudioSource source = o.GetComponent<AudioSource>();
			if (source != null && o.activeInHierarchy)
				Console.WriteLine("audio " + o.name + (source.enabled ? " on" : " off"));
		}
		// Runs of the same sound are counted: a, a, b, a prints 'heard a x2', 'heard b', 'heard
		// a'. Clearing afterwards means each show lists only the sounds since the last one.
		for (int i = 0, n; i < Engine.sounds.Count; i += n)
		{
			for (n = 1; i + n < Engine.sounds.Count && Engine.sounds[i + n] == Engine.sounds[i]; n++) { }
			Console.WriteLine("heard " + Engine.sounds[i] + (n > 1 ? " x" + n : ""));
		}
		Engine.sounds.Clear();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static KeyCode Key(string name)
	{
		KeyCode key;
		// TryParse also takes numbers, so '2' gives RightArrow, while '9' parses but fails
		// IsDefined.
		if (!Enum.TryParse(name, out key) || !Enum.IsDefined(key))
			throw new ArgumentException("no such key (Escape, LeftArrow, RightArrow, Mouse0)");
		return key;
	}

	static GameObject Find(string name)
	{
		// Only active objects in the running level are found, the first match by name. The three
		// cars share the name Player, so only an active one can be found.
		GameObject o = GameObject.Find(name);
		if (o == null)
			throw new ArgumentException("no active object named " + name);
		return o;
	}
}
