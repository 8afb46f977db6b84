using System.Collections.Generic;
using UnityEngine;
using Farming;

public class FoodMaker : MonoBehaviour
{
    public ItemStorage storage;

    private string cowFoodMessage = "Warning! Proportion of hay to silage must be 2:1.";
    private string pigFoodMessage = "Warning! Proportion of fodder to silage must be 1:1.";

    private void Awake()
    {
        storage.OnProductListChange += OnProductListChange;
    }

    /// <summary>
    /// при изменении состава корзины
    /// </summary>
    private void OnProductListChange(List<ProductAtStorage> products)
    {
        //если в корзине есть силос и 2 с.бала, то заменям их на еду
        if (storage.Contains(x => x.productType == ProductType.Silos) && storage.GetProductCountByType(ProductType.Bale) == 2)
        {
            storage.RemoveAllProducts();
            storage.AddProduct(ProductType.CowsFood, 1);
        }
        //если в корзине есть силос и 1 корм, то заменям их на еду
        else if (storage.Contains(x => x.productType == ProductType.Silos) && storage.GetProductCountByType(ProductType.PigsFood) == 1)
        {
            storage.RemoveAllProducts();
            storage.AddProduct(ProductType.PigsFoodComplete, 1);
        }
    }

	public bool IsCanUploadToStorage(ProductType type)
    {
        bool canUpload = false;

        //если в корзине уже есть еда, то больше ничего в корзину нельзя положить
        if (storage.Contains(x => x.productType == ProductType.CowsFood || x.productType == ProductType.PigsFoodComplete))
        {
            return false;
        }

        string errorMessage = string.Empty;

        //изменяем логику - силос с баллами и кормом не могут лежать в корзине одновременно
        if (type == ProductType.Silos)
        {
            //положить силос в корзину можно только если там его нет
            canUpload = !storage.Contains(x => x.productType == ProductType.Silos, true);

            if (!canUpload)
            {
                errorMessage = cowFoodMessage;
            }
        }
        else if (type == ProductType.Bale)
        {
            //положить с.бал в корзину нельзя если там уже 2 с.бала, иначе смотрим дальше
            canUpload = storage.GetProductCountByType(ProductType.Bale) < 2;
            if (!canUpload)
            {
                errorMessage = cowFoodMessage;
            }

            if (canUpload)
            {
                //положить с.бал в корзину нельзя если там уже лежит корм
                canUpload = canUpload && !storage.Contains(x => x.productType == ProductType.PigsFood);
                if (!canUpload)
                {
                    errorMessage = pigFoodMessage;
                }
            }
        }
        else if(type == ProductType.PigsFood)
        {
            //положить корм в корзину можно только если там его нет иначе смотрим дальше
            canUpload = storage.GetProductCountByType(ProductType.PigsFood) < 1;
            if (!canUpload)
            {
                errorMessage = pigFoodMessage;
            }

            if (canUpload)
            {
                //положить корм в корзину нельзя если там уже лежит с.бал
                canUpload = canUpload && !storage.Contains(x => x.productType == ProductType.Bale);
                if(!canUpload)
                {
                    errorMessage = cowFoodMessage;
                }
            }
        }

        if(!canUpload)
        {
            (Farming.MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG(errorMessage);
        }

        return canUpload;
    }

}
