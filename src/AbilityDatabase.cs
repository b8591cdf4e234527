/*
 * Asset that holds the ability list, where an entry's id is its list index. Lookups hand out
 * copies, while enumeration walks the stored entries themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu()]
public class AbilityDatabase : ScriptableObject, IEnumerable<AbilityData>
{
    [SerializeField] private List<AbilityData> abilities = new List<AbilityData>();

    public AbilityData GetAbility(int id)
    {
        // Out-of-range ids, negatives included, return null instead of throwing.
        if (id >= this.abilities.Count || id < 0)
        {
            return null;
        }
        // Writes the index into the stored entry, so the copy's id matches its position.
        abilities[id].id = id;
        return new AbilityData(this.abilities[id]);
    }

    public IEnumerator<AbilityData> GetEnumerator()
    {
        return abilities.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return abilities.GetEnumerator();
    }
}
