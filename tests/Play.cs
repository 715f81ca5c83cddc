using UnityEngine;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

// Statics live on across scenes, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the host does: example/'s scenes on the stand-in's player loop.</summary>
static class Play
{
	public static int loads;
	public static float timeScaleAtLoad;

	/// <summary>Before any test touches a pref: the player's files go to a folder of the tests' own.</summary>
	[ModuleInitializer]
	internal static void Init()
	{
		NewSaveFolder();
	}

	public static string NewSaveFolder()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		return Path.Combine(Application.persistentDataPath, "race.xml");
	}

	/// <summary>Makes the save file a pipe: a save then runs until the test reads the pipe.</summary>
	public static string HoldSaves()
	{
		string path = NewSaveFolder();
		Process.Start("mkfifo", path).WaitForExit();
		return path;
	}

	public static void Load(int level, int width = 1024, int height = 600)
	{
		Screen.width = width;
		Screen.height = height;
		PlayerLoop.quit = false;
		Hold();
		PlayerLoop.sceneBuilder = delegate(int n) { loads++; timeScaleAtLoad = Time.timeScale; Scenes.Build(n); };
		PlayerLoop.LoadLevel(level);
		PlayerLoop.Frame();
	}

	/// <summary>The menu as the first start of the process shows it, or as later loads do.</summary>
	public static void Menu(bool firstStart = false, int social = 0, int tutorials = 32)
	{
		Start(firstStart, social, tutorials);
		Load(0);
	}

	public static void Start(bool firstStart, int social, int tutorials)
	{
		typeof(MainMenu).GetField("firstShow", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, firstStart);
		PlayerPrefs.SetInt("Social", social);
		PlayerPrefs.SetInt("Tutorials", tutorials);
		SocialManager.social = false;
		Hold();
	}

	public static HUD Race(RaceModes mode, int controlStyle = 0, int width = 1024, int height = 600, RaceProxy saved = null)
	{
		global::Race.mode = mode;
		global::Race.saved = saved;
		PlayerPrefs.SetInt(MainMenu.ControlStyleKey, controlStyle);
		Load(1, width, height);
		return Scenes.hud;
	}

	/// <summary>Keeps touches down on these controls and on no others.</summary>
	public static void Hold(params GUITexture[] controls)
	{
		Input.touches = controls.Select(control => new Touch { position = control.pixelInset.center }).ToArray();
	}

	public static void Press(StringTags tag, int nth = 1)
	{
		Press(StringTable.Get(tag), nth);
	}

	public static void Press(string text, int nth = 1)
	{
		Input.press = text;
		Input.pressNth = nth;
		Frames(2);
	}

	public static void Slide(int slider, float value)
	{
		Input.slider = slider;
		Input.sliderValue = value;
		Frames(2);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) PlayerLoop.Frame();
	}

	public static bool Shows(StringTags tag)
	{
		return Shows(StringTable.Get(tag));
	}

	public static bool Shows(string text)
	{
		return GUILayout.drawn.Contains(text) || GUILayout.drawn.Contains("[" + text + "]");
	}

	public static string Text(HUDElement element)
	{
		return element.GetComponent<GUIText>().text;
	}

	public static bool Shown(HUDElement element)
	{
		return element.GetComponent<GUIText>().enabled;
	}
}
