/// <summary>
/// What a 24 hour race saves so that it can be continued.
/// </summary>
public class RaceProxy
{
	public int playerLivery;
	// race time already run, in seconds
	public float raceTime;
}
