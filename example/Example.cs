// The start: the host's part. It builds the scene that the editor would hold, runs one frame, then
// reads commands, one a line, from standard input until it ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads one command per line until input ends, sending each line to Run; Build runs once first, so
/// the scene and its first frame exist before any command.
/// </summary>
public static class Example
{
	/// <summary>
	/// The root object that Build makes; Run's commands and Show act on it.
	/// </summary>
	public static GameObject Player;
	/// <summary>
	/// Inactive children of Player, keyed by script field name, so every field of the same name in
	/// any of the scripts shares one object; the first field to use a name decides which component
	/// is added to it.
	/// </summary>
	public static Dictionary<string, GameObject> Parts;
	/// <summary>
	/// The only names that down and up accept; the match is exact and case-sensitive, and any other
	/// name leads to the usage line.
	/// </summary>
	static readonly string[] Buttons = { "Fire1", "AltFire", "Drop", "Lighter", "Inventory", "Esc" };
	const string Usage = "usage: key P|Escape | down|up Fire1|AltFire|Drop|Lighter|Inventory|Esc | wait SECONDS | send MESSAGE [NUMBER|OBJECT] | set Class.Field VALUE | move X Y Z | anim STATE LAYER | destroy OBJECT | show";

	public static void Main()
	{
		Build();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	/// <summary>
	/// The player with its scripts, an inactive child for every object field of those scripts (one
	/// per name), the body and the camera; a bench; a tree with its three models. Then one frame.
	/// </summary>
	public static void Build()
	{
		// Clears every object, behaviour, timer, input and the clock, so Build starts from an
		// empty world even if it has run before.
		EngineLoop.Reset();
		Parts = new Dictionary<string, GameObject>();
		Player = new GameObject("Player");
		GameObject body = Child("Body");
		body.AddComponent<Animator>();
		body.AddComponent<PlayMakerFSM>();
		body.AddComponent<playerScriptSetup>();
		GameObject camera = Child("Main Camera");
		// Camera.main finds this camera by this tag.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<SimpleMouseRotator>();
		PlayerItems items = Player.AddComponent<PlayerItems>();
		PlayerInventory inventory = Player.AddComponent<PlayerInventory>();
		// Set before the first frame, so the scripts' Awake and Start already see it.
		inventory.HasPedometer = true;
		// The scripts whose fields the loop below fills; the components added after this line get
		// no filled fields.
		MonoBehaviour[] scripts = { items, inventory, Player.AddComponent<PlayerSfx>(), Player.AddComponent<PlayerStats>(), Player.AddComponent<PlayerTuts>(), Player.AddComponent<PlayerBook>(), Player.AddComponent<PlayerBuild>() };
		Player.AddComponent<AudioSource>();
		Player.AddComponent<FirstPersonCharacter>();
		Player.AddComponent<SimpleMouseRotator>();
		Player.AddComponent<Collider>();
		foreach(MonoBehaviour script in scripts)
		{
			// DeclaredOnly limits this to fields declared on the script's own class, so inherited
			// fields such as gameObject and enabled are left alone.
			foreach(FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				Type type = field.FieldType;
				if(type == typeof(AudioClip))
				{
					// Each clip is named after its field, so playing the field PickUp writes
					// "sound PickUp".
					field.SetValue(script, new AudioClip { name = field.Name });
				}
				else if(type == typeof(GameObject) || type.IsSubclassOf(typeof(Component)))
				{
					field.SetValue(script, Part(field.Name, type));
				}
			}
		}
		// These lookups need a script field of each name; without one, the indexer throws
		// KeyNotFoundException and Build stops.
		Parts["FireStickFlame"].AddComponent<ParticleScaler>();
		Parts["BowHeld"].AddComponent<Animator>();
		// Each pair is child then parent; a child moved under an inactive part stays inactive in
		// the hierarchy while its parent is.
		foreach(string[] pair in new[] { new[] { "ArrowHeld", "BowHeld" }, new[] { "ArrowAnimated", "BowHeld" }, new[] { "LighterFlame", "LighterHeld" }, new[] { "FireStickFlame", "FireStickHeld" }, new[] { "TeethUpgrade", "StickHeldUpgraded" }, new[] { "FeathersUpgrade", "StickHeldUpgraded" } })
		{
			Parts[pair[0]].transform.parent = Parts[pair[1]].transform;
		}
		items.TorchBaseColor = new Color(1f, 1f, 1f, 1f);
		items.TorchBloodyColor = new Color(0.6f, 0f, 0f, 1f);
		new GameObject("Bench").transform.position = new Vector3(0f, 0f, 5f);
		GameObject tree = new GameObject("Tree");
		tree.transform.position = new Vector3(0f, 0f, 40f);
		LOD lod = tree.AddComponent<LOD>();
		lod.High = Prefab("High");
		lod.Mid = Prefab("Mid");
		lod.Low = Prefab("Low");
		// This first frame calls Awake and then Start on the behaviours whose objects are active;
		// behaviours on the inactive parts wait until something activates their object.
		EngineLoop.Frame();
	}

	static GameObject Child(string name)
	{
		GameObject child = new GameObject(name);
		// Every child sits directly under Player, so Show's root test finds it.
		child.transform.parent = Player.transform;
		return child;
	}

	/// <summary>
	/// The field's object: a Rigidbody and a Collider so that thrown copies have them, and the
	/// field's own component.
	/// </summary>
	static object Part(string name, Type type)
	{
		if(!Parts.ContainsKey(name))
		{
			GameObject part = Child(name);
			// Inactive, so GameObject.Find skips it and its scripts do not start until it is
			// activated.
			part.SetActive(false);
			// If the field's own type is Rigidbody or Collider, the call below adds a second one,
			// and GetComponent then returns this first one.
			part.AddComponent<Rigidbody>();
			part.AddComponent<Collider>();
			// Transform is skipped because the GameObject constructor has already added one.
			if(type != typeof(GameObject) && type != typeof(Transform))
			{
				// The field type is known only at run time, so the generic AddComponent is closed
				// over it by reflection.
				typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(part, null);
			}
			Parts[name] = part;
		}
		GameObject found = Parts[name];
		// A GameObject field gets the object itself; any other type gets the first component of
		// that type. For a Transform field, that is the part's transform. If an earlier field of
		// the same name made the part without that component, this gives null.
		return type == typeof(GameObject) ? found : typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(found, null);
	}

	static Transform Prefab(string name)
	{
		GameObject model = new GameObject(name);
		model.SetActive(false);
		return model.transform;
	}

	/// <summary>
	/// One command. key, down and up last one frame; wait runs frames; the others act at once.
	/// </summary>
	public static void Run(string line)
	{
		// Runs of spaces are dropped, so "wait   2" gives the two words "wait" and "2"; a blank
		// line does nothing.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
		{
			return;
		}
		try
		{
			switch(words[0])
			{
				case "key":
					// IsDefined matches exact names only, so "escape" and numeric text such as "1"
					// are rejected before Enum.Parse could accept them.
					if(!Enum.IsDefined(typeof(KeyCode), words[1]))
					{
						throw new FormatException();
					}
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					// The press lasts only this frame, because Frame clears the pressed list when
					// it ends.
					EngineLoop.Frame();
					break;
				case "down":
					Input.PressButton(Button(words[1]));
					EngineLoop.Frame();
					break;
				case "up":
					Input.ReleaseButton(Button(words[1]));
					EngineLoop.Frame();
					break;
				case "wait":
					// The frame count is seconds divided by 0.02, rounded: wait 1 runs 50 frames,
					// and wait 0.5 runs 25.
					EngineLoop.Run(Number(words[1]));
					break;
				case "send":
					// Without a third word the value is null, so a method that needs a value
					// writes the engine's error line instead of being called.
					Player.SendMessage(words[1], words.Length > 2 ? Value(words[2]) : null);
					break;
				case "set":
					string[] names = words[1].Split('.');
					// The class is looked up in the game scripts' assembly, and only its public
					// static fields are found; an unknown class or field gives null, and the next
					// call throws, which leads to the usage line. Example: "set
					// PlayerInventory.Arrows 5" stores 5.
					FieldInfo field = typeof(PlayerItems).Assembly.GetType(names[0]).GetField(names[1], BindingFlags.Public | BindingFlags.Static);
					field.SetValue(null, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
					break;
				case "move":
					// Moving the root moves every part too, since a child's world position is
					// worked out from its parent.
					Player.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
					break;
				case "anim":
					Player.GetComponentInChildren<Animator>().Play(words[1], int.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case "destroy":
					// Destroy only queues the object; it is removed at the end of the next frame,
					// which this command does not run.
					UnityEngine.Object.Destroy(Found(words[1]));
					break;
				case "show":
					Show();
					break;
				default:
					throw new FormatException();
			}
		}
		catch(Exception e) when (!(e is TargetInvocationException))
		{
			// Any failure, including a missing word (IndexOutOfRangeException) or bad number text,
			// prints the usage. A TargetInvocationException is excluded by the filter: an
			// exception thrown by a game method called through reflection arrives wrapped in one
			// and leaves Run.
			Console.WriteLine(Usage);
		}
	}

	static string Button(string name)
	{
		return Buttons.Contains(name) ? name : throw new FormatException();
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static object Value(string text)
	{
		float number;
		// Number text is tried first, so "send X 2" passes a boxed float; any other word must name
		// an active object, whose transform is passed.
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : (object)Found(text).transform;
	}

	static GameObject Found(string name)
	{
		// Find sees only objects active in the hierarchy, so an inactive part cannot be named
		// here.
		return GameObject.Find(name) ?? throw new FormatException();
	}

	static void Show()
	{
		PlayerItems items = Player.GetComponent<PlayerItems>();
		// Player's active descendants, in order of creation, not counting Player itself.
		Console.WriteLine("active: " + string.Join(", ", EngineLoop.objects.Where(o => o != Player && o.transform.root == Player.transform && o.activeInHierarchy).Select(o => o.name)));
		// The true bools of the first Animator that GetComponentInChildren reaches; Player has
		// none, so this is the Body's Animator.
		Console.WriteLine("animator: " + string.Join(", ", Player.GetComponentInChildren<Animator>().bools.Where(b => b.Value).Select(b => b.Key)));
		// Public static int fields that are not zero, those of PlayerInventory first.
		Console.WriteLine("counts: " + string.Join(", ", typeof(PlayerInventory).GetFields().Concat(typeof(PlayerItems).GetFields()).Where(f => f.IsStatic && f.FieldType == typeof(int) && (int)f.GetValue(null) != 0).Select(f => f.Name + " " + f.GetValue(null))));
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "stamina {0}, battery {1}, flare light range {2}, torch light intensity {3}, time scale {4}", Player.GetComponent<PlayerStats>().Stamina, items.BatteryCharge, items.FlareLight.range, items.PlasticTorchLight.intensity, Time.timeScale));
		Vector3 position = Player.transform.position;
		// The FSM variable is created with the value false the first time it is read.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "position {0} {1} {2}, seated {3}, can jump {4}", position.x, position.y, position.z, Player.GetComponentInChildren<PlayMakerFSM>().FsmVariables.GetFsmBool("seatedBool").Value, Player.GetComponent<FirstPersonCharacter>().canJump));
	}
}
