using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CraftPlaceUsageInrementers : CraftPlace
{
    [Header("more options")]
    public string prefsKey;
    public CraftStorageData[] decrementers;
    public ProductIncrementer increment;
    protected Coroutine processCoroutine;

    public override void Init()
    {
        Load();
        base.Init();
        for (int i = 0; i < decrementers.Length; i++)
        {
            decrementers[i].Init(Save);
        }
        outputStorage.OnAddToProductList += OnChangeInputStorages;
        OnChangeInputStorages();
    }

    /// <summary>
    /// создавалка и управлялка корутины производства
    /// </summary>
    protected override void OnChangeInputStorages()
    {
        if (processCoroutine == null)
        {
            processCoroutine = StartCoroutine(cr_Process());
        }
    }
    /// <summary>
    /// жизненный цикл производства
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator cr_Process()
    {
        yield return null;
        processCoroutine = null;
    }

    /// <summary>
    /// можно ли производить?
    /// </summary>
    /// <returns></returns>
    protected bool CheckDecrementers()
    {
        for (int i = 0; i < decrementers.Length; i++)
        {
            if (!decrementers[i].GetPossibleToMove())
            {
                return false;
            }

        }
        return true;
    }

    /// <summary>
    /// набрали достаточно сырья для производства?
    /// </summary>
    /// <returns></returns>
    protected bool CheckEnoughDecrementers()
    {
        for (int i = 0; i < decrementers.Length; i++)
        {
            if (!decrementers[i].GetEnoughForCraft())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// сколько отнять/добавить \ сколько мы можем сделать того или иного ресурса в текущий момент
    /// </summary>
    /// <param name="isNeedAddToSummary">невозможность добавлять, например уменьшив стадо коров до минимума</param>
    protected void DoDecrementersTick(bool isNeedAddToSummary = true)
    {
        for (int i = 0; i < decrementers.Length; i++)
        {
            decrementers[i].Tick(isNeedAddToSummary);
        }
    }

    /// <summary>
    /// сколько мы действительно наработали
    /// </summary>
    protected void DoRemoveEnoughPart()
    {
        for (int i = 0; i < decrementers.Length; i++)
        {
            decrementers[i].RemoveEnoughPart();
        }
    }

    protected void Save()
    {
        for (int i = 0; i < decrementers.Length; i++)
        {
            decrementers[i].Save(prefsKey + i.ToString());
        }
    }

    protected void Load()
    {
        for (int i = 0; i < decrementers.Length; i++)
        {
            decrementers[i].Load(prefsKey + i.ToString());
        }
    }

}
