/*
 * Drives battles from start to end through a Game harness. Each test starts play, seeds
 * UnityEngine.Random, runs scripted commands such as touch, click, key and wait, and then checks
 * the text that Show renders along with the trainer's and minions' data. Battle builds the common
 * start. Its optional before hook runs ahead of the seed, so setup that draws random numbers
 * cannot shift the coin flip that decides who moves first. Attack clicks Attack, picks the first
 * listed ability and waits, which the assertions treat as long enough for both the player's move
 * and the wild answer to finish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class BattleTests
{
    // Random.InitState seeds: the coin flip, and Run's outcome.
    const int PlayerFirst = 1, WildFirst = 0;
    /// <summary>
    /// These seeds are tied to the outcomes they are named for; any change to how many random
    /// numbers are drawn before the flip or the run check can make a seed give the other outcome.
    /// </summary>
    const int RunSucceeds = 1, RunFails = 0;

    static Game Battle(int seed = PlayerFirst, Action<Game> before = null)
    {
        var game = new Game().Play();
        before?.Invoke(game);
        Random.InitState(seed);
        game.Run("touch Player WildMinion");
        return game;
    }

    /// <summary>
    /// The wild minion sits on the right side, and edits to its Data act on the live battle, as the
    /// capture and faint tests rely on.
    /// </summary>
    static MinionData Wild(Game game) => game.Get<Minion>("RightMinion").Data;

    static void Attack(Game game) => game.Run("click Attack", "click AbilityView(Clone) 1", "wait 4");

    /// <summary>
    /// Gives the trainer a second minion, Pebblet, shown as the second inventory card, which the
    /// swap tests reach with MinionCard(Clone) 2.
    /// </summary>
    static void AddPebblet(Game game) => game.Trainer.CaptureMinion(UnityEngine.Object.FindObjectOfType<MinionDataService>().GetMinion(3));

    [Fact]
    public void TouchingAWildMinionOpensTheArena()
    {
        using var game = Battle();
        var screen = game.Show();
        Assert.Contains("  LeftNameplate\n    Name \"Voltpup\"\n    Level \"5\"\n", screen);
        Assert.Contains("  RightNameplate\n    Name \"Emberkit\"\n    Level \"3\"\n", screen);
        Assert.Contains("  PlayerHP \"HP: 30\"\n  AIName \"Emberkit\"\n  AIHP \"HP: 25\"\n  Attack [button]\n", screen);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        // With the wild side first, the player is hit before any input, taking the same 4 damage
        // from Ember: 30 - 4 = 26.
        using var wildFirst = Battle(WildFirst);
        wildFirst.Run("wait 4");
        Assert.Contains("PlayerHP \"HP: 26\"", wildFirst.Show());
    }

    [Fact]
    public void AttackListsAbilitiesDealsDamageAndTheWildMinionAnswers()
    {
        using var game = Battle();
        game.Run("click Attack");
        Assert.Contains("AbilityList\n  AbilityView(Clone) [button]\n    Label \"Tackle\"\n  AbilityView(Clone) [button]\n    Label \"Spark\"\n", game.Show());
        game.Run("click AbilityView(Clone) 1");
        // The button stays off while the move plays out, so no second move can be chosen before
        // the wild minion's answer.
        Assert.Contains("Attack [button off]", game.Show());
        game.Run("wait 4");
        var screen = game.Show();
        // Tackle: 6 - 2 = 4, plus half for the None secondary type: 6, less defense 2 again: 4.
        Assert.Contains("AIHP \"HP: 21\"", screen);
        // 0.84 is 21 / 25, the health left after the hit as a share of the maximum.
        Assert.Contains("  RightNameplate\n    Name \"Emberkit\"\n    Level \"3\"\n    Health x0.84\n", screen);
        // Ember answers: 5 * 2 - 3 = 7, less defense 3 again: 4.
        Assert.Contains("PlayerHP \"HP: 26\"", screen);
        Assert.Contains("Attack [button]", screen);
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(1, 2)]
    [InlineData(2, 2)]
    [InlineData(3, 8)]
    [InlineData(4, 8)]
    public void EachAbilityAnimatesThenDealsItsDamageOnce(int abilityId, int damage)
    {
        using var game = Battle();
        var caster = game.Get<Minion>("LeftMinion");
        var target = game.Get<Minion>("RightMinion");
        caster.Data.attack = 6;
        target.Data.defense = 2;
        // Attack, defense and both target types are fixed, so each row's damage depends only on
        // the ability; expected health is 25 less that damage.
        target.Data.types.primary = target.Data.types.secondary = Types.Psychic;
        int finished = 0;
        var ability = UnityEngine.Object.FindObjectOfType<AbilityDataService>().GetAbility(abilityId);
        // The callback must not run while the animation plays, must run once it ends, and the
        // caster must be back at its StartPosition.
        ability.abilityPrefab.Execute(caster, target, () => finished++);
        Assert.Equal(0, finished);
        game.Run("wait 5");
        Assert.Equal(1, finished);
        Assert.Equal(25 - damage, target.Data.health);
        Assert.Equal(caster.StartPosition, caster.transform.position);
    }

    [Fact]
    public void AMinionWithNoAbilitiesSkipsItsTurn()
    {
        using var game = Battle();
        // With no abilities, the wild answer is skipped: health stays at 30 and the Attack button
        // comes back.
        Wild(game).abilities = new List<AbilityInformation>();
        Attack(game);
        Assert.Contains("PlayerHP \"HP: 30\"", game.Show());
        Assert.Contains("Attack [button]", game.Show());
    }

    [Fact]
    public void SwapStoresHealthAndUsesTheTurnButTheMinionInPlayKeepsIt()
    {
        using var game = Battle(PlayerFirst, AddPebblet);
        Attack(game);
        // Choosing the card of the minion already in play keeps the turn: Attack stays on and the
        // same two abilities are offered.
        game.Run("click Swap", "click MinionCard(Clone) 1");
        Assert.Contains("Attack [button]", game.Show());
        game.Run("click Attack");
        Assert.Equal(2, game.Count("AbilityView(Clone)"));

        // Swapping to Pebblet writes Voltpup's 26 health back to the trainer's list and passes the
        // turn, so the wild hit leaves Pebblet below 28.
        game.Run("click MinionCard(Clone) 2");
        Assert.Equal(26, game.Trainer.Minions[0].health);
        Assert.Contains("PlayerName \"Pebblet\"", game.Show());
        game.Run("wait 4");
        Assert.True(game.Get<Minion>("LeftMinion").Data.health < 28);
        Assert.Contains("Attack [button]", game.Show());
    }

    [Fact]
    public void ARightSideSwapStoresAndLoadsThatSidesOwnMinions()
    {
        using var game = new Game().Play();
        AddPebblet(game);
        var combat = UnityEngine.Object.FindObjectOfType<CombatController>();
        var wild = new SingleRandomEncounter(UnityEngine.Object.FindObjectOfType<MinionDataService>().GetMinion(2));
        Random.InitState(WildFirst);
        // The trainer goes on the right here; the asserts show the 5 health set on RightMinion
        // lands in Minions[1] once the right side swaps to Voltpup.
        combat.InitialiseCombat(wild, new PlayerCombatant(game.Trainer, combat.PlayerCombatControls, 1));
        game.Get<Minion>("RightMinion").Data.health = 5;
        game.Run("click Swap", "click MinionCard(Clone) 1");
        Assert.Equal((30, 5), (game.Trainer.Minions[0].health, game.Trainer.Minions[1].health));
        Assert.Contains("AIName \"Voltpup\"", game.Show());
    }

    [Fact]
    public void AfterABattleEndedOnThePlayersTurnAnInventoryCardPlaysNoTurn()
    {
        using var game = Battle(PlayerFirst, AddPebblet);
        // The battle ends on the player's turn by a successful Run; an inventory card picked
        // afterwards must change no minion's health.
        game.Run("click Swap", "click MinionCard(Clone) 2", "wait 4");
        Random.InitState(RunSucceeds);
        game.Run("click Run");
        var health = game.Trainer.Minions.ConvertAll(m => m.health);
        game.Run("key I", "click MinionCard(Clone) 2", "wait 4");
        Assert.Equal(health, game.Trainer.Minions.ConvertAll(m => m.health));
        Assert.DoesNotContain("Arena", game.Show());
    }

    [Fact]
    public void CaptureTakesAMinionBelowHalfHealthElseTheTurnPasses()
    {
        using var game = Battle();
        // Capture needs health below half the maximum: 30 of 60 is exactly half, so it fails and
        // the turn passes (30 - 4 = 26), while 29 succeeds and adds Emberkit as the second minion.
        Wild(game).maxHealth = 60;
        Wild(game).health = 30;
        game.Run("click Capture", "wait 4");
        Assert.Single(game.Trainer.Minions);
        Assert.Contains("PlayerHP \"HP: 26\"", game.Show());

        Wild(game).health = 29;
        game.Run("click Capture");
        Assert.Equal("Emberkit", game.Trainer.Minions[1].minionName);
        Assert.DoesNotContain("Arena", game.Show());
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void RunEndsTheBattleThreeTimesInSevenElseTheTurnPasses()
    {
        using var game = Battle();
        // A failed escape passes the turn, so the wild minion hits for 4.
        Random.InitState(RunFails);
        game.Run("click Run", "wait 4");
        Assert.Contains("PlayerHP \"HP: 26\"", game.Show());

        Random.InitState(RunSucceeds);
        game.Run("click Run");
        Assert.DoesNotContain("Arena", game.Show());
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void AFaintedSideEndsTheBattleAndTheAttackerGainsExperienceAndEvolves()
    {
        // Starting at 9 experience, the faint's reward takes the starter from level 5 to 6 with
        // experience back at 0, and it evolves to Voltwolf, sprite included.
        using var game = Battle(PlayerFirst, g => g.Trainer.Minions[0].experience = 9);
        Wild(game).health = 1;
        Attack(game);
        Assert.DoesNotContain("Arena", game.Show());
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        var starter = game.Trainer.Minions[0];
        Assert.Equal(6, starter.level);
        Assert.Equal(0, starter.experience);
        Assert.Equal("Voltwolf", starter.minionName);
        Assert.Equal("Voltwolf", starter.sprite.name);
        Assert.InRange(starter.attack, 7, 9);
    }
}
