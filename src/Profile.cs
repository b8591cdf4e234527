/*
 * Save slot holding identity, play time, player position and rotation, minions and story flags,
 * written as JSON by ProfileLoader.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Profile
{
	public int id; 
	public string name;
	public string version;

	public int playTime;

	public Vector3 worldPosition;
	public Quaternion worldRotation;

	public List<MinionData> minionData;
	public int mainMinionIndex;

	public StoryData storyData = new StoryData();

	public Profile()
	{
		version = "1.0f";
	}
}
