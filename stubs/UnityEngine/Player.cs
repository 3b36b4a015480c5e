// Stand-in for the engine (UnityEngine): the player. It holds the scene, runs frames and reads the host's commands.
// A frame: Awake/OnEnable then Start for new behaviours, Update, the due Invokes, one OnGUI pass, the destroys and a
// pending level load. Messages are found by reflection, only on active objects and enabled behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		// The host's scene table: a scene's name and what builds its objects.
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// The controls drawn in the last OnGUI pass.
		public static readonly List<Control> screen = new List<Control>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<Object> destroying = new List<Object>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static string pendingLevel;
		internal static float levelLoadTime;
		static string clickName;
		static Vector2? clickPoint;

		public static void Load(string scene)
		{
			var build = scenes[scene];
			foreach (var g in objects.Where(g => g.transform.parent == null).ToList())
				Remove(g);
			objects.Clear();
			invokes.Clear();
			started.Clear();
			destroying.Clear();
			build();
			Application.loadedLevelName = scene;
			levelLoadTime = Time.time;
			Console.WriteLine("level " + scene + " loaded");
		}

		public static void Frame(EventType type = EventType.Repaint, KeyCode key = KeyCode.None)
		{
			Time.time += Time.deltaTime;
			// Live keeps only enabled behaviours, so a disabled behaviour on an active object gets
			// no Awake. Unity calls Awake for it anyway.
			var fresh = Live().Where(started.Add).ToList();
			foreach (var b in fresh)
			{
				Send(b, "Awake");
				Send(b, "OnEnable");
			}
			foreach (var b in fresh)
				Send(b, "Start");
			foreach (var b in Live().Where(b => b.enabled))
				Send(b, "Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.target)
					Send(i.target, i.method);
			}
			// Each frame makes one OnGUI pass with a single event. Unity calls OnGUI several times
			// a frame, at least once to lay out and once to repaint.
			Event.current = new Event { type = type, keyCode = key, mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) };
			screen.Clear();
			foreach (var b in Live().Where(b => b.enabled))
			{
				Send(b, "OnGUI");
				// As the engine does, each script's groups and areas must be balanced within its OnGUI.
				if (GUI.offsets.Count > 0)
					Debug.Log("GUI Error: " + b.GetType().Name + " begins more groups than it ends");
				GUI.offsets.Clear();
				GUI.offset = new Vector2();
			}
			foreach (var o in destroying.ToList())
				Remove(o);
			destroying.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		internal static void Send(Component target, string message, params object[] args)
		{
			var method = target.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				if (method != null)
					method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static void SendTo(GameObject target, string message, object arg)
		{
			// Trigger and collision messages skip disabled behaviours here. Unity sends them to
			// disabled MonoBehaviours as well.
			if (target.activeInHierarchy)
				foreach (var b in target.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
					Send(b, message, arg);
		}

		static void Remove(Object o)
		{
			if (o.destroyed)
				return;
			o.destroyed = true;
			var g = o as GameObject;
			if (g == null)
				return;
			foreach (Transform child in g.transform)
				Remove(child.gameObject);
			foreach (var c in g.components)
			{
				// Only OnDestroy is sent. Unity first sends OnDisable to a behaviour that is
				// enabled when it is destroyed.
				if (c is MonoBehaviour)
					Send(c, "OnDestroy");
				c.destroyed = true;
			}
			objects.Remove(g);
		}

		internal static bool Reaches(Control control)
		{
			if (clickName != null)
				return control.Named(clickName);
			return clickPoint != null && control.rect != null && control.rect.Value.Contains(clickPoint.Value);
		}

		// Reads one command a line until the input ends or says quit; extra takes the commands the host adds.
		public static void Run(TextReader input, Func<string[], bool> extra)
		{
			string line;
			while ((line = input.ReadLine()) != null && line.Trim() != "quit")
			{
				Console.WriteLine("> " + line);
				Command(line, extra);
			}
		}

		public static void Command(string line, Func<string[], bool> extra = null)
		{
			var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			string rest = line.Trim().Substring(words[0].Length).Trim();
			try
			{
				switch (words[0])
				{
				case "click":
					Click(rest, words);
					return;
				case "key":
					Frame(EventType.KeyDown, (KeyCode)Enum.Parse(typeof(KeyCode), rest));
					return;
				case "wait":
					float end = Time.time + float.Parse(rest);
					while (Time.time < end)
						Frame();
					return;
				case "screen":
					foreach (var c in screen)
						Console.WriteLine("  " + c);
					return;
				case "inspect":
					Inspect(Find(rest));
					return;
				case "type":
					GUI.typed[words[1]] = rest.Substring(words[1].Length).Trim();
					break;
				case "axis":
					Input.axes[words[1]] = float.Parse(words[2]);
					break;
				case "move":
					Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
					break;
				case "enter":
				case "exit":
					SendTo(Find(words[1]), words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(words[2]).GetComponent<Collider>());
					break;
				case "hit":
					SendTo(Find(words[1]), "OnCollisionEnter", new Collision { gameObject = Find(words[2]) });
					break;
				default:
					if (extra == null || !extra(words))
					{
						Console.WriteLine("unknown command: " + words[0]);
						return;
					}
					break;
				}
				Frame();
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}

		static GameObject Find(string name)
		{
			var g = GameObject.Find(name);
			if (g == null)
				throw new ArgumentException("no object named " + name);
			return g;
		}

		// A click is a MouseDown pass then a MouseUp pass; one more frame shows what it did.
		static void Click(string label, string[] words)
		{
			float x, y;
			if (words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
				clickPoint = new Vector2(x, y);
			else
			{
				var named = screen.FirstOrDefault(c => c.Named(label));
				if (named == null)
				{
					Console.WriteLine("nothing named " + label + " on the screen");
					return;
				}
				clickName = label;
				clickPoint = named.rect == null ? (Vector2?)null : named.rect.Value.center;
			}
			if (clickPoint != null)
				Input.mousePosition = new Vector3(clickPoint.Value.x, Screen.height - clickPoint.Value.y, 0);
			Frame(EventType.MouseDown);
			Frame(EventType.MouseUp);
			clickName = null;
			clickPoint = null;
			Frame();
		}

		static void Inspect(GameObject g)
		{
			Console.WriteLine(g.name + (g.activeSelf ? "" : " (inactive)"));
			foreach (var c in g.components)
			{
				var b = c as Behaviour;
				Console.WriteLine("  " + c.GetType().Name + (b != null && !b.enabled ? " (disabled)" : "")
					+ string.Concat(c.GetType().GetFields().Select(f => " " + f.Name + "=" + Show(f.GetValue(c)))));
			}
		}

		static string Show(object value)
		{
			var list = value as IEnumerable;
			if (list != null && !(value is string) && !(value is Object))
				return "[" + string.Join(", ", list.Cast<object>()) + "]";
			return value == null ? "null" : value.ToString();
		}
	}
}
