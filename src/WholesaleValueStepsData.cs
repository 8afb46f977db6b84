/*
 * Holds a product's tendency flags, simulation steps and price keys. The steps and keys are
 * protected, so Unity's inspector serialization skips them, while BinaryFormatter, which writes
 * all fields, saves them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WholesaleValueStepsData
{
    public bool isUpTendention;
    public bool isDownTendention;

    protected WholesaleValueStep[] steps;
    protected List<WholesaleKeyframe> keys = new List<WholesaleKeyframe>();

    /// <summary>
    /// Stores the array itself, so later edits through either reference are shared.
    /// </summary>
    public void SetStep(WholesaleValueStep[] steps)
    {
        this.steps = steps;
    }

    public WholesaleValueStep[] GetSteps()
    {
        return steps;
    }

    public WholesaleValueStep GetFirstStep()
    {
        if(steps != null && steps.Length > 0)
        {
            return steps[0];
        }

        return null;
    }

    public void SetKeys(List<WholesaleKeyframe> keys)
    {
        this.keys = keys;
    }

    public List<WholesaleKeyframe> GetKeys()
    {
        return keys;
    }

    public void RemoveKey(int index)
    {
        // Indices at or beyond the count are ignored instead of throwing.
        if(index < keys.Count)
        {
            keys.RemoveAt(index);
        }
    }

    public void InitKeys()
    {
        keys = new List<WholesaleKeyframe>();
    }

    public bool IsHasKeys()
    {
        return keys != null && keys.Count > 0;
    }

    public WholesaleKeyframe GetKeyById(int id)
    {
        // Throws for an index outside the list, as List indexing does.
        return keys[id];
    }

    public int GetKeysCount()
    {
        return keys.Count;
    }

    public void AddKey(int value)
    {
        keys.Add(new WholesaleKeyframe() { value = value });
    }
}
