// The host's part: loads the scenes, runs frames and hands the player's input to the scripts.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Example
{
	/// <summary>
	/// Turns each command line into one call on the loaded scene: a scene load, some engine frames,
	/// an event raised on a control, a value put into Input, or a dump of objects and shared state.
	/// Every reply and refusal goes to the writer given to the constructor.
	/// </summary>
	public class Host
	{
		/// <summary>A command that can't be carried out; its message is the one line the host prints.</summary>
		class Refusal : Exception
		{
			public Refusal(string message) : base(message) { }
		}

		static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
		readonly TextWriter output;

		public Host(TextWriter output)
		{
			this.output = output;
		}

		/// <summary>Runs one command line; blank lines and lines starting with # are skipped.</summary>
		public void Run(string line)
		{
			// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the
			// gaps, so "  click  Play  " gives the two words "click" and "Play".
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				return;
			try
			{
				Execute(w);
			}
			catch (Exception e) when (e is Refusal || e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// Only these exceptions are caught. A missing word, such as w[1] on a one-word
				// line, raises IndexOutOfRangeException, and a bad number raises FormatException.
				// Any other exception leaves Run.
				output.WriteLine(e is Refusal ? e.Message : $"can't read '{line.Trim()}': {e.Message}");
			}
		}

		void Execute(string[] w)
		{
			switch (w[0])
			{
				case "set": Set(w[1], w[2]); break;
				case "load": Load(w[1]); break;
				case "frames":
					// A count of 0 or less runs no frame. After each frame, a level a script asked
					// for is loaded before the next frame runs.
					for (int i = int.Parse(w[1], Invariant); i > 0; i--)
					{
						EngineLoop.Frame();
						if (Application.levelToLoad != null)
							Load(Application.levelToLoad);
					}
					break;
				case "click":
					// Name(w, 0) joins every word after the command, so "click Play Button" names
					// the object "Play Button".
					Control<Button>(Name(w, 0)).onClick.Invoke();
					break;
				case "down":
				case "up":
					EventTriggerType type = w[0] == "down" ? EventTriggerType.PointerDown : EventTriggerType.PointerUp;
					// Only entries whose eventID matches the command are invoked, each with a new
					// PointerEventData. Control has already refused a hidden or non-interactable
					// object.
					foreach (EventTrigger.Entry entry in Control<EventTrigger>(Name(w, 0)).delegates.Where(e => e.eventID == type))
						entry.callback.Invoke(new PointerEventData());
					break;
				// The last word is the state and is kept out of the name. Any word but "on"
				// switches the toggle off.
				case "toggle": Control<Toggle>(Name(w, 1)).isOn = w[^1] == "on"; break;
				case "slide": Control<Slider>(Name(w, 1)).value = Number(w[^1]); break;
				case "touch":
					// The words are finger, x, y and phase; the phase name is matched without
					// regard to case. The touch is added to the touches already in Input.
					Touch touch = new Touch { fingerId = int.Parse(w[1], Invariant), position = new Vector2(Number(w[2]), Number(w[3])), phase = Enum.Parse<TouchPhase>(w[4], true) };
					Input.touches = Input.touches.Append(touch).ToArray();
					break;
				case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
				case "axis": Input.axes[w[1]] = Number(w[2]); break;
				// Any word but "up" (so also "held") makes the first flag true; only "down" makes
				// the second flag true.
				case "button": Input.SetButton(w[1], w[2] != "up", w[2] == "down"); break;
				case "rpm":
					PlayerCarScript car = Vehicle();
					foreach (WheelCollider wheel in new[] { car.FrontLeftWheel, car.FrontRightWheel, car.RearLeftWheel, car.RearRightWheel })
						wheel.rpm = Number(w[1]);
					break;
				case "velocity": Vehicle().rigidbody.velocity = Vector(w, 1); break;
				case "place":
					// Names may contain spaces, so the trailing numbers decide the form. With at
					// least 8 words whose last 6 are numbers, "place Rock 1 2 3 0 90 0" sets
					// position (1,2,3) and rotation (0,90,0). Otherwise "place Rock 1 2 3" reads
					// the position from the last 3 words.
					bool turned = w.Length >= 8 && w.Skip(w.Length - 6).All(IsNumber);
					Transform moved = Find(Name(w, turned ? 6 : 3)).transform;
					moved.position = Vector(w, w.Length - (turned ? 6 : 3));
					if (turned)
						moved.eulerAngles = Vector(w, w.Length - 3);
					break;
				case "collide":
					// A single contact: this collider is w[1]'s, the other collider is w[2]'s, the
					// point is w[2]'s position, and the relative velocity runs only along z. The
					// same Collision goes to the vehicle and then to GamePlayGUI.
					Collision collision = new Collision {
						contacts = new[] { new ContactPoint { thisCollider = Collider(w[1]), otherCollider = Collider(w[2]), point = Find(w[2]).transform.position } },
						relativeVelocity = new Vector3(0, 0, Number(w[3]))
					};
					Vehicle().gameObject.SendMessage("OnCollisionEnter", collision);
					Gui().gameObject.SendMessage("OnCollisionEnter", collision);
					break;
				case "trigger":
					GameObject target = Find(w[1]);
					Collider other = Collider(w[2]);
					target.SendMessage("OnTriggerEnter", other);
					// The trigger is relayed to GamePlayGUI only when the target carries a
					// PlayerCarScript.
					if (target.GetComponent<PlayerCarScript>())
						Gui().gameObject.SendMessage("OnTriggerEnter", other);
					break;
				case "show": Show(Find(Name(w, 0))); break;
				case "state": State(); break;
				default: throw new Refusal($"unknown command '{w[0]}'");
			}
		}

		/// <summary>The words after the command, less the last <paramref name="trailing"/> ones, as one name.</summary>
		static string Name(string[] w, int trailing) => string.Join(" ", w.Skip(1).Take(w.Length - 1 - trailing));

		/// <summary>
		/// The invariant culture makes "1.5" parse the same way under any locale.
		/// </summary>
		static float Number(string s) => float.Parse(s, Invariant);
		static bool IsNumber(string s) => float.TryParse(s, NumberStyles.Float, Invariant, out _);
		/// <summary>
		/// Reads three consecutive words starting at index at, as x, y and z.
		/// </summary>
		static Vector3 Vector(string[] w, int at) => new Vector3(Number(w[at]), Number(w[at + 1]), Number(w[at + 2]));

		void Set(string field, string value)
		{
			// Only public static fields that are neither const nor readonly can be set, so the
			// readonly Instance is refused. Enum values ignore case ("set Game_Mode time_trial").
			// Other types go through Convert ("set SelectedLevelInd 2").
			FieldInfo f = typeof(AppLevelData).GetField(field, BindingFlags.Public | BindingFlags.Static);
			if (f == null || f.IsLiteral || f.IsInitOnly)
				throw new Refusal($"no field '{field}' to set");
			f.SetValue(null, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value, true) : Convert.ChangeType(value, f.FieldType, Invariant));
		}

		void Load(string level)
		{
			// "MainMenu" is scene index 0. A number n loads index n, named "Level" + n and built
			// by Scenes.Gameplay(n).
			if (level == "MainMenu")
				EngineLoop.LoadScene(0, "MainMenu", Scenes.MainMenu);
			else if (int.TryParse(level, out int n))
				EngineLoop.LoadScene(n, "Level" + n, () => Scenes.Gameplay(n));
			else
				throw new Refusal($"no level '{level}'");
			output.WriteLine($"loaded {Application.loadedLevelName}");
		}

		/// <summary>The active object of that name, else an inactive one.</summary>
		static GameObject Find(string name)
		{
			// An active object is looked up first. Only if none is found are the scene's objects
			// searched, and those include inactive ones.
			GameObject o = GameObject.Find(name) ?? EngineLoop.SceneObjects.FirstOrDefault(g => g.name == name);
			// The object's bool conversion is used rather than a null test.
			return o ? o : throw new Refusal($"no object named '{name}'");
		}

		static Collider Collider(string name) => Find(name).GetComponent<Collider>() ?? throw new Refusal($"'{name}' has no collider");

		/// <summary>A control the player can reach: active and, where it is selectable, interactable.</summary>
		static T Control<T>(string name) where T : Component
		{
			// The checks run in this order: missing component, inactive object, non-interactable
			// selectable.
			GameObject o = Find(name);
			T control = o.GetComponent<T>() ?? throw new Refusal($"'{name}' has no {typeof(T).Name}");
			if (!o.activeInHierarchy)
				throw new Refusal($"'{name}' is not active");
			if (control is Selectable s && !s.interactable)
				throw new Refusal($"'{name}' is not interactable");
			return control;
		}

		static PlayerCarScript Vehicle()
		{
			GameObject car = GameObject.FindWithTag("Player");
			return car ? car.GetComponent<PlayerCarScript>() : throw new Refusal("no vehicle in the scene");
		}

		/// <summary>
		/// The scene's object list is searched, so an inactive GamePlayGUI is still found. The
		/// filter c =&gt; c skips objects without the component.
		/// </summary>
		static GamePlayGUI Gui() => EngineLoop.SceneObjects.Select(o => o.GetComponent<GamePlayGUI>()).FirstOrDefault(c => c) ?? throw new Refusal("no GamePlayGUI in the scene");

		void Show(GameObject o)
		{
			output.WriteLine($"{o.name} active={o.activeSelf} inHierarchy={o.activeInHierarchy} position={o.transform.position} rotation={o.transform.eulerAngles}");
			// Lists each component's public instance fields and its properties that take no index,
			// leaving out members declared on Object, Component or Transform. A component with
			// none of these prints no line.
			foreach (Component c in o.GetComponents(typeof(Component)))
			{
				var members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
					.Where(m => m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(Transform))
					.Select(m => m is FieldInfo f ? $"{f.Name}={Format(f.GetValue(c))}"
						: m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? $"{p.Name}={Format(p.GetValue(c))}" : null)
					.Where(s => s != null);
				if (members.Any())
					output.WriteLine($"  {c.GetType().Name}: {string.Join(" ", members)}");
			}
		}

		void State()
		{
			// All public static fields of GamePlayGUI come first, followed by the settable fields
			// of AppLevelData.
			foreach (FieldInfo f in typeof(GamePlayGUI).GetFields(BindingFlags.Public | BindingFlags.Static)
				.Concat(typeof(AppLevelData).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral && !f.IsInitOnly)))
				output.WriteLine($"{f.DeclaringType.Name}.{f.Name}={Format(f.GetValue(null))}");
			output.WriteLine($"Time.timeScale={Format(Time.timeScale)} Time.timeSinceLevelLoad={Format(Time.timeSinceLevelLoad)}");
			output.WriteLine($"loaded level {Application.loadedLevel} ({Application.loadedLevelName})");
			output.WriteLine($"RenderSettings.skybox={Format(RenderSettings.skybox)} RenderSettings.fog={RenderSettings.fog} RenderSettings.ambientLight={Format(RenderSettings.ambientLight)} AudioListener.volume={Format(AudioListener.volume)}");
			foreach (var entry in PlayerPrefs.Entries)
				output.WriteLine($"PlayerPrefs {entry.Key}={Format(entry.Value)}");
		}

		/// <summary>
		/// The order of the arms matters. A string and a dictionary are both IEnumerable, so they
		/// must be matched before the general list arm. Adding 0f turns -0 into 0, and "0.##"
		/// prints 3f as "3" and 1.5f as "1.5". A value whose ToString is only its type name, such
		/// as a plain struct, prints its public fields instead.
		/// </summary>
		static string Format(object v) => v switch {
			null => "null",
			UnityEngine.Object o => o ? o.name : "null",
			string s => "\"" + s + "\"",
			float f => (f + 0f).ToString("0.##", Invariant),
			IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => $"{k}={Format(d[k])}")) + "}",
			IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
			_ when v.ToString() == v.GetType().ToString() => "{" + string.Join(", ", v.GetType().GetFields().Select(f => $"{f.Name}={Format(f.GetValue(v))}")) + "}",
			_ => Convert.ToString(v, Invariant)
		};
	}
}
