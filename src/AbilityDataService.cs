/*
 * Scene component that exposes an AbilityDatabase asset and passes id lookups through to it,
 * returning its copies or null.
 */
using UnityEngine;

public class AbilityDataService : MonoBehaviour
{
    public AbilityDatabase Database
    {
        get { return abilityDatabase; }
    }
    [SerializeField] private AbilityDatabase abilityDatabase;

    public AbilityData GetAbility(int id)
    {
        return abilityDatabase.GetAbility(id);
    }
} 
