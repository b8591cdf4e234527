/*
 * Maps each attacking type to the one defending type it is strong against; Ability.CalculateDamage
 * reads it. Types mapped to None only match a target whose type is None.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CombatMultipliers
{
    public static Dictionary<Types, Types> strengthDictionary;

    /// <summary>
    /// The static constructor fills the table once, before the class is first used.
    /// </summary>
    static CombatMultipliers()
    {
        strengthDictionary = new Dictionary<Types, Types>() {
        { Types.Fire, Types.Grass },
        { Types.Water, Types.Fire },
        { Types.Grass, Types.Rock},
        { Types.Poison, Types.None},
        { Types.Ghost, Types.None},
        { Types.Rock, Types.Normal },
        { Types.Electricity, Types.Water},
        { Types.Normal, Types.None},
        { Types.Psychic, Types.Water },
        };
    }

}
