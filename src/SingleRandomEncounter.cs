/*
 * AI side holding a single wild minion. DoTurn raises OnAttack with ability index 0 straight away,
 * so while the controller is subscribed it attacks on every turn, inside the controller's own
 * call. Index, swap and capture calls have no effect: the index is always 0, every index returns
 * the same data and CaptureMinion does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// A 'Meandering Mushroom' encounter.
/// The basic idea is the Ai will always use the same ability for whatever minion is encountered. 
/// </summary>
public class SingleRandomEncounter : ICombatant
{
    private MinionData singleMinion;
    /// <summary>
    /// A one-element list, so Minions() has the same shape as the player side's list.
    /// </summary>
    private List<MinionData> data = new List<MinionData>();

    public SingleRandomEncounter(MinionData singleMinion)
    {
        this.singleMinion = singleMinion;
        this.data.Add(singleMinion);
    }
    public bool CanCapture { get { return true; } }
    public event System.Action<bool> OnRun;
    public event System.Action<int> OnSwap;
    public event System.Action<int> OnAttack;
    public event System.Action OnCapture;

    public void CaptureMinion(MinionData data)
    {
    }

    public void ClearEvents()
    {
        this.OnRun = null;
        this.OnSwap = null;
        this.OnAttack = null;
        this.OnCapture = null;
    }

    public void DoTurn()
    {
        Debug.Log("Single random encounter DoTurn");
        // With no handlers subscribed, the turn does nothing.
        if (this.OnAttack != null)
        {
            this.OnAttack(0);
        }
    }

    public void Finish()
    {

    }

        public int GetCurrentMinionIndex()
    {
        return 0;
    }

    public MinionData GetMinionData(int index)
    {
        return this.singleMinion;
    }

    public bool HasNext()
    {
        // There is never a further minion to bring in.
        return false;
    }

    public List<MinionData> Minions()
    {
        return this.data;
    }

    public void MoveNextIndex()
    {

    }

    public void SetCurrentIndex(int index)
    {
    }
}
