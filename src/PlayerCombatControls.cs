/*
 * Serializable bundle of the four battle buttons, the ability and minion-card pick lists and the
 * two data services, shared by CombatController and PlayerCombatant. Button listeners are set up
 * per turn. ListenAll adds one callback per button, so calling it twice without UnlistenAll makes
 * each click fire twice.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[System.Serializable]
public class PlayerCombatControls
{

    public Button attackButton, swapButton, captureButton, runButton;

    public UIAbilityListView abilityListView;
    public UIMinionCardListView cardListView;

    public AbilityDataService abilityDataService;
    public MinionDataService minionDataService;

    public void ListenAll(UnityAction attackClicked, UnityAction captureClicked, UnityAction runClicked, UnityAction swapClicked)
    {
        attackButton.onClick.AddListener(attackClicked);
        swapButton.onClick.AddListener(swapClicked);
        captureButton.onClick.AddListener(captureClicked);
        runButton.onClick.AddListener(runClicked);
    }

    public void UnlistenAll()
    {
        // RemoveAllListeners removes only listeners added at runtime, so any set in the Inspector
        // remain.
        this.attackButton.onClick.RemoveAllListeners();
        this.swapButton.onClick.RemoveAllListeners();
        this.captureButton.onClick.RemoveAllListeners();
        this.runButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// The default argument lets SetInteractable() enable all four buttons.
    /// </summary>
    public void SetInteractable(bool interactive = true)
    {
        this.attackButton.interactable = interactive;
        this.captureButton.interactable = interactive;
        this.runButton.interactable = interactive;
        this.swapButton.interactable = interactive;
    }
}
