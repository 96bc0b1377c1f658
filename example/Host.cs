// The start: it does the host's part of the engine. The objects that it builds stand in for the
// levels' scene files, which are not written; their art is blank placeholders.
using System;
using UnityEngine;

/// <summary>
/// Drives the engine from typed lines: each command sets input for some frames, then prints the
/// scene and the controls drawn in the last frame.
/// </summary>
public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Engine.quit = false;
		Engine.levels = new[] { "Main Menu", "L1 - Trivia", "L2 - Geo", "L3 - Boats" };
		Engine.build = Build;
		// LoadLevel only names the next level: the first frame builds it at its end, and the
		// second runs its Start, updates and OnGUI, so Print has controls to show.
		Application.LoadLevel(0);
		Frames(2);
		Print();
	}

	// One typed command, then the screen.
	public static void Run(string line)
	{
		line = line.Trim();
		string[] word = line.Split(' ');
		// The words after the command, so "click High Scores" gives "High Scores"; an empty line
		// gives an empty word[0] and ends as an unknown command.
		string text = line.Substring(word[0].Length).Trim();
		int frames;
		float x;
		// Matched by exact text among the buttons drawn in the last frame, so only a button on
		// screen can be clicked.
		GUI.Control button = GUI.drawn.Find(c => c.kind == "Button" && c.text == text);
		if (word[0] == "click" && button != null)
		{
			GUI.click = button.rect.center;
			// Frame clears the click after OnGUI, so only the first frame's buttons see it; a
			// level the click loads is built at that frame's end and drawn in the second.
			Frames(2);
		}
		else if (word[0] == "wait" && word.Length == 2 && int.TryParse(word[1], out frames))
			Frames(frames);
		else if (word[0] == "hold" && word.Length == 3 && int.TryParse(word[2], out frames))
		{
			Input.keys.Add(word[1]);
			Frames(frames);
			// Clearing releases every held key, not only word[1].
			Input.keys.Clear();
		}
		else if (line == "press escape")
		{
			Input.keyDown = KeyCode.Escape;
			Frames(1);
		}
		else if (word[0] == "touch" && word.Length == 3 && float.TryParse(word[1], out x) && int.TryParse(word[2], out frames))
		{
			Input.touches = new[] { new Touch { position = new Vector2(x, 0) } };
			Frames(frames);
			Input.touches = new Touch[0];
		}
		else
		{
			// A bad line runs no frames and prints no screen.
			Console.WriteLine(word[0] == "click" ? "no button shows " + text : "unknown command: " + line);
			return;
		}
		Print();
	}

	static void Frames(int count)
	{
		// A quit ends the loop at once, so the rest of a wait is dropped.
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
	}

	static void Print()
	{
		if (Engine.quit)
		{
			Console.WriteLine("quit");
			return;
		}
		Console.WriteLine("level " + Application.loadedLevelName);
		foreach (GUI.Control control in GUI.drawn)
			Console.WriteLine($"  {control.kind} \"{control.text}\" {control.rect}");
		foreach (GameObject o in Engine.scene)
		{
			GUITexture picture = o.guiTexture;
			// The texture part appears only for objects with a GUITexture; a null texture, as on
			// the trivia background, prints an empty name.
			Console.WriteLine($"  {o.name} at {o.transform.position} turned {o.transform.localEulerAngles} scale {o.transform.localScale}"
				+ (picture == null ? "" : $" texture {picture.texture?.name} inset {picture.pixelInset}"));
		}
	}

	static void Build(string level)
	{
		if (level == "Main Menu")
			new GameObject("Menu").AddComponent<MainMenuScript>();
		else if (level == "L1 - Trivia")
		{
			TriviaScript trivia = new GameObject("Trivia").AddComponent<TriviaScript>();
			trivia.background = Background(null);
			// Every public Texture field of TriviaScript gets a texture named after the field, so
			// the printed texture names are the field names.
			foreach (System.Reflection.FieldInfo field in typeof(TriviaScript).GetFields())
				if (field.FieldType == typeof(Texture))
					field.SetValue(trivia, new Texture { name = field.Name });
		}
		else if (level == "L2 - Geo")
			new GameObject("Geo").AddComponent<GeoScript>().background = Background(new Texture { name = "geo" });
		else
			Boats();
	}

	static GameObject Background(Texture texture)
	{
		GameObject background = new GameObject("Background");
		background.transform.position = new Vector3(0.5f, 0.5f, 0);
		background.AddComponent<GUITexture>().texture = texture;
		return background;
	}

	// Everything sits at the boat's height, on a river that runs along z.
	static GameObject Solid(string name, float x, float z, Vector3 size, bool trigger)
	{
		GameObject solid = new GameObject(name);
		// All solids are built at y 15.1, so their boxes overlap on y and contacts at first depend
		// on x and z only.
		solid.transform.position = new Vector3(x, 15.1f, z);
		Collider collider = solid.AddComponent<Collider>();
		collider.size = size;
		collider.isTrigger = trigger;
		return solid;
	}

	static GameObject Barrel(float z)
	{
		GameObject barrel = Solid("Barrel", 0, z, new Vector3(4, 6, 4), true);
		barrel.AddComponent<BarrelControl>().rotateSpeed = 3;
		return barrel;
	}

	static void Boats()
	{
		GameObject mark = new GameObject("Mark");
		mark.transform.position = new Vector3(0, 15.1f, 2000);
		// The prefab is taken out of the scene at once: only its copies play.
		GameObject prefab = Barrel(0);
		// Only the prefab gets a Rigidbody, with gravity left on, so its copies fall while the
		// barrels at 200 and 350 have no body for Physics to move.
		prefab.AddComponent<Rigidbody>();
		GameObject.Destroy(prefab);
		Barrel(200);
		Barrel(350);
		// Rocks 20 wide at x ±30 cover 20 to 40 on each side; the boat, 10 wide, meets the right
		// one once |x − 30| × 2 < 30, past x 15, where their z ranges also overlap.
		Solid("Rock", 30, 450, new Vector3(20, 20, 20), false);
		Solid("Rock", -30, 450, new Vector3(20, 20, 20), false);
		Solid("Endline", 0, 600, new Vector3(400, 40, 2), true);
		GameObject boat = Solid("Boat", 0, 0, new Vector3(10, 6, 20), false);
		// Physics skips pairs where neither collider has a body, so this body is what makes the
		// boat's contacts count; with gravity off it keeps its height.
		boat.AddComponent<Rigidbody>().useGravity = false;
		boat.AddComponent<AudioSource>();
		BoatController controller = boat.AddComponent<BoatController>();
		controller.target = mark.transform;
		controller.speed = 100;
		controller.smoothSpeed = 0.3f;
		controller.rotateSpeed = 2;
		controller.turnSpeed = 30;
		controller.torque = 0.2f;
		controller.rockCrash = new AudioClip { name = "rockCrash" };
		controller.barrelObject = prefab;
		new GameObject("Rabelo").transform.position = boat.transform.position;
		new GameObject("Camera").transform.position = new Vector3(0, 40, -60);
		new GameObject("GUI").AddComponent<GUIControl>();
		GameObject water = new GameObject("Water");
		water.transform.localScale = new Vector3(50, 1, 50);
		water.AddComponent<Waves>().rotateSpeed = 0.05f;
	}
}
