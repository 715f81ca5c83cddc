/*
 * Builds races in each mode, control style and screen size through the Play helper, sets the car's
 * and race's state directly, steps frames and reads each HUD element back as text, colour,
 * rectangle and visibility. Expected values below are traced from the numbers each test sets.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using Xunit;

public class HUDTests
{
	/// <summary>
	/// The pedal and steering images take pressed or released; the damage, tyre and fuel bars take
	/// bad when worn out.
	/// </summary>
	static readonly Color pressed = new Color(0.25f, 0.25f, 0.25f, 0.25f), released = new Color(0.5f, 0.5f, 0.5f, 0.5f), bad = new Color(1, 0, 0, 0.5f);

	[Fact]
	public void TheControlOverlayFollowsTheStoredStyleAndTheScreen()
	{
		// Each case is control style, screen height and the overlay's expected name; splitting
		// into three keeps the name's space. At height 400 style 0 gives the small overlay like
		// style 3, and the unknown style 9 falls back to the large tilt one.
		string[] cases = { "0 600 Large Tilt", "0 400 Small Tilt", "3 400 Small Tilt", "1 600 Steer Left", "2 600 Steer Right", "9 600 Large Tilt" };
		foreach (string c in cases)
		{
			string[] words = c.Split(' ', 3);
			HUD hud = Play.Race(RaceModes.Quick, int.Parse(words[0]), 1024, int.Parse(words[1]));
			Transform overlay = hud.acceleratorUI.transform.parent;
			Assert.Equal(words[2], overlay.gameObject.name);
			Assert.True(overlay.parent == hud.transform);
			bool steers = words[2].StartsWith("Steer");
			Assert.True(hud.acceleratorUI.CompareTag("Gas") && hud.brakeUI.CompareTag("Brake"));
			// Without steering buttons both steering fields are null, which the implicit bool
			// turns to false.
			Assert.True(steers ? hud.steeringLeftUI.CompareTag("Left") && hud.steeringRightUI.CompareTag("Right") : !hud.steeringLeftUI && !hud.steeringRightUI);
		}
	}

	[Fact]
	public void TheHUDIsScaledToTheScreen()
	{
		// Both sides are twice 1024x600, so guiScale is 2 and every size doubles: font 96 = 2 ×
		// 48, fuel bar 256 = 2 × 128.
		HUD hud = Play.Race(RaceModes.TwentyFour, 0, 2048, 1200);
		GUIText speed = hud.speedometerUI.GetComponent<GUIText>();
		// The element's own GUIText comes first in the depth-first list, so the child shadow is
		// last.
		GUIText shadow = hud.speedometerUI.GetComponentsInChildren<GUIText>().Last();
		Assert.Equal(2, hud.guiScale);
		Assert.Equal(96, speed.fontSize);
		Assert.Equal(new Vector2(20, -20), speed.pixelOffset);
		Assert.Equal(new Vector2(24, -24), shadow.pixelOffset);
		Assert.Equal(new Rect(32, 32, 32, 256), hud.fuelUI.pixelInset);
		Assert.Equal(128, hud.acceleratorUI.pixelInset.height);
	}

	[Fact]
	public void TitlesAndHiddenPartsFollowTheMode()
	{
		HUD hud = Play.Race(RaceModes.Practice);
		Assert.Equal("KPH", Play.Text(hud.speedometerUI.title));
		Assert.Equal("Personal best", Play.Text(hud.timerUI.title));
		Assert.False(Play.Shown(hud.lapUI) || Play.Shown(hud.lapUI.title) || Play.Shown(hud.positionUI) || Play.Shown(hud.aheadUI) || Play.Shown(hud.behindUI));
		Assert.False(hud.damageUI.enabled || hud.fuelUI.enabled || hud.fuelOverlayUI.enabled || hud.tiresUI.enabled);

		hud = Play.Race(RaceModes.Quick);
		Assert.Equal("Lap", Play.Text(hud.timerUI.title));
		Assert.False(Play.Shown(hud.lapUI));
		Assert.True(Play.Shown(hud.positionUI) && Play.Shown(hud.behindUI));
		// Ahead is left out of the shown check because the player starts first, with no car ahead.
		Assert.Equal("Position Ahead Behind", string.Join(" ", new[] { hud.positionUI, hud.aheadUI, hud.behindUI }.Select(e => Play.Text(e.title))));
		Assert.False(hud.damageUI.enabled);

		hud = Play.Race(RaceModes.TwentyFour);
		Assert.Equal("Time remaining", Play.Text(hud.timerUI.title));
		Assert.Equal("Laps complete", Play.Text(hud.lapUI.title));
		Assert.True(Play.Shown(hud.lapUI) && hud.damageUI.enabled && hud.fuelUI.enabled && hud.tiresUI.enabled);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.25f), hud.fuelOverlayUI.color);
	}

	[Fact]
	public void PedalsBarsAndSpeedShowTheCarsState()
	{
		HUD hud = Play.Race(RaceModes.TwentyFour, 1);
		Car car = hud.car;
		// Speed 10 m/s reads 10 × 3.6 = 36 km/h, and -5 reads -18.
		Play.Hold(hud.acceleratorUI, hud.steeringLeftUI);
		car.speed = 10;
		Play.Frames(1);
		Assert.Equal(new[] { pressed, released, pressed, released }, new[] { hud.acceleratorUI.color, hud.brakeUI.color, hud.steeringLeftUI.color, hud.steeringRightUI.color });
		Assert.Equal("36", Play.Text(hud.speedometerUI));

		// Braking while reversing lights the accelerator image, not the brake; at +5 m/s the brake
		// lights.
		Play.Hold(hud.brakeUI, hud.steeringRightUI);
		car.speed = -5;
		Play.Frames(1);
		Assert.Equal(new[] { pressed, released, released, pressed }, new[] { hud.acceleratorUI.color, hud.brakeUI.color, hud.steeringLeftUI.color, hud.steeringRightUI.color });
		Assert.Equal("-18", Play.Text(hud.speedometerUI));
		car.speed = 5;
		Play.Frames(1);
		Assert.Equal(new[] { released, pressed }, new[] { hud.acceleratorUI.color, hud.brakeUI.color });

		Play.Hold();
		car.speed = 0;
		car.damage = 1;
		car.tireCondition = 0;
		car.fuelRemaining = 0.25f;
		Play.Frames(1);
		Assert.Equal(new[] { bad, bad }, new[] { hud.damageUI.color, hud.tiresUI.color });
		// A quarter of the 128-pixel full bar at scale 1 is 32.
		Assert.Equal(32, hud.fuelUI.pixelInset.height);

		// Empty fuel shows the full bar blinking: clear in even seconds of unscaled time, bad in
		// odd ones, each 60 frames being one second.
		car.fuelRemaining = 0;
		for (int i = 0; i < 2; i++)
		{
			Play.Frames(60);
			Assert.Equal(128, hud.fuelUI.pixelInset.height);
			Assert.Equal(Mathf.FloorToInt(Time.unscaledTime) % 2 == 0 ? Color.clear : bad, hud.fuelUI.color);
		}
	}

	[Fact]
	public void TheLapTimerShowsWrongWayLastLapAndGhostColours()
	{
		HUD hud = Play.Race(RaceModes.Quick);
		Car car = hud.car;
		HUDElement last = hud.lastLapUI;
		// Braking from rest reverses the car, so after two frames the lap timer warns in red with
		// no title.
		Play.Hold(hud.brakeUI);
		Play.Frames(2);
		Assert.Equal("Wrong way!", Play.Text(last));
		Assert.Equal("", Play.Text(last.title));
		Assert.Equal(Color.red, last.color);

		Play.Hold();
		car.speed = 0;
		Play.Frames(1);
		car.lap = 1;
		car.lapStart = Time.time;
		car.lastLap = 70;
		car.bestLap = 65;
		Play.Frames(1);
		Assert.Equal("Last lap", Play.Text(last.title));
		// 70 s against a best of 65 s shows the time with its +5 s gap, in yellow.
		Assert.Equal("01:10.0 (+05.0)", Play.Text(last));
		Assert.Equal(Color.yellow, last.color);
		car.lastLap = 68;
		Play.Frames(1);
		Assert.Equal("01:08.0 (+03.0)", Play.Text(last));
		// A last lap equal to the car's best drops the gap and turns magenta; once the race's best
		// of 60 beats it, green.
		car.bestLap = 68;
		Play.Frames(1);
		Assert.Equal("01:08.0", Play.Text(last));
		Assert.Equal(Color.magenta, last.color);
		Race.race.bestLap = 60;
		Play.Frames(1);
		Assert.Equal(Color.green, last.color);

		// 20 s into the lap, past waypoint 1 at 8 s: magenta while the race ghost needs 9 s and 25
		// s; green when the race ghost's 7 s beats the car but the personal ghost's 9 s and 25 s
		// do not; yellow once the personal ghost's 15 s at waypoint 2 is already behind.
		car.lapStart = Time.time - 20;
		car.waypointIndex = 2;
		car.waypointTimes[1] = car.lapStart + 8;
		Race.race.bestGhost[1] = 9;
		Race.race.bestGhost[2] = 25;
		Play.Frames(1);
		Assert.Equal("Current lap", Play.Text(last.title));
		Assert.Equal("00:20.0", Play.Text(last));
		Assert.Equal(Color.magenta, last.color);
		Race.race.bestGhost[1] = 7;
		Race.race.personalBestGhost[1] = 9;
		Race.race.personalBestGhost[2] = 25;
		Play.Frames(1);
		Assert.Equal(Color.green, last.color);
		Race.race.personalBestGhost[2] = 15;
		Play.Frames(1);
		Assert.Equal(Color.yellow, last.color);

		car.doneRace = true;
		Play.Frames(1);
		Assert.False(Play.Shown(last));
	}

	[Fact]
	public void TheTimerShowsEachModesMeasure()
	{
		HUD hud = Play.Race(RaceModes.Practice);
		Assert.Equal("--", Play.Text(hud.timerUI));
		Race.race.bestLap = 65;
		Play.Frames(1);
		Assert.Equal("01:05.0", Play.Text(hud.timerUI));

		hud = Play.Race(RaceModes.Quick);
		// The quick race has 5 laps here, and a lap count past them still shows 5 / 5.
		Assert.Equal("1 / 5", Play.Text(hud.timerUI));
		hud.car.lap = 7;
		Play.Frames(1);
		Assert.Equal("5 / 5", Play.Text(hud.timerUI));

		hud = Play.Race(RaceModes.TwentyFour, saved: new RaceProxy { raceTime = 3600 });
		hud.car.lap = 3;
		Play.Frames(1);
		// 3600 s run plus one 1/60 s frame leave just under 23 h, shown truncated as 22:59:59.
		Assert.Equal("22:59:59", Play.Text(hud.timerUI));
		Assert.Equal("3", Play.Text(hud.lapUI));
		Assert.Equal(Flags.Green, Race.race.flag);

		// With 30 s left and a 60 s last lap, the timer shows the white flag.
		hud = Play.Race(RaceModes.TwentyFour, saved: new RaceProxy { raceTime = 24 * 3600 - 30 });
		hud.car.lastLap = 60;
		Play.Frames(1);
		Assert.Equal("White flag", Play.Text(hud.timerUI));

		// 90000 s is past 24 × 3600 = 86400, so the time remaining stops at 0, not below.
		hud = Play.Race(RaceModes.TwentyFour, saved: new RaceProxy { raceTime = 90000 });
		Assert.Equal("Checkered flag", Play.Text(hud.timerUI));
		Assert.Equal(0, Race.race.TimeRemaining());
	}

	[Fact]
	public void PositionAndTheGapsAheadAndBehind()
	{
		HUD hud = Play.Race(RaceModes.Quick);
		Car[] cars = Race.race.cars;
		Assert.Equal("1 / 4", Play.Text(hud.positionUI));
		Assert.False(Play.Shown(hud.aheadUI));

		float now = Time.time;
		cars[0].waypointIndex = 2;
		cars[0].waypointTimes = new float[] { now - 20, now - 10, 0, 0 };
		cars[1].waypointIndex = 1;
		cars[1].waypointTimes = new float[] { now - 17, 0, 0, 0 };
		cars[3].lap = 3;
		cars[3].waypointIndex = 1;
		// Car 3, two laps up, moves the player to second.
		Play.Frames(1);
		Assert.Equal("2 / 4", Play.Text(hud.positionUI));
		Assert.Equal("2 laps", Play.Text(hud.aheadUI));
		Assert.Equal("00:10.0", Play.Text(hud.behindUI));

		// With cars 1 and 2 on lap -1 the gap behind shows -- rather than a time.
		cars[3].lap = 2;
		cars[1].lap = cars[2].lap = -1;
		cars[1].waypointIndex = 3;
		Play.Frames(1);
		Assert.Equal("1 lap", Play.Text(hud.aheadUI));
		Assert.Equal("--", Play.Text(hud.behindUI));

		// Put back to lap -1 at waypoint 0, the player is last and nobody is shown behind.
		cars[0].lap = -1;
		cars[0].waypointIndex = 0;
		cars[2].lap = 0;
		Play.Frames(1);
		Assert.Equal("4 / 4", Play.Text(hud.positionUI));
		Assert.False(Play.Shown(hud.behindUI));
	}

	[Fact]
	public void TheAutosaveNoticeAndTheFrameCounter()
	{
		HUD hud = Play.Race(RaceModes.Quick);
		Assert.False(Play.Shown(hud.statusUI));
		string save = Play.HoldSaves();
		RaceSerializer.SaveRace(new RaceProxy());
		Play.Frames(200);
		Assert.True(Play.Shown(hud.statusUI));
		Assert.Equal("Autosaving...", Play.Text(hud.statusUI));
		File.ReadAllText(save);
		// Spins until the background save ends, so the next frame sees the notice gone.
		while (RaceSerializer.IsSaving()) { }
		Play.Frames(1);
		Assert.False(Play.Shown(hud.statusUI));
		// Every stub frame is exactly 1/60 s, so the counter reads 60.0.
		Assert.StartsWith("fps: 60.0 avg:", hud.debugUI.text);
	}

	[Fact]
	public void ElementsSetTheirFormsTimesAndVisibility()
	{
		HUDElement element = Play.Race(RaceModes.Quick).speedometerUI;
		GUIText shadow = element.GetComponentsInChildren<GUIText>().Last();
		element.Set(StringTags.LAP);
		Assert.Equal("lap", Play.Text(element));
		element.Set(12);
		Assert.Equal("12", Play.Text(element));
		element.SetFraction(3, 8);
		Assert.Equal("3 / 8", Play.Text(element));
		element.Set(2, StringTags.LAPS);
		Assert.Equal("2 laps", Play.Text(element));
		Assert.Equal("2 laps", shadow.text);
		// 3725 s is over an hour, so it shows hours, minutes and seconds, 1:02:05, with the
		// fraction dropped; under an hour, 65.25 s shows minutes, seconds and tenths.
		element.SetTime(3725.9f);
		Assert.Equal("01:02:05", Play.Text(element));
		element.SetTime(65.25f);
		Assert.Equal("01:05.2", Play.Text(element));

		// Each case is time, delta and expected text: the delta takes the same forms, and 4000 s
		// of delta gives no suffix.
		string[] deltas = { "3725 75 01:02:05 (+01:15.0)", "3725 3.25 01:02:05 (+03.2)", "65 75 01:05.0 (+01:15.0)", "65 3.25 01:05.0 (+03.2)", "65 4000 01:05.0" };
		foreach (string d in deltas)
		{
			string[] words = d.Split(' ', 3);
			element.SetTime(float.Parse(words[0]), float.Parse(words[1]));
			Assert.Equal(words[2], Play.Text(element));
		}

		// Enable switches the element, its title and its shadow together.
		element.Enable(false);
		Assert.False(Play.Shown(element) || Play.Shown(element.title) || shadow.enabled);
		element.Enable(true);
		Assert.True(Play.Shown(element) && Play.Shown(element.title) && shadow.enabled);
	}
}
