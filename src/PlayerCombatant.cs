/*
 * Player side of a battle, turning button clicks and list picks into ICombatant events. Attack and
 * swap first open a list and raise their event only once an entry is picked; capture and run raise
 * theirs at once. Each action disables the buttons and removes the listeners, so a turn yields one
 * action. Indices of minions that attacked are recorded and rewarded in Finish.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCombatant : ICombatant
{
    public PlayerCombatant(Trainer player, PlayerCombatControls controls, int currentIndex = 0)
    {
        this.player = player;
        this.controls = controls;
        this.currentIndex = currentIndex;
        this.experienceIndices.Clear();

    }

    public bool CanCapture
    {
        // Always false, though the capture button still raises OnCapture.
        get { return false; }

    }

    public event System.Action<bool> OnRun;
    public event System.Action<int> OnSwap;
    public event System.Action<int> OnAttack;
    public event System.Action OnCapture;

    private Trainer player;
    private PlayerCombatControls controls;
    private int currentIndex;
    private List<int> experienceIndices = new List<int>();

    public void ClearEvents()
    {
        this.OnRun = null;
        this.OnSwap = null;
        this.OnAttack = null;
        this.OnCapture = null;
    }

    public int GetCurrentMinionIndex()
    {
        return this.currentIndex;
    }
    public void MoveNextIndex()
    {
        this.currentIndex += 1;
    }

    public void SetCurrentIndex(int index)
    {
        this.currentIndex = index;
    }
    public MinionData GetMinionData(int index)
    {
        return this.player.Minions[index];
    }

    public List<MinionData> Minions()
    {
        return player.Minions;
    }
    /// <summary>
    /// True once the index is at or past the end of the list, for example index 3 with 3 minions.
    /// </summary>
    public bool HasNext() { return this.currentIndex >= this.player.Minions.Count; }
    public void CaptureMinion(MinionData data)
    {
        this.player.CaptureMinion(data);
    }
    public void DoTurn()
    {
        // Old listeners are removed before new ones are added, so each click fires once even when
        // a turn is handed back.
        this.controls.UnlistenAll();
        this.controls.SetInteractable(true);
        this.controls.ListenAll(this.AttackClicked, this.CaptureClicked, this.RunClicked, this.SwapClicked);
    }

    private void AttackClicked()
    {
        controls.abilityListView.Show(GetMinionData(GetCurrentMinionIndex()), this.controls.abilityDataService);
        // Reassigned on each click, which replaces any earlier callback.
        controls.abilityListView.OnAbilitySelected = this.AttackSelected;
    }
    private void AttackSelected(int selectedAbilityIndex)
    {
        controls.abilityListView.Hide();
        this.controls.SetInteractable(false);
        // One entry is added per attack, so a minion that attacks twice is rewarded twice.
        this.experienceIndices.Add(currentIndex);
        if (this.OnAttack != null)
        {
            this.OnAttack(selectedAbilityIndex);
        }
        this.controls.UnlistenAll();
    }

    private void CaptureClicked()
    {
        this.controls.SetInteractable(false);
        if (this.OnCapture != null)
        {
            this.OnCapture();
        }
        this.controls.UnlistenAll();
    }

    private void RunClicked()
    {
        this.controls.SetInteractable(false);
        this.controls.UnlistenAll();
        if (this.OnRun != null)
        {
            // Random.Range(1, 3) gives 1 or 2, so the flag is true half the time.
            this.OnRun(Random.Range(1, 3) == 2);

        }



    }

    private void SwapClicked()
    {
        this.controls.cardListView.Show(this.player.Minions, true);
        this.controls.cardListView.OnMinionSelected = this.OnMinionSwapped;
    }

    private void OnMinionSwapped(int minionSwapIndex, UIMinionCardView cardView)
    {
        this.controls.SetInteractable(false);
        // Listeners are cleared before the event is raised, so a turn given back keeps its own.
        this.controls.UnlistenAll();
        if (this.OnSwap != null)
        {
            this.OnSwap(minionSwapIndex);
        }
    }

    public void Finish()
    {
        this.controls.UnlistenAll();

        foreach (int index in this.experienceIndices)
        {
            // Each recorded minion gains 2 experience, then Evolve is called on it with the minion
            // database.
            this.player.Minions[index].AddExperience(2);
            this.player.Minions[index].Evolve(this.controls.minionDataService.Database);
        }

        // Cleared so that the next battle starts with no pending rewards.
        this.experienceIndices.Clear();
    }
}
