using System.Collections;
using System.Collections.Generic;
using Farming;
using UnityEngine;

/// <summary>
///  Производительница сырного и кефирного молока
/// </summary>
public class MilkFarm : CraftPlace
{
    /// <summary>
    /// сколько пищи потрачено
    /// </summary>
    private float curFoodSpend;
    /// <summary>
    /// кто отвечает за переработку сырья
    /// </summary>
    private Coroutine makeMilk;
    [Header("Chicken Farm")]
    /// <summary>
    /// как часто мы будем кормить коров
    /// </summary>
    public float timeToRemoveFood = 5;
    /// <summary>
    /// скорость кормления (столько еды шаг)
    /// </summary>
	public float foodRemoveAmount = 0.02f;
    /// <summary>
    /// сколько еды нужно скормить, чтобы добавить часть (обычно мл)
    /// </summary>
	public float foodToAddMilk = 0.1f;
    /// <summary>
    /// сколько получим молока от одной коровы (пропорционально foodToAddMilk)
    /// </summary>
	public float milkForCow = 0.03f;

    public override void Init()
    {
        Load();
        base.Init();
        outputStorage.OnAddToProductList += OnChangeInputStorages;
        OnChangeInputStorages();
    }

    // при добавлении продукта на склад с входными предметами будем проверять, можно ли теперь заработать на этом
    protected override void OnChangeInputStorages()
    {
        if (makeMilk == null && FindItemInStorages(inputStorages, ProductType.Cow) && FindItemInStorages(inputStorages, ProductType.CowsFood, false))
        {
            if (outputStorage.GetProductCount() < outputStorage.maxProductCount || outputStorage.GetProductAtStorageById(outputStorage.GetProductCount() - 1).percents < 1)
            {
                makeMilk = StartCoroutine(MakeMilk());
            }
        }
    }

    IEnumerator MakeMilk()
    {
        bool isNeedBrake = false;
        while (!isNeedBrake)
        {
            yield return new WaitForSeconds(timeToRemoveFood);

            if (FindItemInStorages(inputStorages, ProductType.Cow) && FindItemInStorages(inputStorages, ProductType.CowsFood, false))
            {
                if (outputStorage.GetProductCount() < outputStorage.maxProductCount || outputStorage.GetProductAtStorageById(outputStorage.GetProductCount() - 1).percents < 1)
                {
                    AddItemToStorage(inputStorages, ProductType.CowsFood, -foodRemoveAmount);
                    curFoodSpend += foodRemoveAmount;
                    if (curFoodSpend >= foodToAddMilk)
                    {
                        curFoodSpend -= foodToAddMilk;
                        outputStorage.AddProduct(ProductType.Milk, milkForCow * GetCountOfItemByType(inputStorages, ProductType.Cow));
                    }
                    Save();
                }
                else
                {
                    isNeedBrake = true;
                }
            }
            else
            {
                isNeedBrake = true;
            }
        }
        makeMilk = null;
    }

    [ContextMenu("Save")]
    void Save()
    {
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
        {
            PlayerPrefs.SetFloat("milkFarm_curFoodSpend", curFoodSpend);
        }
    }
    void Load()
    {
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
        {
            curFoodSpend = PlayerPrefs.GetFloat("milkFarm_curFoodSpend");
        }
        
    }



}
