/*
 * Adds count units of one product to a storage, with one AddProduct call per unit. With
 * isAddOnEnabled set, this repeats on every enable.
 */
using UnityEngine;

public class AddProductToStorage_ForTask : MonoBehaviour
{
    public ItemStorage targetSrotage;
    public ProductType productType;
    public int count;
    public bool isAddOnEnabled;

    void OnEnable()
    {
        if(isAddOnEnabled)
        {
            Add();
        }
    }

    public void Add()
    {
        for (int i = 0; i < count; i++)
        {
            targetSrotage.AddProduct(productType,1);
        }
    }
}
