/*
 * Minion entries indexed by position; GetMinion returns a copy with id set to the index, or null
 * out of range, while enumeration yields the stored entries themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class MinionDatabase : ScriptableObject, IEnumerable<MinionData>
{
	[SerializeField]
	List<MinionData> minions = new List<MinionData>();

	public MinionData GetMinion(int id)
	{
		if(id >= minions.Count || id < 0)
		{
			return null;
		}
		minions[id].id = id;
		return new MinionData(minions[id]);
	}

	public IEnumerator<MinionData> GetEnumerator()
	{
		return minions.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return minions.GetEnumerator();
	}
}
