/*
 * Scene component that exposes a MinionDatabase asset and forwards id lookups to it.
 */
using UnityEngine;

public class MinionDataService : MonoBehaviour 
{
	[SerializeField]
	private MinionDatabase minionDatabase;
	public MinionDatabase Database { get { return minionDatabase; } }

	public MinionData GetMinion(int id)
	{
		return minionDatabase.GetMinion(id);
	}
}
