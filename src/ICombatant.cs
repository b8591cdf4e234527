/*
 * Declares a battle participant: its choices arrive through the run, swap, attack and capture
 * events, and its minions are reached by index through a current-index cursor.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ICombatant
{
    event System.Action<bool> OnRun;
    event System.Action<int> OnSwap;
    event System.Action<int> OnAttack;
    event System.Action OnCapture;

    void ClearEvents();
    bool CanCapture { get; }
    int GetCurrentMinionIndex();
    void MoveNextIndex();
    void SetCurrentIndex(int index);
    MinionData GetMinionData(int index);
    List<MinionData> Minions();
    bool HasNext();
    void CaptureMinion(MinionData data);
    void DoTurn();
    void Finish();
}
