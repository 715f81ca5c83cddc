/*
 * Feeds Program.Run typed lines, which are button captions plus touch and wait commands, and
 * checks the text it writes out. Play.Start with social -1 makes each run open on the sign-in
 * prompt.
 */
using System.IO;
using Xunit;

public class ProgramTests
{
	[Fact]
	public void TypedLinesGoFromTheMenuIntoARace()
	{
		Play.Start(true, -1, 0);
		StringWriter output = new StringWriter();
		Program.Run(new StringReader("Sign in\nOK\nQuick Race\nNight\nTrack 2\nOK\nRace\nwait 2\n"), output);
		string shown = output.ToString();
		Assert.Contains("[Sign in]", shown);
		Assert.Contains("--- scene 2", shown);
		Assert.Contains("Position: 1 / 4", shown);
		Assert.Contains("Last Lap: 00:02.", shown);
	}

	[Fact]
	public void GasHeldForALapDrivesTheCarRound()
	{
		Play.Start(true, -1, 0);
		StringWriter output = new StringWriter();
		Program.Run(new StringReader("Sign in\nOK\nQuick Race\nTrack 1\nOK\nRace\ntouch Gas\nwait 12\n"), output);
		string shown = output.ToString();
		// Only text after the last --- separator, the final state, is checked.
		shown = shown.Substring(shown.LastIndexOf("---"));
		Assert.Contains("Speedometer: 180", shown);
		Assert.Contains("Gas: RGBA(0.250", shown);
		Assert.Contains("Last Lap: 00:10.5", shown);
		Assert.Contains("Timer: 2 / 5", shown);
		Assert.Contains("Position: 1 / 4", shown);
	}
}
