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
}
