using System;
using UnityEngine;

public class CraftPlace : MonoBehaviour
{
    [Header("Storages")]
    /// <summary>
    /// будем искать необходимые предметы в этих складах
    /// </summary>
    [SerializeField]
    protected ItemStorage[] inputStorages;
    /// <summary>
    /// сюда будем добавлять крафченый продукт
    /// </summary>
    [SerializeField]
    protected ItemStorage outputStorage;
    [Header("Rules")]
    /// <summary>
    /// тут перечень правил превращения
    /// </summary>
    [SerializeField]
    protected Recipe[] recipes;

    public virtual void Init()
    {
        for (int i = 0; i < inputStorages.Length; i++)
        {
            inputStorages[i].OnAddToProductList += OnChangeInputStorages;
        }
    }

    protected virtual void OnChangeInputStorages()
    {
        
    }

    /// <summary>
    /// найти предмет в складах
    /// </summary>
    /// <param name="inputStorages"></param>
    /// <param name="productType"></param>
    /// <param name="isNeedFullObject">искать только полные предметы?</param>
    /// <returns>true - если есть предметы</returns>
    protected bool FindItemInStorages(ItemStorage[] inputStorages, ProductType productType, bool isNeedFullObject = true)
    {
        for (int i = 0; i < inputStorages.Length; i++)
        {
            if (inputStorages[i].Contains(x => x.productType == productType, isNeedFullObject))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// удаляет предмет из первого попавшегося склада (без учета заполненности!)
    /// </summary>
    /// <param name="inputStorages"></param>
    /// <param name="productType"></param>
    protected void RemoveItemFromStorage(ItemStorage[] inputStorages, ProductType productType)
    {
        for (int i = 0; i < inputStorages.Length; i++)
        {
            if (inputStorages[i].Contains(x => x.productType == productType))
            {
                inputStorages[i].RemoveProductByType(productType);
                break;
            }
        }
    }

    protected void AddItemToStorage(ItemStorage[] inputStorages, ProductType productType, float amount)
    {
        for (int i = 0; i < inputStorages.Length; i++)
        {
            if (inputStorages[i].Contains(x => x.productType == productType))
            {
                inputStorages[i].AddProduct(productType, amount);
                break;
            }
        }
    }

    protected int GetCountOfItemByType(ItemStorage[] inputStorages, ProductType productType)
    {
        int count = 0;
        for (int i = 0; i < inputStorages.Length; i++)
        {
            for (int j = 0; j < inputStorages[i].GetProductCount(); j++)
            {
                if (inputStorages[i].GetProductAtStorageById(j).productType == productType)
                {
                    count++;
                }
            }
        }
        return count;
    }

}
