/// <summary>
/// The kinds of race. The menu's time trial is the practice mode: the player's best lap, with the
/// other drivers hidden.
/// </summary>
public enum RaceModes
{
	Practice,
	Quick,
	TwentyFour,
	TimeTrial = Practice
}
