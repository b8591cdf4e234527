/*
 * Fills its profile list from disk when constructed, through ProfileLoader.
 */
using System.Collections.Generic;

public class ProfileContainer
{
	private List<Profile> profiles = new List<Profile>();
	public List<Profile> Profiles { get { return profiles; } }

	public ProfileContainer()
	{
		this.profiles = ProfileLoader.LoadProfiles();
	}
}
