/*
 * Init adds count single units of type to the ItemStorage on the same object, one AddProduct call
 * each.
 */
using Farming;
using UnityEngine;

public class FillStorageAtFirstRun : MonoBehaviour
{
    public ProductType type;
    public int count;
    public void Init()
    {
        var storage = GetComponent<ItemStorage>();
        for (int i = 0; i < count; i++)
        {
            storage.AddProduct(type, 1);
        }
    }
}
