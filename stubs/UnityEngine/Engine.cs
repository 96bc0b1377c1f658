// A plain stand-in for Unity's engine: the frame loop, physics, coroutines, input, GUI and levels
// that the scripts use. The host sets the input, builds each level's objects and reads what the
// GUI drew; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		// Level names in build order, and the host's part that builds a level's objects by name.
		public static string[] levels;
		public static Action<string> build;
		public static bool quit;
		internal static string nextLevel;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int dueFrame;
		}

		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// One frame of Time.deltaTime.
		public static void Frame()
		{
			Time.frameCount++;
			foreach (MonoBehaviour behaviour in Behaviours())
				if (started.Add(behaviour))
					behaviour.Call("Start");
			Broadcast("FixedUpdate");
			Physics();
			foreach (Routine routine in routines.ToArray())
				if (!scene.Contains(routine.owner.gameObject))
					routines.Remove(routine);
				else if (routine.dueFrame <= Time.frameCount)
					Step(routine);
			Broadcast("Update");
			GUI.drawn.Clear();
			Broadcast("OnGUI");
			GUI.click = null;
			Input.keyDown = KeyCode.None;
			if (nextLevel == null)
				return;
			scene.Clear();
			started.Clear();
			routines.Clear();
			touching.Clear();
			Application.loadedLevelName = nextLevel;
			nextLevel = null;
			build(Application.loadedLevelName);
		}

		static List<MonoBehaviour> Behaviours() => scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (scene.Contains(behaviour.gameObject))
					behaviour.Call(message);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		// Runs a coroutine to its next yield: it goes on in the next frame, or once a WaitForSeconds has passed.
		static void Step(Routine routine)
		{
			if (!routine.steps.MoveNext())
				routines.Remove(routine);
			else
				routine.dueFrame = Time.frameCount + (routine.steps.Current is WaitForSeconds wait ? (int)Math.Round(wait.seconds / Time.deltaTime) : 1);
		}

		static void Physics()
		{
			foreach (Rigidbody body in scene.Select(o => o.rigidbody).Where(b => b != null))
			{
				if (body.useGravity)
					body.velocity += new Vector3(0, -9.81f, 0) * Time.fixedDeltaTime;
				body.transform.position += body.velocity * Time.fixedDeltaTime;
				body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * Time.fixedDeltaTime * 180 / MathF.PI, body.angularVelocity) * body.transform.rotation;
			}
			List<Collider> colliders = scene.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.rigidbody == null && b.rigidbody == null || a.bounds.Intersects(b.bounds) == touching.Contains((a, b)))
						continue;
					string phase = touching.Remove((a, b)) ? "Exit" : "Enter";
					if (phase == "Enter")
						touching.Add((a, b));
					Contact(a, b, phase);
					Contact(b, a, phase);
				}
		}

		static void Contact(Collider self, Collider other, string phase)
		{
			if (self.isTrigger || other.isTrigger)
				self.SendMessage("OnTrigger" + phase, other);
			else
				self.SendMessage("OnCollision" + phase, new Collision { gameObject = other.gameObject });
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(int index) { LoadLevel(Engine.levels[index]); }
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static void Quit() { Engine.quit = true; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
	}

	// The host sets the keys held, the key that went down this frame and the frame's touches.
	public static class Input
	{
		public static HashSet<string> keys = new HashSet<string>();
		public static KeyCode keyDown;
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	// Each control drawn is kept for the frame, its rect in screen pixels from the top left; a
	// Button is true in the frame when the host's click falls inside it.
	public static class GUI
	{
		public record Control(string kind, string text, Rect rect);

		public static GUISkin skin;
		public static List<Control> drawn = new List<Control>();
		public static Vector2? click;

		public static void Label(Rect position, string text) { drawn.Add(new Control("Label", text, position)); }
		public static void Label(Rect position, string text, string style) { Label(position, text); }
		public static void Box(Rect position, string text) { drawn.Add(new Control("Box", text, position)); }

		public static bool Button(Rect position, string text)
		{
			drawn.Add(new Control("Button", text, position));
			return click.HasValue && position.Contains(click.Value);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
