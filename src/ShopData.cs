/*
 * Base category source that yields no categories; subclasses return their own arrays.
 */
using UnityEngine;

public class ShopData : MonoBehaviour
{
    public virtual void GetData(out ShopCategoryData[] data)
    {
        data = new ShopCategoryData[0];
    }
}
