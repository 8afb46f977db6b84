/*
 * Scene-wide product registry, reached through the static instance set in Awake. It finds products
 * by type. It saves or loads each product's boughtAmount in PlayerPrefs when the vehicle data
 * controller raises its save and load events.
 */
using UnityEngine;
using System.Linq;

public class ProductData : MonoBehaviour
{
    #region Singleton pattern
    public static ProductData instance;
    #endregion

    #region Fields/Properties Inspector
    [SerializeField]
    private VehicleDataController vehicleDataController;
    [SerializeField]
    [OneLine.OneLine(Header = OneLine.LineHeader.Short)]
    [OneLine.HideLabel]
    private Product[] products;
    #endregion

    #region Monobehaviour
    private void Awake()
    {
        instance = this;
        vehicleDataController.OnSave += SaveData;
        vehicleDataController.OnLoad += LoadData;
    }
    #endregion

    public Product GetProductByType(ProductType type)
    {
        // Returns the first match, or null when no product has that type.
        return products.FirstOrDefault(x => x.productType == type);
    }

    public void SaveData()
    {
        for (int i = 0; i < products.Length; i++)
        {
            // Keys use the array position, for example "product0boughtAmount", so saved counts
            // follow the order of the products array.
            PlayerPrefs.SetInt("product" + i + "boughtAmount", products[i].boughtAmount);
        }
    }

    public void LoadData()
    {
        for (int i = 0; i < products.Length; i++)
        {
            products[i].boughtAmount = PlayerPrefs.GetInt("product" + i + "boughtAmount");
        }
    }
}
