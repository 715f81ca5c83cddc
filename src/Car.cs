using UnityEngine;

/// <summary>
/// A car in the race: the state that its driving and lap code keeps, and that the HUD shows.
/// </summary>
public class Car : MonoBehaviour
{
	// signed speed, in game units per second
	public float speed;
	public float inputThrottle;
	public float inputBrake;
	public float inputSteering;

	// 0 to 1
	public float damage;
	public float fuelRemaining = 1;
	public float tireCondition = 1;

	// -1 before the start
	public int lap = -1;
	public float lapStart;
	public float lastLap;
	public float bestLap = float.PositiveInfinity;
	public bool doneRace;

	// the next waypoint, its index, and the time the car last passed each waypoint
	public Transform waypoint;
	public int waypointIndex;
	public float[] waypointTimes;

	// place in the race, 0 is the leader
	public int position;

	// game units are metres
	const float TOP_SPEED = 50;
	const float REVERSE_SPEED = 10;
	const float ACCELERATION = 10;
	// the distance that empties a full tank, and that wears out new tyres
	const float FUEL_RANGE = 20000;
	const float TIRE_RANGE = 40000;

	/// <summary>
	/// The driving, on a plain stand-in for the engine's vehicle physics: no collisions, so no damage. The
	/// speed eases toward the throttle's share of the top speed, or toward the reverse speed while braking,
	/// and the car runs that far along the line to its next waypoint.
	/// </summary>
	void Update()
	{
		float target = inputBrake > 0 ? -REVERSE_SPEED * inputBrake : TOP_SPEED * inputThrottle;
		speed = Mathf.MoveTowards(speed, target, ACCELERATION * Time.deltaTime);
		float step = speed * Time.deltaTime;
		bool reached = step >= Vector3.Distance(transform.position, waypoint.position);
		transform.position = Vector3.MoveTowards(transform.position, waypoint.position, step);

		if (Race.enduranceRules)
		{
			fuelRemaining = Mathf.Max(0, fuelRemaining - Mathf.Abs(step) / FUEL_RANGE);
			tireCondition = Mathf.Max(0, tireCondition - Mathf.Abs(step) / TIRE_RANGE);
		}

		if (reached)
		{
			Passed();
		}
	}

	/// <summary>
	/// The car has reached its next waypoint: time it and take the following one. The last waypoint is the
	/// start/finish line.
	/// </summary>
	void Passed()
	{
		waypointTimes[waypointIndex] = Time.time;
		waypointIndex = (waypointIndex + 1) % waypointTimes.Length;
		waypoint = Race.race.waypoints[waypointIndex];
		if (waypointIndex > 0)
		{
			return;
		}

		lastLap = Time.time - lapStart;
		bestLap = Mathf.Min(bestLap, lastLap);
		lapStart = Time.time;
		lap++;
		if (Race.mode == RaceModes.Quick ? lap >= Race.race.quickRaceLaps : Race.enduranceRules && Race.race.flag == Flags.Checkered)
		{
			doneRace = true;
		}
	}
}
