using UnityEngine;

/// <summary>
/// Signing in to the social service (leaderboards, achievements), and the player's stored choice.
/// </summary>
public static class SocialManager
{
	const string PrefsKey = "Social";

	// signed in
	public static bool social;
	// a connect is waiting for its answer
	public static bool socialConnecting;
	// the last connect failed; the menu shows it once and clears it
	public static bool socialError;

	/// <summary>
	/// -1 never asked, 0 declined or signed out, 1 signed in before.
	/// </summary>
	public static int getPreference()
	{
		return PlayerPrefs.GetInt(PrefsKey, -1);
	}

	static void setPreference(int preference)
	{
		PlayerPrefs.SetInt(PrefsKey, preference);
		PlayerPrefs.Save();
	}

	public static void socialConnect()
	{
		socialConnecting = true;
		Social.localUser.Authenticate(delegate(bool success)
		{
			// an answer after socialCancel is dropped
			if (!socialConnecting)
			{
				return;
			}
			socialConnecting = false;
			social = success;
			if (success)
			{
				setPreference(1);
			}
			else
			{
				socialError = true;
			}
		});
	}

	public static void socialDisconnect()
	{
		social = false;
		setPreference(0);
	}

	public static void socialCancel()
	{
		socialConnecting = false;
		setPreference(0);
	}
}
