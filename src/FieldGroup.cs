/*
 * Groups fields that are bought, saved and ticked together, passing each call on to every field;
 * Awake gives each field a back-reference to this group.
 */
using UnityEngine;


public class FieldGroup : MonoBehaviour
{
    [Header("Buy field")]
    public int GoldCost = 140000;
    public bool isPurchased;

    public Farming.Field[] fields;

    private void Awake()
    {
        foreach (var field in fields)
        {
            field.fieldGroup = this;
        }
    }

    public void Buy()
    {
        foreach (var field in fields)
        {
            field.Buy();
        }

        isPurchased = true;
    }

    public void Save()
    {
        foreach (var field in fields)
        {
            field.Save();
        }
    }


    /// <summary>
    /// Averages each field's local position, shifted by half its width along x and half its height
    /// along negative z, scaled by step over cellSizeCoef. A 10 by 6 field with step 1 and
    /// coefficient 1 adds (5, 0, -3). With no fields the division gives NaN.
    /// </summary>
    public Vector3 GetFieldCenter()
    {
        var center = new Vector3();

        foreach (var field in fields)
        {
            center += field.transform.localPosition + (Vector3.right * field.FieldWidth - Vector3.forward * field.FieldHeight) * field.step * 0.5f/ field.cellSizeCoef;
        }

        center /= fields.Length;

        return center;
    }

    public void UpdateActions()
    {
        foreach (var field in fields)
        {
            field.UpdateAcions();
        }
    }

    public void SaveConcretData()
    {
        foreach (var field in fields)
        {
            field.SaveFieldStageTime();
        }
    }

    public void LoadConcretData()
    {
        foreach (var field in fields)
        {
            field.LoadFieldStageTime();
        }
    }
}
