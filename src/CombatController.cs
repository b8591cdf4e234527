/*
 * Runs a turn-based battle between two ICombatant sides, each shown through a Minion in the scene.
 * InitialiseCombat loads each side's current minion, picks a random side to start and subscribes
 * to that side's events. Each handler resolves an attack, swap, run or capture, then either passes
 * the turn through SwapCurrentCombatant or ends combat. Handlers are attached only to the side
 * holding the turn. leftMinion and rightMinion hold copies of the combatants' data, so health
 * changes stay on those copies unless written back.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatController : MonoBehaviour
{
    /// <summary>
    /// Raised at the start of EndCombat, before either side finishes.
    /// </summary>
    public System.Action OnCombatEnd;
    public PlayerCombatControls PlayerCombatControls
    {
        get { return playerCombatControls; }
    }

    [SerializeField] private Minion leftMinion;
    [SerializeField] private Minion rightMinion;
    [SerializeField] private PlayerCombatControls playerCombatControls;
    [SerializeField] private GameObject combatGO;
    [SerializeField] private Text playerHealthText;
    [SerializeField] private Text playerName;
    [SerializeField] private Text aiName;
    [SerializeField] private Text aiHealthText;
    [SerializeField] private UIMinionNameplate leftNameplate;
    [SerializeField] private UIMinionNameplate rightNameplate;
    private ICombatant leftCombatant;
    private ICombatant rightCombatant;
    /// <summary>
    /// Always refers to leftCombatant or rightCombatant. The Get* helpers compare it with
    /// leftCombatant to pick sides.
    /// </summary>
    private ICombatant currentCombatant;

    public void InitialiseCombat(ICombatant leftCombatant, ICombatant rightCombatant)
    {

        Debug.LogFormat("Initialising combat with automatic selection. Left Combatant: {0}. Right Combatant: {1}",
            leftCombatant.ToString(), rightCombatant.ToString());

        this.leftCombatant = leftCombatant;
        this.rightCombatant = rightCombatant;

        // Initialise Data:
        leftMinion.SetFrom(leftCombatant.GetMinionData(leftCombatant.GetCurrentMinionIndex()));
        rightMinion.SetFrom(rightCombatant.GetMinionData(rightCombatant.GetCurrentMinionIndex()));
        // The nameplate fill is health as a 0–1 fraction of max health, so 30 of 60 gives 0.5.
        leftNameplate.Initialise(leftMinion.Data.minionName, leftMinion.Data.level, Mathf.InverseLerp(0, leftMinion.Data.maxHealth, leftMinion.Data.health));
        rightNameplate.Initialise(rightMinion.Data.minionName, rightMinion.Data.level, Mathf.InverseLerp(0, rightMinion.Data.maxHealth, rightMinion.Data.health));

        this.combatGO.SetActive(true);


        this.PlayerCombatControls.abilityListView.Hide();
        this.PlayerCombatControls.cardListView.Hide();



        // The first side must be set before subscribing, because ListenToCombatantEvents starts
        // that side's turn.
        this.currentCombatant = SelectInitialCombatant();
        ListenToCombatantEvents(currentCombatant);

        Cursor.lockState = CursorLockMode.None;

    }

    private ICombatant SelectInitialCombatant()
    {
        // Integer Random.Range excludes its maximum, so this returns 0 or 1, a coin flip.
        return Random.Range(0, 2) == 0 ? leftCombatant : rightCombatant;
    }

    private void ListenToCombatantEvents(ICombatant combatant)
    {
        combatant.OnAttack += this.HandleCombatantAttack;
        combatant.OnSwap += this.HandleCombatantSwap;
        combatant.OnRun += this.HandleCombatantRun;
        combatant.OnCapture += this.HandleCombatantCapture;
        // DoTurn is called on currentCombatant, not on the parameter, so callers set
        // currentCombatant first. An AI side may raise its event at once inside this call, which
        // runs a handler before this method returns.
        this.currentCombatant.DoTurn();
    }

    /// <summary>
    /// Lets both sides finish (rewards), restores the pick lists, hides the arena and locks the
    /// cursor again for exploration.
    /// </summary>
    private void EndCombat()
    {
        Debug.Log("Ending combat.");
        if (OnCombatEnd != null)
        {
            OnCombatEnd();
        }
        // Finish lets each side apply end-of-battle effects, such as the player side's experience
        // gains. ClearEvents then drops every handler, including those of the side that held the
        // turn.
        leftCombatant.Finish();
        rightCombatant.Finish();
        leftCombatant.ClearEvents();
        rightCombatant.ClearEvents();
        this.playerCombatControls.cardListView.gameObject.SetActive(true);
        this.playerCombatControls.abilityListView.gameObject.SetActive(true);
        this.combatGO.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
    }

    private void SwapCurrentCombatant()
    {
        Debug.Log("Turn ended, changing combatant.");
        // Handlers are removed from the outgoing side before the turn moves, so that side's later
        // events are not handled.
        this.currentCombatant.OnAttack -= this.HandleCombatantAttack;
        this.currentCombatant.OnSwap -= this.HandleCombatantSwap;
        this.currentCombatant.OnRun -= this.HandleCombatantRun;
        this.currentCombatant.OnCapture -= this.HandleCombatantCapture;

        this.currentCombatant = GetOtherCombatant();
        // After the switch this is the incoming side's minion. If its health is 0 or below, combat
        // ends instead of its turn starting.
        if (GetCurrentMinion().Data.health > 0)
        {
            ListenToCombatantEvents(currentCombatant);
        }
        else
        {
            EndCombat();
        }
    }

    private bool IsLeft()
    {
        return currentCombatant == this.leftCombatant;
    }

    private Minion GetCurrentMinion()
    {
        return currentCombatant == leftCombatant ? leftMinion : rightMinion;
    }

    private Minion GetOtherMinion()
    {
        return currentCombatant != leftCombatant ? leftMinion : rightMinion;
    }
    private ICombatant GetOtherCombatant()
    {
        return currentCombatant != leftCombatant ? leftCombatant : rightCombatant;
    }

    private void HandleCombatantCapture()
    {
        Debug.Log("Combatant: " + this.currentCombatant.ToString() + " is attempting to capture: " + GetOtherMinion().ToString());
        Minion other = GetOtherMinion();
        // Capture works only below half of max health. With max 40, health 19 succeeds and 20 does
        // not; a failed attempt passes the turn.
        if (other.Data.health < other.Data.maxHealth * 0.5f)
        {

            this.currentCombatant.CaptureMinion(other.Data);
            EndCombat();
        }
        else
        {
            SwapCurrentCombatant();
        }
    }
    private void HandleCombatantAttack(int abilityIndex)
    {
        Debug.Log("Minion: " + this.GetCurrentMinion().ToString() + " is attacking with ability index: " + abilityIndex);
        if (GetCurrentMinion().Data.abilities.Count == 0)
        {
            Debug.LogError(GetCurrentMinion().name + " doesn't have any abilities. Please update the data. Combat will continue.");
            this.SwapCurrentCombatant();
        }
        else
        {

            // The chosen index selects an entry of learnedAbilities, and that entry is the
            // database id. Both sides look it up through the player's ability service.
            var ability = this.playerCombatControls.abilityDataService.GetAbility(GetCurrentMinion().Data.learnedAbilities[abilityIndex]);
            // The callback refreshes both nameplates after the damage lands, then passes the turn.
            // Each ability shown invokes it at most once.
            ability.abilityPrefab.Execute(this.GetCurrentMinion(), GetOtherMinion(), () =>
            {
                leftNameplate.Initialise(leftMinion.Data.minionName, leftMinion.Data.level, Mathf.InverseLerp(0, leftMinion.Data.maxHealth, leftMinion.Data.health));
                rightNameplate.Initialise(rightMinion.Data.minionName, rightMinion.Data.level, Mathf.InverseLerp(0, rightMinion.Data.maxHealth, rightMinion.Data.health));
                this.SwapCurrentCombatant();
            });
        }
    }

    private void HandleCombatantRun(bool obj)
    {
        // Random.Range(0, 7) gives 0–6, so 3 of 7 rolls (about 43%) end combat. The bool from the
        // event is not used.
        if (Random.Range(0, 7) < 3)
        {
            EndCombat();
        }
        else
        {
            SwapCurrentCombatant();
        }
    }

    private void HandleCombatantSwap(int index)
    {
        // Picking the minion already in play keeps the turn: the same side acts again.
        if (this.currentCombatant.GetCurrentMinionIndex() == index)
        {
            this.currentCombatant.DoTurn();
            return;

        }

        // The player swapped minions! Store their health to serialised data first.
        this.currentCombatant.GetMinionData(this.currentCombatant.GetCurrentMinionIndex()).health = this.GetCurrentMinion().Data.health;
        // The index changes first, so the next line loads the newly chosen minion into the scene
        // Minion. The swap then spends the turn.
        this.currentCombatant.SetCurrentIndex(index);
        this.GetCurrentMinion().SetFrom(currentCombatant.GetMinionData(currentCombatant.GetCurrentMinionIndex()));
        SwapCurrentCombatant();
    }

    private void Update()
    {
        // Labels are refreshed every frame from the scene minions' copies, with left shown as the
        // player and right as the AI.
        playerName.text = leftMinion.Data.minionName;
        aiName.text = rightMinion.Data.minionName;
        playerHealthText.text = "HP: " + leftMinion.Data.health;
        aiHealthText.text = "HP: " + rightMinion.Data.health;
    }
}
