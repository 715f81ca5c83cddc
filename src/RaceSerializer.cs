using UnityEngine;
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

/// <summary>
/// Saves the 24 hour race in the player's folder, on a thread of its own, and loads it back.
/// </summary>
public static class RaceSerializer
{
	static XmlSerializer serializer = new XmlSerializer(typeof(RaceProxy));
	static volatile bool saving;

	static string path
	{
		get { return Path.Combine(Application.persistentDataPath, "race.xml"); }
	}

	/// <summary>
	/// The saved race, or null when there is none or it cannot be read.
	/// </summary>
	public static RaceProxy LoadRace()
	{
		try
		{
			using (FileStream stream = File.OpenRead(path))
			{
				return (RaceProxy)serializer.Deserialize(stream);
			}
		}
		catch (Exception)
		{
			return null;
		}
	}

	public static void SaveRace(RaceProxy race)
	{
		saving = true;
		string file = path;
		new Thread(delegate()
		{
			try
			{
				using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
				{
					serializer.Serialize(stream, race);
				}
			}
			catch (Exception e)
			{
				Debug.LogError("Saving the race failed: " + e.Message);
			}
			finally
			{
				saving = false;
			}
		}).Start();
	}

	public static bool IsSaving()
	{
		return saving;
	}
}
