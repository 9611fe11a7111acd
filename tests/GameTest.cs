using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program: the game's statics back at their initial values,
/// its own PlayerPrefs file, and the host started on the title.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
		Restart();
	}

	// The statics of the game and the engine as a new process has them, taken before any test runs.
	static readonly (FieldInfo field, object value)[] initialStatics = typeof(GameData).Assembly.GetTypes()
		.Concat(typeof(Engine).Assembly.GetTypes())
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)))
		.ToArray();

	// A new process: statics as they start, then the host loads the title.
	protected void Restart()
	{
		foreach ((FieldInfo field, object value) in initialStatics)
		{
			field.SetValue(null, value is Array a ? a.Clone() : value);
		}
		Host.Start();
	}

	public void Dispose()
	{
		File.Delete(prefsPath);
	}

	protected static T Get<T>(string objectName) where T : Component
	{
		return Engine.objects.Find(o => o.name == objectName).GetComponent<T>();
	}

	protected static GameObject Obj(string name)
	{
		return Engine.objects.Find(o => o.name == name && o.activeSelf) ?? Engine.objects.Find(o => o.name == name);
	}

	protected static string TextOf(string name)
	{
		return Obj(name).GetComponent<Text>().text;
	}

	// A scene of that section, loaded as the game loads it, after its first frame.
	protected static void LoadScene(string scene, int chapter)
	{
		GameData.chapterNum = chapter;
		Engine.LoadScene(scene);
		Engine.RunFrames(1);
	}

	// Section 3's command menu, as after its text, then a press of one of its buttons.
	protected static void PressOnStoryMenu(string method)
	{
		StoryManager.messageDidRead = true;
		LoadScene("StoryScene", 3);
		Host.Press("StoryManager", method);
		Host.Wait(0.1f);
	}

	// Runs frames until the condition holds, failing after the given time.
	protected static void WaitUntil(Func<bool> condition, float seconds)
	{
		for (int frame = 0; !condition(); frame++)
		{
			Assert.True(frame < seconds * 60, "timed out");
			Engine.RunFrames(1);
		}
	}
}
