/*
 * Checks the game rules on objects built directly, without driving the menu. Data builds minion
 * records with fixed stats, and Database puts them into a MinionDatabase through reflection, so
 * each rule is checked on known numbers. The tests cover damage, experience, evolution, database
 * lookups, profile files, the trainer's team, story flags, choice data and RandomItem. Only the
 * profile test needs a Game, which it uses for its temporary save folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Every record starts with attack 6, defense 3, health 30 of 40 and empty lists. By default it
    /// is level 5 and evolves at level 6 into database entry 1.
    /// </summary>
    static MinionData Data(string name, int level = 5, int evolveAt = 6, int evolvesInto = 1)
    {
        return new MinionData
        {
            minionName = name, sprite = new Sprite { name = name }, attack = 6, defense = 3, health = 30, maxHealth = 40, level = level,
            evolutionData = new EvolutionData { levelToEvolveAt = evolveAt, evolvedMinionID = evolvesInto },
            abilities = new List<AbilityInformation>(), learnedAbilities = new List<int>(), types = new MinionTypes(),
        };
    }

    static MinionDatabase Database(params MinionData[] minions)
    {
        var database = ScriptableObject.CreateInstance<MinionDatabase>();
        // The minions field is set through Game.Set, which also reaches non-public fields.
        Game.Set(database, "minions", minions.ToList());
        return database;
    }

    [Fact]
    public void DamageIsFlooredThenWeaknessesMultiply()
    {
        var ability = new GameObject("Ember", typeof(Ability)).GetComponent<Ability>();
        ability.data.type = Types.Fire;
        var target = new GameObject("Target", typeof(Minion)).GetComponent<Minion>();
        target.Data.types.primary = target.Data.types.secondary = Types.Water;
        // Fire on a Water/Water target keeps the base damage of 4.
        Assert.Equal(4, ability.CalculateDamage(4, target));
        // A negative base still deals 1.
        Assert.Equal(1, ability.CalculateDamage(-3, target));
        target.Data.types.primary = Types.Grass;
        // Making one type Grass raises 4 to 12, and making both Grass raises it to 18.
        Assert.Equal(12, ability.CalculateDamage(4, target));
        target.Data.types.secondary = Types.Grass;
        Assert.Equal(18, ability.CalculateDamage(4, target));
    }

    [Fact]
    public void DamageLessDefenseCostsAtLeastOneAndMoreDefenseCostsLess()
    {
        var minion = new GameObject("Minion", typeof(Minion), typeof(MeshRenderer), typeof(MeshFilter)).GetComponent<Minion>();
        minion.SetFrom(Data("Voltpup"));
        minion.Data.defense = 8;
        minion.Damage(1);
        // With defense 8 against a hit of 1, health still drops by one, from 30 to 29.
        Assert.Equal(29, minion.Data.health);
        minion.Data.defense = 2;
        minion.Damage(7);
        // A hit of 7 against defense 2 costs 5, taking health from 29 to 24.
        Assert.Equal(24, minion.Data.health);
    }

    [Fact]
    public void ExperienceOverTenRaisesTheLevelOnce()
    {
        var minion = Data("Voltpup");
        minion.AddExperience(8);
        minion.AddExperience(2);
        // Reaching exactly 10 experience does not level up.
        Assert.Equal((5, 10), (minion.level, minion.experience));
        minion.AddExperience(7);
        // At 17 the level rises once, to 6, and experience resets to 0 rather than carrying over
        // 7.
        Assert.Equal((6, 0), (minion.level, minion.experience));
        Assert.InRange(minion.attack, 7, 9);
        Assert.InRange(minion.defense, 4, 6);
        Assert.InRange(minion.maxHealth, 44, 48);
        // Each stat grows within a range, and health is refilled to the new maximum.
        Assert.Equal(minion.maxHealth, minion.health);
    }

    [Fact]
    public void EvolveAtItsLevelTakesTheEvolvedNameAndSpriteOnly()
    {
        // The evolved form sits at index 1, which matches the default evolvesInto of 1.
        var database = Database(Data("Voltpup"), Data("Voltwolf", 6, 0, -1));
        var below = Data("Voltpup", 5);
        below.Evolve(database);
        Assert.Equal("Voltpup", below.minionName);

        var at = Data("Voltpup", 6);
        at.Evolve(database);
        // The name and sprite come from Voltwolf, while the level stays at 6.
        Assert.Equal(("Voltwolf", "Voltwolf", 6, 6), (at.minionName, at.sprite.name, at.attack, at.level));

        // An evolvesInto of -1 means no evolution, even at the evolve level.
        var none = Data("Voltpup", 6, 6, -1);
        none.Evolve(database);
        Assert.Equal("Voltpup", none.minionName);
    }

    [Fact]
    public void DatabasesGiveCopiesByIdAndNullOutOfRange()
    {
        var minions = Database(Data("Voltpup"), Data("Voltwolf"));
        var copy = minions.GetMinion(1);
        // The copy's id is set to its index in the database.
        Assert.Equal(("Voltwolf", 1), (copy.minionName, copy.id));
        copy.minionName = "Changed";
        // Renaming the copy leaves the stored record unchanged.
        Assert.Equal("Voltwolf", minions.GetMinion(1).minionName);
        Assert.Null(minions.GetMinion(2));
        Assert.Null(minions.GetMinion(-1));

        var abilities = ScriptableObject.CreateInstance<AbilityDatabase>();
        var tackle = new GameObject("Tackle", typeof(Ability)).GetComponent<Ability>().data;
        tackle.name = "Tackle";
        Game.Set(abilities, "abilities", new List<AbilityData> { tackle });
        var ability = abilities.GetAbility(0);
        Assert.Equal("Tackle", ability.name);
        Assert.NotSame(tackle, ability);
        Assert.Null(abilities.GetAbility(1));
        Assert.Null(abilities.GetAbility(-1));
    }

    [Fact]
    public void ProfilesAreSavedLoadedAndDeleted()
    {
        using var game = new Game();
        var profile = new Profile { id = 3, name = "Ash", playTime = 12, worldPosition = new Vector3(1, 2, 3), worldRotation = Quaternion.Euler(0, 90, 0), minionData = new() { Data("Voltpup") } };
        ProfileLoader.SaveProfile(profile);
        var loaded = ProfileLoader.LoadProfiles().Single();
        // The loaded profile carries the version string "1.0f", which the test never set.
        Assert.Equal((3, "Ash", 12, 3f, "1.0f"), (loaded.id, loaded.name, loaded.playTime, loaded.worldPosition.z, loaded.version));
        Assert.Equal(profile.worldRotation.y, loaded.worldRotation.y);
        Assert.Equal("Voltpup", loaded.minionData.Single().minionName);
        ProfileLoader.DeleteProfile(profile);
        Assert.Empty(ProfileLoader.LoadProfiles());
        // Deleting an already deleted profile must not throw.
        ProfileLoader.DeleteProfile(profile);
    }

    [Fact]
    public void TheFirstCaptureLeadsTheTeamAndHealAllRefillsIt()
    {
        var trainer = new GameObject("Trainer", typeof(Trainer)).GetComponent<Trainer>();
        Assert.Null(trainer.MainMinion);
        var wild = Data("Emberkit");
        trainer.CaptureMinion(wild);
        trainer.CaptureMinion(Data("Pebblet"));
        Assert.Equal("Emberkit", trainer.MainMinion.minionName);
        // The team keeps its own copy, not the captured object.
        Assert.NotSame(wild, trainer.MainMinion);
        trainer.HealAll();
        // HealAll sets every minion's health to its maxHealth of 40.
        Assert.All(trainer.Minions, m => Assert.Equal(40, m.health));
        trainer.RemoveAllMinions();
        Assert.Empty(trainer.Minions);
    }

    [Fact]
    public void StoryFlagsDefaultSetAndOverwrite()
    {
        var story = new StoryData();
        Assert.False(story.GetBool("metKing"));
        // An unknown key returns the default that was passed in.
        Assert.True(story.GetBool("metKing", true));
        story.SetBool("metKing", true);
        story.SetBool("wonCup", false);
        Assert.True(story.GetBool("metKing"));
        story.SetBool("metKing", false);
        Assert.False(story.GetBool("metKing", true));
        // Overwriting metKing adds no second entry, so the two keys give two entries.
        Assert.Equal(2, story.boolObjects.Count);
    }

    [Fact]
    public void ChoiceDataPairsLabelsWithCallbacks()
    {
        Action<int> yes = i => { }, no = i => { };
        var choices = new ChoiceData("Yes", yes, "No", no, "Odd");
        // Arguments pair as label then callback, and the trailing "Odd" without a callback is
        // dropped.
        Assert.Equal(new[] { "Yes", "No" }, choices.Choices.Keys);
        Assert.Same(no, choices.Choices["No"]);
        Assert.Empty(new ChoiceData("Yes").Choices);
    }

    [Fact]
    public void RandomItemOfAnEmptyListThrows()
    {
        // An empty list throws IndexOutOfRangeException rather than returning a default.
        Assert.Throws<IndexOutOfRangeException>(() => new List<int>().RandomItem());
        Assert.Equal(7, new List<int> { 7 }.RandomItem());
    }
}
