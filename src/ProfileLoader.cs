/*
 * Stores each Profile as a JSON file named by its id, without an extension, in a Profiles folder
 * under Application.persistentDataPath.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ProfileLoader
{
    static string ProfileLocation => $"{Application.persistentDataPath}/Profiles";

    public static List<Profile> LoadProfiles()
	{
		if (!Directory.Exists(ProfileLocation))
		{
			Directory.CreateDirectory(ProfileLocation);
		}
		var profiles = new List<Profile>();
		var jsonFiles = Directory.GetFiles(ProfileLocation);

		// Every file in the folder is parsed as a Profile, whatever its name.
		foreach (var file in jsonFiles)
		{
			var text = File.ReadAllText(file);

			var profile = JsonUtility.FromJson<Profile>(text);
			profiles.Add(profile);
		}
		return profiles;
    }

	public static void SaveProfile(Profile profile)
	{
		// The same id overwrites the same file; the folder must already exist, which LoadProfiles
		// ensures.
		File.WriteAllText($"{ProfileLocation}/{profile.id}", JsonUtility.ToJson(profile));
	}

	public static void SaveProfiles(List<Profile> profiles)
	{
		foreach (var profile in profiles)
		{
			File.WriteAllText($"{ProfileLocation}/{profile.id}", JsonUtility.ToJson(profile));
		}
	}

	public static void DeleteProfile(Profile profile)
	{
		if (File.Exists(ProfileLocation + "/" + profile.id))
		{
			File.Delete($"{ProfileLocation}/{profile.id}");
		}
	}
}
