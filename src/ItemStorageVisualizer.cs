/*
 * Mirrors an ItemStorage's product list in the scene each time the storage raises
 * OnProductListChange. Awake looks up the storage on this GameObject or, failing that, on its
 * children, before OnEnable subscribes. SetItems lets the first product choose between full fill
 * planes that take its material and one prefab per visualize point. It also updates an optional
 * percent text, an optional not-empty marker and an optional animal corral.
 */
using System.Collections.Generic;
using System.Linq;
using Farming;
using UnityEngine;

public class ItemStorageVisualizer : MonoBehaviour
{
    private ItemStorage storage;
    [Header("Individual objects")]
    public Transform[] visualizePoints;
    /// <summary>
    /// Product types that get no prefab at a visualize point.
    /// </summary>
    public ProductType[] typesStopVisualize;
    [Header("fill all place objects")]
    public Transform fillingPlanesRoot;
    [Header("objects percents")]
    public TextMesh fillAmountTextMesh;
    public GameObject objectToActivateIsNotEmptyStorage;
    /// <summary>
    /// Divisor for the percent text, so the text shows the mean over this many leading slots, with
    /// missing slots counting as zero.
    /// </summary>
    public int countObjectsToPercentage = 1;
    [Header("animal corral")]
    public AnimalSpawner animalCorral;

    private void Awake()
    {
        storage = GetComponent<ItemStorage>();
        if (!storage)
        {
            storage = GetComponentInChildren<ItemStorage>();
        }
    }

    private void OnEnable()
    {
        storage.OnProductListChange += SetItems;
    }

    private void OnDisable()
    {
        storage.OnProductListChange -= SetItems;
    }

    /// <summary>
    /// Rebuilds every visual from products. When the first product's Product has isFillAllPlace,
    /// the filling planes take its fillMaterial and no per-point prefabs are created.
    /// </summary>
    private void SetItems(List<ProductAtStorage> products)
    {
        // для клеток нам необходимо проверить тип первого продукта, если он требует визуализации, то создаем, если нет, то нет
        bool isFillAllPlace = false;

        // если находится нужный слот
        if (products.Count > 0)
        {
            Product product = ProductData.instance.GetProductByType(products[0].productType);
            isFillAllPlace = product.isFillAllPlace;

            if (isFillAllPlace && fillingPlanesRoot != null)
            {
                fillingPlanesRoot.gameObject.SetActive(true);

                MeshRenderer[] meshRenderers = fillingPlanesRoot.GetComponentsInChildren<MeshRenderer>();

                for (int i = 0; i < meshRenderers.Length; i++)
                {
                    meshRenderers[i].sharedMaterial = product.fillMaterial;
                }
            }
        }

        if (!isFillAllPlace && fillingPlanesRoot)
        {
            fillingPlanesRoot.gameObject.SetActive(false);
        }

        //Очищаем старые объекты
        for (int i = 0; i < visualizePoints.Length; i++)
        {
            if (visualizePoints[i].childCount > 0)
            {
                for (int j = visualizePoints[i].childCount - 1; j >=  0; j--)
                {
                    Destroy(visualizePoints[i].GetChild(j).gameObject);
                }
            }
        }

        //Создаем новые объекты для отображения предметов на машине
        for (int i = 0; i < visualizePoints.Length; i++)
        {
            //если данные в слоте есть
            //и если мы не в "клетках"
            //и если данный тип продукта не в списке исключений
            if (i < products.Count && !isFillAllPlace && !typesStopVisualize.Contains(products[i].productType) && !ProductData.instance.GetProductByType(products[i].productType).isFillAllPlace)
            {
                Instantiate(ProductData.instance.GetProductByType(products[i].productType).prefab,
                    visualizePoints[i].position, visualizePoints[i].rotation, visualizePoints[i]);
            }
        }

        //текстовый объект
        if (fillAmountTextMesh != null)
        {
            float percents = 0;
            if (products.Count > 0)
            {
                // Example: with a value of 2 and products at 0.5 and 1.0 the result is 0.75, shown
                // as 75%; with a single product at 0.5 it is 0.25.
                for (int i = 0; i < countObjectsToPercentage; i++)
                {
                    if (products.Count > i && products[i] != null)
                    {
                        percents += products[i].percents;
                    }
                }
                percents /= countObjectsToPercentage;
            }
            SetActivePercentsObject(percents > 0);
            fillAmountTextMesh.text = StringParser.GetPercentString(percents * 100) + "%";
        }

        //объект животных
        if (animalCorral != null)
        {
            // The corral capacity follows the product count, and its first AnimalData entry is
            // replaced or created from the first product. Init and Spawn still run for an empty
            // list, with countMax set to zero.
            animalCorral.countMax = products.Count;
            if (products.Count > 0)
            {
                var product = ProductData.instance.GetProductByType(products[0].productType);
                AnimalSpawner.AnimalData animalData = new AnimalSpawner.AnimalData
                {
                    count = products.Count,
                    prefab = product.prefab
                };
                if (animalCorral.listAnimalData.Count > 0)
                {
                    animalCorral.listAnimalData[0] = animalData;
                }
                else
                {
                    animalCorral.listAnimalData.Add(animalData);
                }
            }
            animalCorral.Init();
            animalCorral.Spawn();
        }


    }

    /// <summary>
    /// Toggles the optional marker; a null marker is simply skipped.
    /// </summary>
    private void SetActivePercentsObject(bool value)
    {
        // нет смысла отображать мясные стружки, например, если количество их равно 0
        if (objectToActivateIsNotEmptyStorage != null)
        {
            objectToActivateIsNotEmptyStorage.SetActive(value);
        }
    }
}
