using UnityEngine;

/// <summary>
/// The player's control of a car: the HUD's pedals and steering under the player's touches, or the
/// device's tilt where the control overlay has no steering.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public bool wrongWay;
	public HUD hud;

	Car car;
	Transform lastWaypoint;
	float lastDistance;

	void Start()
	{
		car = GetComponent<Car>();
	}

	void Update()
	{
		car.inputThrottle = Held(hud.acceleratorUI) ? 1 : 0;
		car.inputBrake = Held(hud.brakeUI) ? 1 : 0;
		if (hud.steeringLeftUI || hud.steeringRightUI)
		{
			car.inputSteering = Held(hud.steeringLeftUI) ? -1 : Held(hud.steeringRightUI) ? 1 : 0;
		}
		else
		{
			car.inputSteering = Mathf.Clamp(Input.acceleration.x * PlayerPrefs.GetFloat(MainMenu.TiltPrefsKey, 1.0f), -1, 1);
		}

		// moving away from the same next waypoint as last frame
		float distance = Vector3.Distance(transform.position, car.waypoint.position);
		wrongWay = car.waypoint == lastWaypoint && distance > lastDistance;
		lastWaypoint = car.waypoint;
		lastDistance = distance;
	}

	static bool Held(GUITexture control)
	{
		if (control)
		{
			foreach (Touch touch in Input.touches)
			{
				if (control.HitTest(touch.position))
				{
					return true;
				}
			}
		}
		return false;
	}
}
