// The host: does the engine's part for the game's scripts. It holds the scene table, loads the
// title, then reads one command a line (a button press, wait, tap or show) and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	// シーン名 → オブジェクト名と部品。Startはこの順に呼ばれる。
	static readonly Dictionary<string, (string name, Type[] components)[]> table = new Dictionary<string, (string, Type[])[]>
	{
		// Each key is a scene name that LoadScene and SceneManager.LoadScene accept; a name
		// missing here cannot be loaded.
		["TitleScene"] = new[]
		{
			("TitleManager", new[] { typeof(TitleManager), typeof(AudioSource) }),
		},
		["StoryScene"] = new[]
		{
			("StoryManager", new[] { typeof(StoryManager) }),
			("StoryTextObject", new[] { typeof(StoryTextScript) }),
			("ItemManagerObject", new[] { typeof(ItemManagerScript) }),
			("CharacterManager", new[] { typeof(CharacterManagerScript) }),
			("BackGroundManager", new[] { typeof(BackGroundManager) }),
		},
		// EnemyManager fills the enemy data that BattleManager's Start reads.
		["BattleScene"] = new[]
		{
			("EnemyManager", new[] { typeof(EnemyManagerScript) }),
			("BattleManager", new[] { typeof(BattleManager) }),
			("ChapterManager", new[] { typeof(ChapterManager) }),
			("SkillManager", new[] { typeof(SkillManagerScript) }),
			("DamageManager", new[] { typeof(DamageManagerScript) }),
			("EnemyStatusManager", new[] { typeof(EnemyStatusManager) }),
			("EnemyActionManager", new[] { typeof(EnemyActionManager) }),
			("FormationManager", new[] { typeof(FomationManagerScript) }),
			("TargetButtonManager", new[] { typeof(TargetButtonManager) }),
			("BattleItemManager", new[] { typeof(BattleItemManager) }),
			("SkillCommandManager", new[] { typeof(SkillCommandManager) }),
			("SubCommandManager", new[] { typeof(SubCommandManager) }),
			("BattleBackImage", new[] { typeof(battleBackImageScript) }),
		},
		["CustomizeScene"] = new[]
		{
			("CustomizeManager", new[] { typeof(CustomizeManager) }),
		},
		["SceneOption"] = new[]
		{
			("OptionManager", new[] { typeof(OptionManager) }),
		},
	};

	// Drops everything and loads the title, as a new start of the program does.
	public static void Start()
	{
		// Reset leaves Engine.scenes alone, so the loop below just overwrites the same keys on a
		// second Start.
		Engine.Reset();
		foreach (KeyValuePair<string, (string name, Type[] components)[]> scene in table)
		{
			// The foreach variable is fresh on each pass, so each lambda builds its own scene's
			// objects, not the last one's.
			Engine.scenes[scene.Key] = () => Build(scene.Value);
		}
		Engine.LoadScene("TitleScene");
		// One frame runs the title's Start methods before the first screen is printed.
		Engine.RunFrames(1);
	}

	static void Build((string name, Type[] components)[] objects)
	{
		foreach ((string name, Type[] components) in objects)
		{
			GameObject gameObject = new GameObject(name);
			// Components go on in array order, which is also the order their Start runs in the
			// first frame.
			foreach (Type type in components) { gameObject.AddComponent(type); }
		}
	}

	// A button press: calls the public method on a component of that object.
	public static void Press(string objectName, string methodName)
	{
		// An active object of that name wins; an inactive one is pressed only when none is active,
		// and among duplicates the first in the object list is used.
		GameObject target = Engine.objects.Find(o => o.name == objectName && o.activeSelf) ?? Engine.objects.Find(o => o.name == objectName);
		if (target == null) { throw new ArgumentException("no object " + objectName); }
		foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
		{
			// Only public, parameterless instance methods count, and the first component that has
			// one takes the press.
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (method != null)
			{
				// DoNotWrapExceptions lets the game's own exception reach Main with its own
				// message, not a TargetInvocationException.
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
		throw new ArgumentException("no method " + methodName + " on " + objectName);
	}

	public static void Wait(float seconds)
	{
		// Seconds become whole frames: 1.5 s is 90 frames of 1/60 s, while 0.005 s rounds to none
		// and a negative time runs nothing.
		Engine.RunFrames((int)Math.Round(seconds / Engine.step));
	}

	public static void Tap()
	{
		Engine.Tap();
	}

	// The scene's name, each active object with text, then the active buttons (script-less objects named …button…).
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("[" + Engine.sceneName + "]\n");
		List<string> buttons = new List<string>();
		foreach (GameObject o in Engine.objects)
		{
			if (!o.activeSelf) { continue; }
			if (o.TryGetComponent(out Text text) && !string.IsNullOrEmpty(text.text))
			{
				screen.Append(o.name + ": " + text.text.Replace("\r\n", " / ").Replace("\n", " / ") + "\n");
			}
			// Objects carrying any script are left out, so TargetButtonManager is not listed
			// although its name contains Button.
			if (o.name.Contains("button", StringComparison.OrdinalIgnoreCase) && o.GetComponents<MonoBehaviour>().Length == 0) { buttons.Add(o.name); }
		}
		return screen.Append("buttons: " + string.Join(" ", buttons) + "\n").ToString();
	}

	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Start();
		Console.Write(Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) { continue; }
			try
			{
				// wait needs exactly one number in invariant form such as 0.5; tap and show ignore
				// extra words, and any other two words name an object and a method.
				if (words[0] == "wait" && words.Length == 2) { Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); }
				else if (words[0] == "tap") { Tap(); }
				else if (words[0] == "show") { }
				else if (words.Length == 2) { Press(words[0], words[1]); }
				else { throw new ArgumentException("unknown command " + line); }
			}
			catch (Exception e)
			{
				// The error is printed and the loop goes on; the screen is still shown after it.
				Console.WriteLine("! " + e.Message);
			}
			Console.Write(Screen());
		}
	}
}
