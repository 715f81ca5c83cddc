// Stand-in for the Unity engine: the player's settings, clock, input, machine and services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Set by the host, 1024x600 unless told.</summary>
	public static class Screen
	{
		public static int width = 1024, height = 600;
	}

	/// <summary>This machine's memory and cores; there is no GPU, so its vendor and name are plain values.</summary>
	public static class SystemInfo
	{
		public static int systemMemorySize { get; internal set; } = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		public static int processorCount { get; internal set; } = Environment.ProcessorCount;
		public static string graphicsDeviceVendor { get; internal set; } = "none";
		public static string graphicsDeviceName { get; internal set; } = "none";
	}

	/// <summary>The project's quality levels, one line each in ProjectSettings/QualitySettings.txt: name, antialiasing, pixel light count.</summary>
	public static class QualitySettings
	{
		static string[][] levels = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "QualitySettings.txt"))
			.Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(words => words.Length == 3).ToArray();
		static int level;

		public static int antiAliasing;
		public static int pixelLightCount;

		static QualitySettings()
		{
			SetQualityLevel(0);
		}

		public static string[] names { get { return levels.Select(words => words[0]).ToArray(); } }

		public static int GetQualityLevel() { return level; }

		public static void SetQualityLevel(int index)
		{
			level = index;
			antiAliasing = int.Parse(levels[index][1]);
			pixelLightCount = int.Parse(levels[index][2]);
		}
	}

	public static class Shader
	{
		public static int globalMaximumLOD = 1000;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode;
		public static float fogStartDistance, fogEndDistance, fogDensity;
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }

		/// <summary>The integrity check is there, and this build fails it: only a test may set genuine.</summary>
		public static bool genuineCheckAvailable { get { return true; } }
		public static bool genuine { get; internal set; }

		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "RacingGame");

		/// <summary>The folder for the player's files.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			internal set { dataPath = value; }
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { PlayerLoop.pendingLevel = index; }

		public static void Quit() { PlayerLoop.quit = true; }
	}

	/// <summary>Kept in a file in the player's folder, as a device keeps them from one start to the next: read at first use, written as each value is set.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, object> Load()
		{
			if (prefs == null)
			{
				prefs = new Dictionary<string, object>();
				foreach (string[] words in File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split(' ')) : new string[0][])
				{
					prefs[words[0]] = words[1] == "int" ? int.Parse(words[2], CultureInfo.InvariantCulture) : (object)float.Parse(words[2], CultureInfo.InvariantCulture);
				}
			}
			return prefs;
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Load().TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		static void Set(string key, object value)
		{
			Load()[key] = value;
			File.WriteAllLines(file, prefs.Select(pref => pref.Key + " " + (pref.Value is int ? "int " : "float ") + ((IFormattable)pref.Value).ToString(null, CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void Save() { }
	}

	/// <summary>Set by the player loop: a frame is 1/60 s, and scaled time runs at timeScale.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>The input for the coming frame, as the host types it; cleared after the frame.</summary>
	public static class Input
	{
		/// <summary>The text of the control to press, and which of that text on the screen (1 the first).</summary>
		public static string press;
		public static int pressNth = 1;
		/// <summary>The slider to move (1 the first on the screen), and where to.</summary>
		public static int slider;
		public static float sliderValue;
		public static KeyCode? keyUp;
		/// <summary>The touches that the host keeps down, and the device's tilt: they last until the host changes them.</summary>
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }

		internal static void Clear()
		{
			press = null;
			pressNth = 1;
			slider = 0;
			keyUp = null;
		}
	}

	/// <summary>A finger on the screen, at a position in pixels.</summary>
	public struct Touch
	{
		public Vector2 position;
	}

	public enum KeyCode { Menu = 319 }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>The sign-in service with its leaderboards and achievements: not the real one.</summary>
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI() { Console.WriteLine("(the sign-in service shows its leaderboards)"); }

		public static void ShowAchievementsUI() { Console.WriteLine("(the sign-in service shows its achievements)"); }
	}

	public class LocalUser
	{
		/// <summary>Set by a test to make signing in fail.</summary>
		internal bool fails;

		/// <summary>Answers at once.</summary>
		public void Authenticate(Action<bool> callback) { callback(!fails); }
	}
}
