using UnityEngine;
using System.Linq;

public enum Flags
{
	Green,
	White,
	Checkered
}

/// <summary>
/// The race: the settings that the menu hands on to the race scene, and the standings, best laps and
/// clock of the race in the loaded scene.
/// </summary>
public class Race : MonoBehaviour
{
	// settings from the menu

	public static RaceModes mode;
	public static int playerLivery;
	public static int timeOfDay;
	public static RaceProxy saved;

	public static bool enduranceRules
	{
		get { return mode == RaceModes.TwentyFour; }
	}

	// the race of the loaded scene

	public static Race race;

	public Car[] cars;
	// the track's waypoints in order; the last is the start/finish line
	public Transform[] waypoints;
	public int quickRaceLaps = 5;
	public float bestLap = float.PositiveInfinity;

	// the split time at each waypoint of the race's best lap, and of the player's best lap
	public float[] bestGhost;
	public float[] personalBestGhost;

	const float RACE_LENGTH = 24 * 3600;
	const float AUTOSAVE_INTERVAL = 60;

	Car[] standings;
	int[] lapsSeen;
	float raceTime;
	float nextSave;

	void Awake()
	{
		race = this;
		bestGhost = new float[cars[0].waypointTimes.Length];
		personalBestGhost = new float[bestGhost.Length];
		lapsSeen = cars.Select(c => c.lap).ToArray();
		Order();
	}

	void Start()
	{
		// the menu froze time for the load
		Time.timeScale = 1.0f;
		// day 0, twilight 0.5, night 1
		LODManager.SetClipForTimeOfDay(timeOfDay * 0.5f);
		// the cars' lap clocks start with the race
		foreach (Car car in cars)
		{
			car.lapStart = Time.time;
		}
		if (saved != null)
		{
			raceTime = saved.raceTime;
		}
		nextSave = raceTime + AUTOSAVE_INTERVAL;
	}

	void Update()
	{
		raceTime += Time.deltaTime;

		for (int i = 0; i < cars.Length; i++)
		{
			if (cars[i].lap > lapsSeen[i])
			{
				lapsSeen[i] = cars[i].lap;
				if (cars[i].lap > 0)
				{
					LapDone(cars[i]);
				}
			}
		}

		Order();

		if (enduranceRules && raceTime >= nextSave)
		{
			nextSave = raceTime + AUTOSAVE_INTERVAL;
			RaceSerializer.SaveRace(new RaceProxy { playerLivery = playerLivery, raceTime = raceTime });
		}
	}

	/// <summary>
	/// A car has just finished a lap of lastLap seconds: keep its splits if it is the best.
	/// </summary>
	void LapDone(Car car)
	{
		if (car.lastLap < bestLap)
		{
			bestLap = car.lastLap;
			Splits(car, bestGhost);
		}
		if (car.GetComponent<PlayerController>() && car.lastLap <= car.bestLap)
		{
			Splits(car, personalBestGhost);
		}
	}

	static void Splits(Car car, float[] ghost)
	{
		float start = car.lapStart - car.lastLap;
		for (int i = 0; i < ghost.Length; i++)
		{
			ghost[i] = car.waypointTimes[i] - start;
		}
	}

	/// <summary>
	/// Most laps first, then most waypoints passed, then who reached the last of them first.
	/// </summary>
	void Order()
	{
		standings = cars.OrderByDescending(c => c.lap).ThenByDescending(c => c.waypointIndex)
			.ThenBy(c => c.waypointTimes[(c.waypointIndex + c.waypointTimes.Length - 1) % c.waypointTimes.Length]).ToArray();
		for (int i = 0; i < standings.Length; i++)
		{
			standings[i].position = i;
		}
	}

	public Car CarInPosition(int position)
	{
		return standings[position];
	}

	public float TimeRemaining()
	{
		return Mathf.Max(0, RACE_LENGTH - raceTime);
	}

	public Flags flag
	{
		get
		{
			if (TimeRemaining() <= 0)
			{
				return Flags.Checkered;
			}
			return TimeRemaining() < standings[0].lastLap ? Flags.White : Flags.Green;
		}
	}
}
