/*
 * Serializable description of a minion: art, stats, level, evolution and ability lists, plus
 * growth helpers. LevelUp, AddExperience and RecalculateStats all change stats through
 * IncreaseStats, and Evolve swaps display data using a MinionDatabase lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EvolutionData
{
	public int levelToEvolveAt;
	/// <summary>
	/// -1 is outside every database index, so GetMinion returns null and Evolve changes nothing.
	/// </summary>
	public int evolvedMinionID= -1;
}

[System.Serializable]
public class AbilityInformation
{
	public int id;
	public int levelLearned;
}

[System.Serializable]
public class MinionData
{
	public string minionName;
	public Sprite sprite;
	public Sprite shinySprite;
	public Material material;
	public Material shinyMaterial;
	public Mesh mesh;
	public GameObject prefab;
    public int attack;
    public int health;
    public int maxHealth;
    public int defense;
	public int level;
	public int experience;
	public EvolutionData evolutionData;
	public List<AbilityInformation> abilities;
	public List<int> learnedAbilities;
	public int id;
	public MinionTypes types;
    [HideInInspector] public bool isShiny = false;
    public Sprite Sprite { get { return isShiny && shinySprite != null ? shinySprite : sprite; } }

	public Material Material { get { return isShiny && shinyMaterial != null ? shinyMaterial : material; } }

	public MinionData(){}

	/// <summary>
	/// types gets a new object, but abilities, learnedAbilities and evolutionData stay shared by
	/// reference with the source. isShiny is copied too.
	/// </summary>
	public MinionData(MinionData data)
	{
		// data and data.types must both be non-null.
		this.minionName = data.minionName;
		this.sprite = data.sprite;
		this.shinySprite = data.shinySprite;
		this.attack = data.attack;
		this.health = data.health;
		this.maxHealth = data.maxHealth;
		this.defense = data.defense;
		this.level = data.level;
		this.experience = data.experience;
		this.id = data.id;
		this.abilities = data.abilities;
		this.learnedAbilities = data.learnedAbilities;
		this.evolutionData = data.evolutionData;
		this.types = new MinionTypes();
		this.types.primary = data.types.primary;
		this.types.secondary = data.types.secondary;
		this.prefab = data.prefab;
		this.shinyMaterial = data.shinyMaterial;
		this.material = data.material;
		this.mesh = data.mesh;
		this.isShiny = data.isShiny;
	}

    public void LevelUp()
    {
        level++;
        IncreaseStats();
    }
    
    void IncreaseStats()
    {
        // The int overload excludes the upper bound, so each stat gains 1 to 3.
        attack += Random.Range(1, 4);
        defense += Random.Range(1, 4);
        // Max health grows by 10 to 20 percent, truncated: 50 at 0.15 gives 7.5, so 7, and health
        // is refilled to 57.
        var healthIncrease = (int) Mathf.Lerp(0, maxHealth, Random.Range(0.1f, 0.2f));
        maxHealth += healthIncrease;
        health = maxHealth;
        experience = 0;
    }

    public void Evolve(MinionDatabase database)
    {
	    // Only the name and the two sprites are replaced; stats, material and mesh stay.
	    if (ShouldEvolve())
	    {
		    var newMinion =database.GetMinion(evolutionData.evolvedMinionID);
			if (newMinion != null)
			{
			    minionName = newMinion.minionName;
			    sprite = newMinion.sprite;
			    shinySprite = newMinion.shinySprite;
			}
	    }
    }

    public void AddExperience(int experience)
    {
        this.experience += experience;
        // Needs more than 10 in total; at most one level per call and the surplus is dropped, so 8
        // plus 5 gives one level and 0 experience.
        if (this.experience > 10)
        {
            this.experience = 0;
            LevelUp();
        }
    }

    public bool ShouldEvolve()
    {
        // evolutionData must be non-null; with the default of 0, any non-negative level passes.
        return level >= evolutionData.levelToEvolveAt;
    }

    public void RecalculateStats()
    {
        // Adds level minus 1 rounds on top of the current stats, so 4 at level 5, and another 4 on
        // each further call.
        for (int i = 1; i < level; i++)
        {
            IncreaseStats();
        }
    }
}
