/*
 * Gives the English text for a string tag: one static dictionary, filled by a collection
 * initializer the first time the class is used, and Get, the only way to read it. The table is
 * fixed for the run and there is no other language, so every tag always gives the same text.
 */
using System.Collections.Generic;

/// <summary>
/// The English text of each string tag.
/// </summary>
public static class StringTable
{
	/// <summary>
	/// Each tag may appear only once. The initializer calls Add for each entry, and a repeated tag
	/// throws ArgumentException while the class is being set up, after which any use of StringTable
	/// throws TypeInitializationException. An entry's text may hold a line break, as the credits
	/// do.
	/// </summary>
	static Dictionary<StringTags, string> english = new Dictionary<StringTags, string>
	{
		{ StringTags.BLANK, "" },

		{ StringTags.GAME_TITLE_A, "Racing" },
		{ StringTags.GAME_TITLE_B, "Game" },
		{ StringTags.LEGAL_TEXT, "All rights reserved." },
		{ StringTags.MODE_TIME_TRIAL, "Time Trial" },
		{ StringTags.MODE_QUICK_RACE, "Quick Race" },
		{ StringTags.MODE_ENDURANCE_RACE, "24 Hour Race" },
		{ StringTags.OPTIONS, "Options" },
		{ StringTags.OK, "OK" },
		{ StringTags.CANCEL, "Cancel" },
		{ StringTags.CONTINUE, "Continue" },
		{ StringTags.RESTART, "Restart" },
		{ StringTags.INTRO_ENDURANCE, "Race around the clock for 24 hours. The race saves as it runs, so you can stop and come back to it." },
		{ StringTags.ENDURANCE_CONTINUE, "Continue your saved 24 hour race?" },
		{ StringTags.ENDURANCE_RESTART, "Start over? Your saved race will be lost." },
		{ StringTags.TUTORIAL_MAIN, "Welcome! Pick a mode to start racing." },
		{ StringTags.LOADING, "Loading..." },
		{ StringTags.QUITTING, "Quitting..." },
		{ StringTags.ERROR_FATAL, "This copy of the game could not be verified." },

		{ StringTags.LOD, "Level of detail" },
		{ StringTags.OPT_DEFAULT, "Default" },
		{ StringTags.LOD_RESTART, "Restart the game for this level of detail to take full effect." },
		{ StringTags.LOD_INSTRUCTIONS, "Lower levels run faster, higher levels look better." },
		{ StringTags.TILT, "Controls" },
		{ StringTags.CONTROL_TILT, "Tilt" },
		{ StringTags.CONTROL_STEER_LEFT, "Steer left" },
		{ StringTags.CONTROL_STEER_RIGHT, "Steer right" },
		{ StringTags.TILT_INSTRUCTIONS, "Higher sensitivity turns more for the same tilt." },
		{ StringTags.CREDITS, "Credits" },
		{ StringTags.CREDITS_TEXT, "Made by the development team.\nThanks for playing." },

		{ StringTags.SELECT_CAR, "Select your car" },
		{ StringTags.PREVIOUS, "Previous" },
		{ StringTags.NEXT, "Next" },
		{ StringTags.RACE, "Race" },
		{ StringTags.TIME_OF_DAY, "Time of day" },
		{ StringTags.TOD_DAY, "Day" },
		{ StringTags.TOD_TWILIGHT, "Twilight" },
		{ StringTags.TOD_NIGHT, "Night" },
		{ StringTags.TRACK, "Track" },
		{ StringTags.TRACK_1, "Track 1" },
		{ StringTags.TRACK_2, "Track 2" },
		{ StringTags.TRACK_3, "Track 3" },

		{ StringTags.SOCIAL_SIGN_IN, "Sign in to keep leaderboards and achievements?" },
		{ StringTags.SOCIAL_SIGN_OUT, "Sign out of leaderboards and achievements?" },
		{ StringTags.SOCIAL_WAIT, "Signing in..." },
		{ StringTags.SOCIAL_ERROR, "Signing in failed." },
		{ StringTags.BUTTON_SIGN_IN, "Sign in" },
		{ StringTags.BUTTON_SIGN_OUT, "Sign out" },

		{ StringTags.KPH, "KPH" },
		{ StringTags.PERSONAL_BEST, "Personal best" },
		{ StringTags.LAP_STATUS, "Lap" },
		{ StringTags.TIME_REMAINING, "Time remaining" },
		{ StringTags.LAPS_COMPLETE, "Laps complete" },
		{ StringTags.POSITION, "Position" },
		{ StringTags.AHEAD, "Ahead" },
		{ StringTags.BEHIND, "Behind" },
		{ StringTags.WRONG_WAY, "Wrong way!" },
		{ StringTags.LAST_LAP, "Last lap" },
		{ StringTags.CURRENT_LAP, "Current lap" },
		{ StringTags.GAP_UNKNOWN, "--" },
		{ StringTags.CHECKERED_FLAG, "Checkered flag" },
		{ StringTags.WHITE_FLAG, "White flag" },
		{ StringTags.LAP, "lap" },
		{ StringTags.LAPS, "laps" },
		{ StringTags.AUTOSAVING, "Autosaving..." }
	};

	/// <summary>
	/// Looks the tag up directly, with no fallback to the tag's name or to another table.
	/// </summary>
	public static string Get(StringTags tag)
	{
		// A tag with no entry throws KeyNotFoundException rather than giving null or empty text,
		// so each new StringTags value needs its own line in the table before any code asks for
		// it.
		return english[tag];
	}
}
