using Farming;
using UnityEngine;

public class CraftController : Controller
{
    /// <summary>
    /// инициализация производственных ресурсов
    /// </summary>
    public void Init()
    {
        CraftPlace[] allRecipes = GameObject.FindObjectsOfType<CraftPlace>();
        for (int i = 0; i < allRecipes.Length; i++)
        {
            allRecipes[i].Init();
        }
    }

}
