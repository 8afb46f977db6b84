/*
 * Pairs one ProductIncrementer with a craft threshold, so a craft place can test, consume and
 * persist the amount that incrementer has moved.
 */
using System;
using UnityEngine;

[Serializable]
public class CraftStorageData
{
    [SerializeField]
    private ProductIncrementer incrementer;
    [SerializeField]
    private float enoughForCraft;

    public void Init(Action OnMove)
    {
        incrementer.OnMove += OnMove;
    }

    public bool GetEnoughForCraft()
    {
        // The threshold is compared by the sign of the move: with -0.1 per move and an
        // enoughForCraft of -0.5, five moves reach -0.5 and return true. A move amount of zero
        // never counts as enough.
        if (incrementer.moveProductAmount > 0)
        { return incrementer.summaryMoveProductAmount >= enoughForCraft; }
        else if (incrementer.moveProductAmount < 0)
        { return incrementer.summaryMoveProductAmount <= enoughForCraft; }
        else return false;
    }

    public bool GetPossibleToMove()
    {
        return incrementer.GetPossibleToMove();
    }

    public void RemoveEnoughPart()
    {
        // Subtracting the threshold keeps any excess: -0.6 minus -0.5 leaves -0.1.
        incrementer.summaryMoveProductAmount -= enoughForCraft;
    }

    public void Tick(bool isNeedAddToSummary = true)
    {
        incrementer.Tick(isNeedAddToSummary);
    }

    public void Save(string prefKey)
    {
        incrementer.Save(prefKey);
    }

    public void Load(string prefKey)
    {
        incrementer.Load(prefKey);
    }

}
