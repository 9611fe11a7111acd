// Plain stand-in for the Unity engine: values, time, input, random numbers, logging and the
// device stand-ins (sound prints, Animator keeps its last trigger and state).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	//画像と音声は空の置き換え
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time
		{
			// Time moves only with the host's frames, 1/60 s each, unlike Unity, where it follows
			// real time.
			get { return (float)(Engine.frame / 60.0); }
		}
	}

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; }

		// True in the one frame after the host's tap.
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Engine.mouseDown;
		}
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		// The maximum is exclusive.
		public static int Range(int min, int max)
		{
			return min < max ? source.Next(min, max) : min;
		}
	}

	public static class Mathf
	{
		public static int Max(params int[] values)
		{
			// An empty call throws here; Unity's Mathf.Max returns 0.
			int max = values[0];
			foreach (int v in values) { max = Math.Max(max, v); }
			return max;
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : value > 1f ? 1f : value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>
	/// Kept in a file so a save outlives the program: PLAYERPREFS_PATH, else playerprefs.txt in the
	/// working folder. One "key\tvalue" a line.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string loadedPath;

		static string Path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, string> Values()
		{
			if (loadedPath != Path)
			{
				loadedPath = Path;
				values.Clear();
				if (File.Exists(loadedPath))
				{
					foreach (string line in File.ReadAllLines(loadedPath))
					{
						string[] pair = line.Split('\t');
						if (pair.Length == 2) { values[pair[0]] = pair[1]; }
					}
				}
			}
			return values;
		}

		static void Set(string key, string value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) { lines.Add(pair.Key + "\t" + pair.Value); }
			// Every Set rewrites the whole file at once, unlike Unity, which writes prefs to disk
			// on Save or quit.
			File.WriteAllLines(loadedPath, lines);
		}

		public static int GetInt(string key)
		{
			return Values().TryGetValue(key, out string s) && int.TryParse(s, out int v) ? v : 0;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key)
		{
			return Values().TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f;
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}
	}

	//音はデバイス：再生すると標準出力に表示する
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		static void Print(string what, float volume)
		{
			Console.WriteLine("♪ " + what + (volume == 0f ? " (volume 0)" : ""));
		}

		public void Play()
		{
			Print(clip.name, volume);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Print(oneShot.name, volume);
		}

		public void Stop()
		{
			Console.WriteLine("♪ stop");
		}
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash { get; internal set; }
	}

	public class Animator : Behaviour
	{
		public string lastTrigger { get; private set; }
		int state;

		public static int StringToHash(string name)
		{
			// This hash gives other numbers than Unity's StringToHash.
			int hash = 17;
			foreach (char c in name) { hash = hash * 31 + c; }
			return hash;
		}

		public void SetTrigger(string name)
		{
			lastTrigger = name;
		}

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			// Layer and normalizedTime are ignored here; Unity uses them.
			state = stateNameHash;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { fullPathHash = state };
		}
	}
}
