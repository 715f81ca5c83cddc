using UnityEngine;

/// <summary>
/// The player's control of a car.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public bool wrongWay;
}
