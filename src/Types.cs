/*
 * Element categories, with None as the last value.
 */
using UnityEngine;

public enum Types
{
    Fire,
    Water,
    Grass,
    Poison,
    Ghost,
    Rock,
    Electricity,
    Normal,
    Psychic,
    None
}
