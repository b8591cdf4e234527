/*
 * AbilityData is a record for one ability, copied out of the database on each lookup. Ability is
 * the MonoBehaviour base class: subclasses override Execute to play an attack, apply damage and
 * call back when it is done. CalculateDamage holds the type bonus that those subclasses share.
 */
using System;
using System.Linq;
using UnityEngine;
[Serializable]
public class AbilityData
{
    public Ability abilityPrefab;
    public string name;
    public int id;
    public Types type;
    /// <summary>
    /// The type field is not copied, so a copy keeps the default value of Types.
    /// </summary>
    public AbilityData(AbilityData abilityData)
    {
        abilityPrefab = abilityData.abilityPrefab;
        name = abilityData.name;
        id = abilityData.id;
    }
}
public class Ability : MonoBehaviour
{
    public AbilityData data;
    public int currentPowerPoints;
    public int maximumPowerPoints;

    public virtual void Initialise()
    {
    }

    public virtual void Execute(Minion caster, Minion target, System.Action OnFinished)
    {
        Debug.Log("This is a base class fool");
    }

    public int CalculateDamage(int damage, Minion target)
    {
        // Damage is floored at 1 before any bonus, so a zero or negative base still hits.
        damage = Mathf.Max(damage, 1);
        // A primary match triples the damage: 10 becomes 30. A secondary match then adds half,
        // rounded, so 30 becomes 45.
        if (CombatMultipliers.strengthDictionary[this.data.type] == target.Data.types.primary)
        {
            damage += damage * 2;
        }
        if (CombatMultipliers.strengthDictionary[this.data.type] == target.Data.types.secondary)
        {
            damage += Mathf.RoundToInt(damage * 0.5f);
        }

        return damage;
    }
}
