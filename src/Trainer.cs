/*
 * Holds a trainer's minions and a main minion, stored both as a cached reference and as an index
 * into the list; HealAll sets every minion's health to its maxHealth.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Trainer : MonoBehaviour
{
    private MinionData mainMinion;

    public int mainMinionIndex;

    [SerializeField] private List<MinionData> minions;

    public MinionData MainMinion
    {
        get
        {
            // The cache fills lazily from mainMinionIndex on first read, and it stays null while
            // the list is empty.
            if (mainMinion == null && minions.Count > 0)
            {
                mainMinion = minions[mainMinionIndex];
            }
            return mainMinion;
        }
        set
        {
            // A value not found in the list sets the index to -1 but is still cached.
            mainMinionIndex = minions.IndexOf(value);
            mainMinion = value;
        }
    }

    public List<MinionData> Minions
    {
        get
        {
            return minions;
        }
        set
        {
            minions = value;
        }
    }

    public void RemoveAllMinions()
    {
        minions.Clear();
        mainMinion = null;
    }

    public void CaptureMinion(MinionData minionData)
    {
        MinionData data = new MinionData(minionData);
        minions.Add(data);
        if (minions.Count == 1)
        {
            // The first captured minion becomes the main minion automatically.
            MainMinion = Minions[0];
        }
    }

    public void HealAll()
    {
        foreach (var minion in minions)
        {
            minion.health = minion.maxHealth;
        }
    }
}
