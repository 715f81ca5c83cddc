/*
 * Starts races through Play.Race, sets car fields directly and then runs frames so the race
 * recomputes standings, best-lap ghosts and endurance autosaves. Positions are zero-based.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using Xunit;

public class RaceTests
{
	[Fact]
	public void StandingsGoByLapsThenWaypointsThenWhoPassedFirst()
	{
		Play.Race(RaceModes.Quick);
		Car[] cars = Race.race.cars;
		cars[0].lap = cars[1].lap = cars[2].lap = 1;
		cars[0].waypointIndex = cars[1].waypointIndex = 1;
		cars[0].waypointTimes[0] = 50;
		cars[1].waypointTimes[0] = 40;
		cars[2].waypointIndex = 2;
		cars[3].lap = 2;
		Play.Frames(1);
		// Car 3 leads on laps. Car 2 is a waypoint ahead of cars 0 and 1. Car 1 passed that
		// waypoint at 40, before car 0 at 50.
		Assert.Equal(new[] { 3, 2, 1, 0 }, cars.Select(c => c.position));
		Assert.Same(cars[1], Race.race.CarInPosition(2));
	}

	[Fact]
	public void AFinishedLapKeepsTheSplitsOfTheBestLaps()
	{
		Play.Race(RaceModes.Quick);
		Car player = Race.race.cars[0], other = Race.race.cars[1];
		Assert.Equal(float.PositiveInfinity, Race.race.bestLap);
		other.waypointTimes = new float[] { 110, 130, 150, 170 };
		other.lapStart = 170;
		other.lastLap = other.bestLap = 80;
		other.lap = 1;
		Play.Frames(1);
		Assert.Equal(80, Race.race.bestLap);
		// Each split is a waypoint time minus the lap start, lapStart 170 minus lastLap 80 = 90,
		// so 110 - 90 = 20.
		Assert.Equal(new float[] { 20, 40, 60, 80 }, Race.race.bestGhost);
		Assert.Equal(new float[4], Race.race.personalBestGhost);

		player.waypointTimes = new float[] { 215, 230, 245, 260 };
		player.lapStart = 260;
		player.lastLap = player.bestLap = 90;
		player.lap = 1;
		Play.Frames(1);
		Assert.Equal(80, Race.race.bestLap);
		Assert.Equal(new float[] { 20, 40, 60, 80 }, Race.race.bestGhost);
		Assert.Equal(new float[] { 45, 60, 75, 90 }, Race.race.personalBestGhost);

		player.lastLap = 95;
		player.lap = 2;
		Play.Frames(1);
		// A slower lap of 95 leaves the personal best ghost unchanged.
		Assert.Equal(new float[] { 45, 60, 75, 90 }, Race.race.personalBestGhost);
	}

	[Fact]
	public void TheEnduranceRaceAutosavesEachMinuteFromWhereItContinued()
	{
		string save = Play.NewSaveFolder();
		Play.Race(RaceModes.Quick);
		Play.Frames(3700);
		Assert.False(File.Exists(save));

		Race.playerLivery = 2;
		Play.Race(RaceModes.TwentyFour, saved: new RaceProxy { raceTime = 1000 });
		// Continuing from race time 1000, no save exists after 3580 frames; by 3600 frames there
		// is one, holding about 1060.
		Play.Frames(3580);
		Assert.False(File.Exists(save));
		Play.Frames(20);
		while (RaceSerializer.IsSaving()) { }
		RaceProxy proxy = RaceSerializer.LoadRace();
		Assert.Equal(2, proxy.playerLivery);
		Assert.Equal(1060, proxy.raceTime, 0.1f);
	}
}
