using UnityEngine;

/// <summary>
/// The game's scenes, built the way the editor's scenes hold them; the art is blank placeholders.
/// Scene 0 is the main menu, 1 to 3 the tracks.
/// </summary>
public static class Scenes
{
	/// <summary>The HUD of the loaded track, null in the menu.</summary>
	public static HUD hud;

	public static void Build(int level)
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		hud = null;
		if (level == 0)
		{
			Menu();
		}
		else
		{
			Track(level);
		}
	}

	static void Menu()
	{
		Target("MM_Main", new Vector3(0, 4, -20), 0);
		for (int i = 0; i < 4; i++)
		{
			Target("MM_" + i, new Vector3(6 * i - 9, 2, -8), 20 * i - 30);
		}
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<LODManager>();
		MainMenu mainMenu = menu.AddComponent<MainMenu>();
		mainMenu.skin = new GUISkin();
		mainMenu.googlePlayIcon = new Texture { name = "Social" };
		mainMenu.googlePlayDisabledIcon = new Texture { name = "Social off" };
		mainMenu.leaderboardIcon = new Texture { name = "Leaderboards" };
		mainMenu.achievementIcon = new Texture { name = "Achievements" };
	}

	static void Target(string tag, Vector3 position, float yaw)
	{
		Transform target = new GameObject(tag) { tag = tag }.transform;
		target.position = position;
		target.rotation = Quaternion.Euler(0, yaw, 0);
	}

	static void Track(int level)
	{
		new GameObject("Track " + level);
		// a 150 by 50 metre loop; the last waypoint is the start/finish line
		Vector3[] corners = { new Vector3(0, 0, 150), new Vector3(50, 0, 150), new Vector3(50, 0, 0), Vector3.zero };
		Transform[] waypoints = new Transform[corners.Length];
		for (int i = 0; i < waypoints.Length; i++)
		{
			waypoints[i] = new GameObject("Waypoint " + i).transform;
			waypoints[i].position = corners[i];
		}

		// the grid, behind the line: the player's car first, the others behind it in position order; a time
		// trial is the player's car alone
		Car[] cars = new Car[Race.mode == RaceModes.Practice ? 1 : 4];
		for (int i = 0; i < cars.Length; i++)
		{
			GameObject car = new GameObject("Car " + i);
			car.transform.position = new Vector3(0, 0, -10 * i);
			if (i == 0)
			{
				car.AddComponent<PlayerController>();
			}
			cars[i] = car.AddComponent<Car>();
			cars[i].lap = 0;
			cars[i].waypoint = waypoints[0];
			cars[i].waypointTimes = new float[waypoints.Length];
			// no class of the project drives the other cars: a steady throttle stands in for their drivers
			cars[i].inputThrottle = 1 - 0.05f * i;
		}
		Race race = new GameObject("Race").AddComponent<Race>();
		race.cars = cars;
		race.waypoints = waypoints;

		new GameObject("Terrain").AddComponent<Terrain>().terrainData = new TerrainData();
		new GameObject("Headlight Projector") { tag = "Projector" }.AddComponent<Projector>();
		new GameObject("LOD").AddComponent<LODManager>();
		hud = BuildHUD(cars[0]);
		cars[0].GetComponent<PlayerController>().hud = hud;
	}

	static HUD BuildHUD(Car car)
	{
		// the four control overlays are prefabs: HUD.Awake instantiates the one it picks
		Transform[] overlays = { Overlay("Small Tilt", "Brake 0", "Gas 960"), Overlay("Steer Left", "Left 0", "Right 100", "Brake 860", "Gas 960"),
			Overlay("Steer Right", "Brake 0", "Gas 100", "Left 860", "Right 960"), Overlay("Large Tilt", "Brake 0", "Gas 960") };

		Transform root = new GameObject("HUD").transform;
		HUDElement speedometer = Element(root, "Speedometer", true), timer = Element(root, "Timer", true), lap = Element(root, "Lap", true);
		HUDElement position = Element(root, "Position", true), ahead = Element(root, "Ahead", true), behind = Element(root, "Behind", true);
		HUDElement lastLap = Element(root, "Last Lap", true), status = Element(root, "Status", false);
		GUITexture damage = Bar(root, "Damage"), fuel = Bar(root, "Fuel"), fuelOverlay = Bar(root, "Fuel Overlay"), tires = Bar(root, "Tires");
		GUIText frameCounter = Child(root, "Frame Counter").AddComponent<GUIText>();

		HUD hud = root.gameObject.AddComponent<HUD>();
		hud.car = car;
		hud.controlOptions = overlays;
		hud.speedometerUI = speedometer;
		hud.timerUI = timer;
		hud.lapUI = lap;
		hud.positionUI = position;
		hud.aheadUI = ahead;
		hud.behindUI = behind;
		hud.lastLapUI = lastLap;
		hud.statusUI = status;
		hud.damageUI = damage;
		hud.fuelUI = fuel;
		hud.fuelOverlayUI = fuelOverlay;
		hud.tiresUI = tires;
		hud.debugUI = frameCounter;
		return hud;
	}

	/// <summary>Each control as "TAG X": a 64-pixel square at the foot of the screen, X pixels from the left.</summary>
	static Transform Overlay(string name, params string[] controls)
	{
		Transform overlay = new GameObject(name).transform;
		foreach (string words in controls)
		{
			string[] tagAndX = words.Split(' ');
			GameObject control = Child(overlay, name + " " + tagAndX[0]);
			control.tag = tagAndX[0];
			control.AddComponent<GUITexture>().pixelInset = new Rect(float.Parse(tagAndX[1]), 0, 64, 64);
		}
		return overlay;
	}

	/// <summary>A text with a drop shadow and, where the HUD sets one, a title as its child.</summary>
	static HUDElement Element(Transform parent, string name, bool titled)
	{
		GameObject element = Child(parent, name);
		GUIText text = element.AddComponent<GUIText>();
		text.fontSize = 48;
		text.pixelOffset = new Vector2(10, -10);
		if (titled)
		{
			Element(element.transform, name + " Title", false);
		}
		HUDElement hudElement = element.AddComponent<HUDElement>();
		hudElement.dropShadow = true;
		return hudElement;
	}

	static GUITexture Bar(Transform parent, string name)
	{
		GUITexture bar = Child(parent, name).AddComponent<GUITexture>();
		bar.pixelInset = new Rect(16, 16, 16, 128);
		return bar;
	}

	static GameObject Child(Transform parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		return child;
	}
}
