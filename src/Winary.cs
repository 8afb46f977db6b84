/*
 * A craft place that crafts whenever its input storages change, using the first recipe whose every
 * input product is found in the required amount. It runs at most one recipe per change. If the
 * output storage is full, a message is shown and nothing is consumed. Otherwise each input type is
 * removed through RemoveItemFromStorage, the output product is added and a completion message is
 * shown.
 */
using UnityEngine;
using Farming;

public class Winary : CraftPlace
{
    protected override void OnChangeInputStorages()
    {
        for (int i = 0; i < recipes.Length; i++)
        {
            //список для проверки существуют ли в хранилищах нужные продукты для крафта
            bool[] isHaves = new bool[recipes[i].inputProductDatas.Length];

            for (int j = 0; j < recipes[i].inputProductDatas.Length; j++)
            {
                //в каждом хранилище проверяем есть ли нужные продукты в нужном количестве
                if (FindItemInStorages(inputStorages, recipes[i].inputProductDatas[j].productType, true))
                {
                    isHaves[j] = true;
                }
                else
                {
                    Debug.Log("нет нужного предмета в хранилищах");
                    // Stopping here leaves the remaining flags false, so CheckAllIsHave rejects
                    // the recipe; a recipe with no inputs passes with an empty array.
                    break;
                }
            }

            //проверяем список на существование всех нужных продуктов в нужном количестве
            if (CheckAllIsHave(isHaves))
            {
                DoRecipe(recipes[i]);
                // Only the first craftable recipe runs; later recipes wait for the next input
                // change.
                break;
            }
        }
    }

    bool CheckAllIsHave(bool[] isHaves)
    {
        for (int i = 0; i < isHaves.Length; i++)
        {
            if (!isHaves[i])
                return false;           
        }
        return true;
    }

    void DoRecipe(Recipe recipe)
    {
        // The output counts as full only when its product count equals maxProductCount exactly.
        if (outputStorage.GetProductCount() == outputStorage.maxProductCount)
        {
            ScreenMessages screenMsg = MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages;
            screenMsg.Show_MSG("Output storage full");
        }
        else
        {
            for (int i = 0; i < recipe.inputProductDatas.Length; i++)
            {
                RemoveItemFromStorage(inputStorages, recipe.inputProductDatas[i].productType);
            }

            outputStorage.AddProduct(recipe.outputProductData.productType, recipe.outputProductData.amount);
            ScreenMessages screenMsg = MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages;
            screenMsg.Show_MSG("Wine fermentation is done!");
        }      
    }
}
