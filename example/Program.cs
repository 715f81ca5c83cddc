using UnityEngine;
using System;
using System.IO;
using System.Linq;

/// <summary>
/// The host's part: starts the game at the main menu and runs the player loop, one typed line a step.
/// A control's text presses it ("TEXT #2" the second of that text), "slider N VALUE" moves slider N,
/// "key NAME" releases a key, "wait SECONDS" lets the game run, "touch TAG" holds a touch on the shown control of that
/// tag until "release", "tilt X" tilts the device. After each step it prints the screen.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0)
		{
			string[] size = args[0].Split('x');
			Screen.width = int.Parse(size[0]);
			Screen.height = int.Parse(size[1]);
		}
		Run(Console.In, Console.Out);
	}

	public static void Run(TextReader input, TextWriter output)
	{
		PlayerLoop.quit = false;
		PlayerLoop.sceneBuilder = Scenes.Build;
		PlayerLoop.LoadLevel(0);
		PlayerLoop.Frame();
		Print(output);
		string line;
		while (!PlayerLoop.quit && (line = input.ReadLine()) != null)
		{
			output.WriteLine("> " + line);
			Step(line.Trim());
			if (!PlayerLoop.quit) PlayerLoop.Frame();
			Print(output);
		}
	}

	static void Step(string line)
	{
		string[] words = line.Split(' ');
		if (words[0] == "wait")
		{
			for (int i = (int)(float.Parse(words[1]) * 60); i > 0 && !PlayerLoop.quit; i--)
			{
				PlayerLoop.Frame();
			}
			return;
		}
		if (words[0] == "slider" && words.Length == 3)
		{
			Input.slider = int.Parse(words[1]);
			Input.sliderValue = float.Parse(words[2]);
		}
		else if (words[0] == "key" && words.Length == 2)
		{
			Input.keyUp = Enum.Parse<KeyCode>(words[1]);
		}
		else if (words[0] == "touch" && words.Length == 2 && Scenes.hud)
		{
			foreach (GUITexture control in Scenes.hud.GetComponentsInChildren<GUITexture>())
			{
				if (control.CompareTag(words[1])) Input.touches = Input.touches.Append(new Touch { position = control.pixelInset.center }).ToArray();
			}
		}
		else if (line == "release")
		{
			Input.touches = new Touch[0];
		}
		else if (words[0] == "tilt" && words.Length == 2)
		{
			Input.acceleration = new Vector3(float.Parse(words[1]), 0, 0);
		}
		else
		{
			int mark = line.LastIndexOf(" #");
			Input.press = mark < 0 ? line : line.Substring(0, mark);
			Input.pressNth = mark < 0 ? 1 : int.Parse(line.Substring(mark + 2));
		}
		PlayerLoop.Frame();
	}

	/// <summary>In a race each shown HUD text and bar, else what the menu drew.</summary>
	static void Print(TextWriter output)
	{
		output.WriteLine("--- scene " + Application.loadedLevel + ", " + Time.time.ToString("F2") + " s" + (PlayerLoop.quit ? ", quit" : ""));
		if (!Scenes.hud)
		{
			output.WriteLine(string.Join(Environment.NewLine, GUILayout.drawn));
			return;
		}
		foreach (GUIElement element in Scenes.hud.GetComponentsInChildren<GUIElement>())
		{
			GUIText text = element as GUIText;
			if (!element.enabled || element.gameObject.name == "Drop Shadow" || text && string.IsNullOrEmpty(text.text))
			{
				continue;
			}
			GUITexture texture = element as GUITexture;
			output.WriteLine(element.gameObject.name + ": " + (text ? text.text + " " + text.color : texture.color + " height " + texture.pixelInset.height));
		}
	}
}
