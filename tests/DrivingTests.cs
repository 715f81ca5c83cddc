/*
 * Plays whole races through the Play helper, a 1/60 s frame at a time, and checks the player's
 * car: tilt steering under each control style, lap timing and the race's end, and endurance wear.
 */
using UnityEngine;
using Xunit;

public class DrivingTests
{
	[Fact]
	public void TiltSteersTimesTheStoredSensitivityWhereTheOverlayHasNoSteering()
	{
		PlayerPrefs.SetFloat(MainMenu.TiltPrefsKey, 1.5f);
		Input.acceleration = new Vector3(0.4f, 0, 0);
		HUD hud = Play.Race(RaceModes.Quick, 1);
		Assert.Equal(0, hud.car.inputSteering);
		// Style 1's overlay has steering buttons, so tilt gives 0; style 3's has none, so tilt
		// steers 0.4 × the stored 1.5 = 0.6, and -1 × 1.5 is held to -1.
		hud = Play.Race(RaceModes.Quick, 3);
		Assert.Equal(0.6f, hud.car.inputSteering, 0.001f);
		Input.acceleration = new Vector3(-1, 0, 0);
		Play.Frames(1);
		Assert.Equal(-1, hud.car.inputSteering);
	}

	[Fact]
	public void LapsAreTimedAndTheRaceIsDoneAfterTheQuickRacesLapsOrAtALapUnderTheCheckeredFlag()
	{
		foreach (RaceModes mode in new[] { RaceModes.Quick, RaceModes.TwentyFour })
		{
			// Only 15 s are left on the 24-hour clock: after 660 frames (11 s) the car is on lap
			// 1, and by 1140 frames (19 s) both the two-lap quick race and the timed-out endurance
			// race are done.
			HUD hud = Play.Race(mode, saved: new RaceProxy { raceTime = 24 * 3600 - 15 });
			Race.race.quickRaceLaps = 2;
			Play.Hold(hud.acceleratorUI);
			Play.Frames(660);
			Assert.Equal(1, hud.car.lap);
			Assert.False(hud.car.doneRace);
			Play.Frames(480);
			Assert.True(hud.car.doneRace);
			Assert.Equal(hud.car.lastLap, hud.car.bestLap);
			Assert.Equal(hud.car.lastLap, Race.race.bestGhost[3], 0.001f);
		}
	}

	[Fact]
	public void FuelAndTyresWearWithTheDistanceInTheEnduranceRaceOnly()
	{
		HUD hud = Play.Race(RaceModes.Quick);
		Play.Hold(hud.acceleratorUI);
		Play.Frames(120);
		Assert.Equal(new[] { 1f, 1f }, new[] { hud.car.fuelRemaining, hud.car.tireCondition });

		hud = Play.Race(RaceModes.TwentyFour);
		Car car = hud.car;
		Play.Hold(hud.acceleratorUI);
		Play.Frames(120);
		float[] worn = { car.fuelRemaining, car.tireCondition };
		Assert.True(worn[0] < 1 && worn[1] < 1);
		Play.Hold();
		car.speed = 0;
		Play.Frames(120);
		Assert.Equal(worn, new[] { car.fuelRemaining, car.tireCondition });

		// Near-empty fuel and tyres must stop at 0, not go negative.
		car.fuelRemaining = car.tireCondition = 0.0001f;
		Play.Hold(hud.acceleratorUI);
		Play.Frames(120);
		Assert.Equal(new[] { 0f, 0f }, new[] { car.fuelRemaining, car.tireCondition });
	}
}
