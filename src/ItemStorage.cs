/*
 * Holds up to maxProductCount product slots on a game object, each a ProductAtStorage whose
 * percents is its fill level, normally 0 to 1. A positive amount tops up the first part-filled
 * slot of its type and spills the overflow into one new slot. A negative amount drains one slot of
 * its type and reports how much was actually taken. MoveProduct chains the two: it drains one
 * storage, fills another with the amount taken, and returns what did not fit. Each change
 * re-applies the seed plant and asks a parent SomeOwner to recheck its button, and static rules
 * decide which product types a storage may accept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Linq;
using Farming;

public class ItemStorage : MonoBehaviour
{
    /// <summary>
    /// Selects both the acceptance rule in GetPossibilityToTake, unless concretProductTypes is
    /// filled, and which components CheckDeactivateRaycasts looks for.
    /// </summary>
    public StorageType storageType;
    /// <summary>
    /// When non-empty, this list alone decides acceptance and storageType's rule is ignored;
    /// unacceptableProductTypes can still veto entries in it.
    /// </summary>
    public ProductType[] concretProductTypes;
    /// <summary>
    /// Types listed here are refused by GetPossibilityToTake whatever the other settings say.
    /// </summary>
    public ProductType[] unacceptableProductTypes;
    /// <summary>
    /// Cap on the number of slots: AddNewProduct refuses a new slot once products.Count reaches it,
    /// and the save data and UI walk slot indices up to it.
    /// </summary>
    public int maxProductCount;

    /// <summary>
    /// Raised at the end of every AddProduct call, for drains as well as fills.
    /// </summary>
    public Action OnAddToProductList;
    /// <summary>
    /// Receives the live product list after each AddProduct call and after each removal, so a slot
    /// emptied inside AddProduct raises it twice.
    /// </summary>
    public Action<List<ProductAtStorage>> OnProductListChange;

    /// <summary>
    /// Each entry is one slot, and one product type can occupy several slots; only the first
    /// part-filled slot of a type is ever topped up.
    /// </summary>
    [SerializeField] private List<ProductAtStorage> products = new List<ProductAtStorage>();

    [Header("SomeInfo")]
    public bool isNeedUseConcreteDescription;
    public string description;
    /// <summary>
    /// ItemStorageUI shows these texts only when the matching flag is set; otherwise it builds the
    /// text from the parent object.
    /// </summary>
    public bool isNeedUseConcreteTitle;
    public string title;

    [Header("Marks")]
    public bool isStorageForVisualizeInMarks;

    #region Work with params
    /// <summary>
    /// Convenience overload that discards the amount left over.
    /// </summary>
    public void AddProduct(ProductType productType, float percents)
    {
        float remainder;
        AddProduct(ProductData.instance.GetProductByType(productType), percents, out remainder);
    }

    public void AddProduct(ProductType productType, float percents, out float remainder)
    {
        AddProduct(ProductData.instance.GetProductByType(productType), percents, out remainder);
    }

    /// <summary>
    /// A positive amount fills, while a negative or zero amount takes the drain path. In both paths
    /// remainder ends up as a positive amount or zero: for filling it is what did not fit, and for
    /// draining it is what was actually taken out.
    /// </summary>
    private void AddProduct(Product product, float percents, out float remainder)
    {
        List<ProductAtStorage> sameTypeProducts = new List<ProductAtStorage>();

        foreach (var item in this.products)
        {
            if (item.productType == product.productType)
            {
                sameTypeProducts.Add(item);
            }
        }

        if (percents > 0)
        {
            if (sameTypeProducts.Count > 0)
            {
                ProductAtStorage productNotFull = null;
                foreach (var item in sameTypeProducts)
                {
                    // Only slots below 1 can take more, so full slots of the same type are
                    // skipped.
                    if (item.percents < 1)
                    {
                        productNotFull = item;
                        break;
                    }
                }

                if (productNotFull != null)
                {
                    productNotFull.percents += percents;
                    // percents now holds the overflow, which is zero or negative when the slot
                    // absorbed everything. Example: a slot at 0.7 plus 0.5 reaches 1.2, so 0.2
                    // overflows and the slot is clamped to 1.
                    percents = productNotFull.percents - 1;

                    if (productNotFull.percents > 1)
                        productNotFull.percents = 1;
                }

                //нужно добавить сколько осталось
                if (percents > 0)
                {
                    // The whole overflow goes into a single new slot; with no free slot it comes
                    // back as remainder.
                    AddNewProduct(product.productType, percents, out remainder);
                }
                else
                {
                    remainder = 0;
                }
            }
            else
            {
                // No slot of this type yet, so the amount opens a new slot, or is returned whole
                // if the storage is full.
                AddNewProduct(product.productType, percents, out remainder);
            }
        }
        #region минус проценты
        else
        {
            if (sameTypeProducts.Count > 0)
            {
                ProductAtStorage productNotFull = null;
                foreach (var item in sameTypeProducts)
                {
                    // Any slot of the type at or below 1 qualifies, which in practice is the first
                    // one of the type.
                    if (item.percents <= 1)
                    {
                        productNotFull = item;
                        break;
                    }
                }

                if (productNotFull != null)
                {
                    productNotFull.percents += percents;
                    // Turns percents into the positive amount actually taken, drawing from this
                    // one slot only. Example: a slot at 0.3 drained by 0.5 goes to -0.2, so the
                    // amount taken is -0.2 + 0.5 = 0.3 and the slot is removed; a slot at 0.8
                    // drained by 0.5 keeps 0.3 and the amount taken is 0.5.
                    percents = productNotFull.percents <= 0 ? productNotFull.percents - percents : -percents;

                    if (productNotFull.percents <= 0)
                        RemoveConcreteProduct(productNotFull);
                }

                //нужно добавить сколько осталось
                if (percents < 0)
                {
                    // The value can only still be negative here when the slot's previous percents
                    // was below zero; the rest is then drawn by a fresh call.
                    AddProduct(product.productType, percents, out remainder);
                }
                else
                {
                    remainder = percents;
                }
            }
            else
            {
                // Nothing of this type to take, so nothing was taken.
                remainder = 0;
            }
        }
        #endregion

        if (OnProductListChange != null)
            OnProductListChange(this.products);

        if (OnAddToProductList != null)
            OnAddToProductList();
    }

    /// <summary>
    /// Opens one slot with count 1 without looking at existing slots, which LoadData relies on to
    /// restore each saved slot separately. Unlike AddProduct it raises no list events, so callers
    /// must announce the change themselves.
    /// </summary>
    public void AddNewProduct(ProductType productType, float percents, out float remainder)
    {
        if (products.Count < maxProductCount)
        {
            products.Add(new ProductAtStorage { productType = productType, count = 1, isCanMultyStorage = false, percents = percents });
            // A newly added seed or seedling type sets the plant on the parent part.
            SetPlantByType(productType);
            CheckDeactivateRaycasts();
            remainder = 0;
        }
        else
        {
            remainder = percents;
        }
    }

    /// <summary>
    /// Maps seed and seedling types to the matching Plant from FieldsController and passes it to
    /// SetPlant with the parent MoveblePart, which may be null; any other type leaves the current
    /// plant untouched.
    /// </summary>
    private void SetPlantByType(ProductType productType)
    {
        MoveblePart part = GetComponentInParent<MoveblePart>();
        switch (productType)
        {
            case ProductType.SeedsWheat:
                SetPlant(part, MainController.instance.GetController<FieldsController>().findPlant(Plant.PlantType.wheat));
                break;
            case ProductType.SeedsSunflower:
                SetPlant(part, MainController.instance.GetController<FieldsController>().findPlant(Plant.PlantType.sunflowers));
                break;
            case ProductType.SeedsCorn:
                SetPlant(part, MainController.instance.GetController<FieldsController>().findPlant(Plant.PlantType.corn));
                break;
            case ProductType.SeedsPotato:
                SetPlant(part, MainController.instance.GetController<FieldsController>().findPlant(Plant.PlantType.potatoHaulm));
                break;
            case ProductType.SeedsBeetroot:
                SetPlant(part, MainController.instance.GetController<FieldsController>().findPlant(Plant.PlantType.beetrootHaulm));
                break;
            case ProductType.SeedlingFruit:
                SetPlant(part, MainController.instance.GetController<FieldsController>().findPlant(Plant.PlantType.fruits));
                break;
            case ProductType.SeedlingRedGrapes:
                SetPlant(part, MainController.instance.GetController<FieldsController>().findPlant(Plant.PlantType.redGrapes));
                break;
            case ProductType.SeedlingGreenGrapes:
                SetPlant(part, MainController.instance.GetController<FieldsController>().findPlant(Plant.PlantType.greenGrapes));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// An id at or past the end gives null instead of throwing; the id must not be negative.
    /// </summary>
    public ProductAtStorage GetProductAtStorageById(int id)
    {
        //просто null, но как будто так правильнее
        if (id >= products.Count)
            return null;
        return products[id];
    }

    public int GetProductCount()
    {
        return products.Count;
    }

    /// <summary>
    /// Returns the list itself, so callers that edit it bypass the events and the seed updates.
    /// </summary>
    public List<ProductAtStorage> GetProducts()
    {
        return products;
    }

    public bool isHaveNotFullProducts()
    {
        bool hasNotFullProduct = false;
        for (int i = 0; i < products.Count; i++)
        {
            if (products[i].percents < 1)
            {
                hasNotFullProduct = true;
                break;
            }
        }

        return hasNotFullProduct;
    }

    public ProductAtStorage GetNotFullProducts()
    {
        for (int i = 0; i < products.Count; i++)
        {
            if (products[i].percents < 1)
            {
                return products[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Picks at random among the part-filled slots; Random.Range with int arguments excludes the
    /// upper bound, so any index from 0 to Count-1 can come up. Returns null when every slot is
    /// full or there are none.
    /// </summary>
    public ProductAtStorage GetOnOfNotFullProducts()
    {
        List<ProductAtStorage> notFullProducts = new List<ProductAtStorage>();
        for (int i = 0; i < products.Count; i++)
        {
            if (products[i].percents < 1)
            {
                notFullProducts.Add(products[i]);
            }
        }

        if (notFullProducts.Count>0)
        {
            return notFullProducts[UnityEngine.Random.Range(0,notFullProducts.Count)];
        }

        return null;
    }

    public void RemoveProductByType(ProductType type)
    {
        // Removes the first slot of the type; First throws when no such slot exists.
        products.Remove(products.First(x => x.productType == type));
        OnRemoveActions();
    }

    public void RemoveConcreteProduct(ProductAtStorage productToRemove)
    {
        products.Remove(productToRemove);
        OnRemoveActions();
    }

    /// <summary>
    /// Runs the full removal follow-up after each item, so listeners are notified once per removed
    /// slot.
    /// </summary>
    public void RemoveConcreteProducts(List<ProductAtStorage> productsToRemove)
    {
        foreach (var productToRemove in productsToRemove)
        {
            products.Remove(productToRemove);
            OnRemoveActions();
        }
    }

    /// <summary>
    /// Shared follow-up to every removal: notify listeners, then clear the plant when the storage
    /// is empty or re-apply it from the remaining slots, then let the owner recheck its button.
    /// </summary>
    private void OnRemoveActions()
    {
        if (OnProductListChange != null)
            OnProductListChange(this.products);

        if (products.Count == 0)
        {
            ClearSeeds();
        }
        else
        {
            CheckSeeds();
        }

        CheckDeactivateRaycasts();
    }

    /// <summary>
    /// Applies each slot's type in list order, so when several seed types are present the last one
    /// in the list wins.
    /// </summary>
    private void CheckSeeds()
    {
        for (int i = 0; i < products.Count; i++)
        {
            SetPlantByType(products[i].productType);
        }
    }

    public void RemoveAllProducts()
    {
        products.Clear();
        OnRemoveActions();
    }

    /// <summary>
    /// Overwrites the fill of the first slot of the type with no clamping and no events; throws
    /// when the type is absent.
    /// </summary>
    public void SetPetcents(ProductType productType, float value)
    {
        products.First(x => x.productType == productType).percents = value;
    }

    /// <summary>
    /// Runs the owner button check again whenever the change is not reported as fitting.
    /// </summary>
    public void AddPercents(ProductType productType, float value)
    {
        bool isFit;
        AddPercents(productType, value, out isFit);
        if (!isFit)
            CheckDeactivateRaycasts();
    }

    /// <summary>
    /// For a negative value, isFit is true when something was actually taken out and false when the
    /// storage held none of the type. A zero value changes nothing and reports false.
    /// </summary>
    public void AddPercents(ProductType productType, float value, out bool isFit)
    {
        if (value > 0)
        {
            float remainder;
            AddProduct(productType, value, out remainder);

            if (remainder >= 0)
            {
                isFit = false;
            }
            else
            {
                isFit = true;
            }
        }
        else if (value < 0)
        {
            float remainder;
            AddProduct(productType, value, out remainder);

            if (remainder <= 0)
            {
                isFit = false;
            }
            else
            {
                isFit = true;
            }
        }
        else
        {
            isFit = false;
        }
    }

    /// <summary>
    /// Passing null clears the plant on the parent part, or on every child Seeds component when
    /// there is no part.
    /// </summary>
    private void ClearSeeds()
    {
        MoveblePart part = GetComponentInParent<MoveblePart>();
        SetPlant(part, null);
    }

    /// <summary>
    /// Only seed, fertilizer and water storages on an Item, fill-only storages on a Harvester, and
    /// All storages on either one ask the parent SomeOwner to recheck its button; other
    /// combinations do nothing.
    /// </summary>
    private void CheckDeactivateRaycasts()
    {
        if (storageType == StorageType.Seeds || storageType == StorageType.Fertilizers || storageType == StorageType.Water)
        {
            if (GetComponent<Item>() && GetComponentInParent<SomeOwner>())
                GetComponentInParent<SomeOwner>().CheckActivateButton();
        }
        else if (storageType == StorageType.OnlyFillProducts)
        {
            if (GetComponent<Harvester>() && GetComponentInParent<SomeOwner>())
                GetComponentInParent<SomeOwner>().CheckActivateButton();
        }
        else if (storageType == StorageType.All)
        {
            if (GetComponent<Item>())
            {
                if (GetComponentInParent<SomeOwner>())
                    GetComponentInParent<SomeOwner>().CheckActivateButton();
            }
            else
            {
                if (GetComponent<Harvester>() && GetComponentInParent<SomeOwner>())
                    GetComponentInParent<SomeOwner>().CheckActivateButton();
            }
        }
    }

    /// <summary>
    /// With no MoveblePart parent, the plant is written directly to each Seeds component on this
    /// object and its children.
    /// </summary>
    public void SetPlant(MoveblePart part, Plant plant)
    {
        if (part != null)
        {
            part.SetPlant(plant);
        }
        else
        {
            Seeds[] seeds = GetComponentsInChildren<Seeds>();
            foreach (var item in seeds)
            {
                item.plant = plant;
            }
        }
    }
    #endregion

    #region Static
    /// <summary>
    /// Animal types are exactly those the Animals rule accepts: Cow, Pig and Chicken.
    /// </summary>
    private static bool IsProductAnimal(ProductType productType)
    {
        return GetPossibilityToTake(StorageType.Animals, productType);
    }

    /// <summary>
    /// Type-based acceptance rules. The All branch calls IsProductAnimal, which re-enters with
    /// Animals; there the storageType == All test comes first and fails, so the recursion stops
    /// after one level. All and WithoutFillProducts refuse animals, OnlyFillProducts accepts only
    /// products with isFillAllPlace set, and Seeds accepts only wheat, sunflower and corn seeds.
    /// </summary>
    private static bool GetPossibilityToTake(StorageType storageType, ProductType productType)
    {
        if (storageType == StorageType.All && IsProductAnimal(productType) == false)
        {
            return true;
        }
        else if (storageType == StorageType.OnlyFillProducts)
        {
            if (ProductData.instance.GetProductByType(productType).isFillAllPlace)
            {
                return true;
            }
            else return false;
        }
        else if (storageType == StorageType.WithoutFillProducts && !IsProductAnimal(productType))
        {
            if (!ProductData.instance.GetProductByType(productType).isFillAllPlace)
            {
                return true;
            }
            else return false;
        }
        else if (storageType == StorageType.Seeds)
        {
            if (productType == ProductType.SeedsWheat || productType == ProductType.SeedsSunflower || productType == ProductType.SeedsCorn)
            {
                return true;
            }
            else return false;
        }
        else if (storageType == StorageType.Fertilizers)
        {
            if (productType == ProductType.Fertilizer)
            {
                return true;
            }
            else return false;
        }
        else if (storageType == StorageType.Gasolines)
        {
            if (productType == ProductType.Gasoline)
            {
                return true;
            }
            else return false;
        }
        else if (storageType == StorageType.Water)
        {
            if (productType == ProductType.Water)
            {
                return true;
            }
            else return false;
        }
        else if (storageType == StorageType.Animals)
        {
            if (productType == ProductType.Cow || productType == ProductType.Pig || productType == ProductType.Chicken)
            {
                return true;
            }
            else return false;
        }
        else
            return false;
    }

    /// <summary>
    /// Precedence: a type in unacceptableProductTypes is always refused, and storageType's rule
    /// applies only when concretProductTypes is empty.
    /// </summary>
    public static bool GetPossibilityToTake(ItemStorage itemStorage, ProductType productType)
    {
        bool haveUnacceptable = itemStorage.unacceptableProductTypes.Contains(productType);
        if (itemStorage.concretProductTypes.Length > 0)
        {
            return !haveUnacceptable && itemStorage.concretProductTypes.Contains(productType);
        }
        else
        {
            return !haveUnacceptable && GetPossibilityToTake(itemStorage.storageType, productType);
        }
    }

    public bool Contains(Func<ProductAtStorage, bool> func)
    {
        if (products.FirstOrDefault(func) != null)
        {
            return true;
        }
        else return false;
    }

    public int GetProductCountByType(ProductType type)
    {
        return products.Count(x => x.productType == type);
    }

    /// <summary>
    /// Appends matching slots to the caller's list without clearing it first.
    /// </summary>
    public void GetProductsByType(ProductType type, List<ProductAtStorage> endProducts)
    {
        foreach (var item in products)
        {
            if (item.productType == type)
            {
                endProducts.Add(item);
            }
        }
    }

    /// <summary>
    /// With isNeedFullObject, only the first matching slot is checked and it must equal exactly 1;
    /// AddProduct clamps overflow to exactly 1, so slots filled through it compare equal.
    /// </summary>
    public bool Contains(Func<ProductAtStorage, bool> func, bool isNeedFullObject)
    {
        if (isNeedFullObject)
        {
            if (Contains(func) && products.First(func).percents == 1f)
                return true;
            else return false;
        }
        else
            return Contains(func);
    }

    /// <summary>
    /// Inspector context-menu helpers that add a full slot or a half slot of sunflower seeds.
    /// </summary>
    [ContextMenu("AddDefaultProduct")]
    private void AddDefaultProductForTest()
    {
        AddProduct(ProductType.SeedsSunflower, 1f);
    }

    [ContextMenu("AddDefaultProductWith50Percents")]
    private void AddDefaultProductWith50Percents()
    {
        AddProduct(ProductType.SeedsSunflower, 0.5f);
    }
    #endregion

    #region Move
    /// <summary>
    /// Transfer percent of product from on to another
    /// </summary>
    /// <param name="startStorage">Storage from which product is transferred</param>
    /// <param name="endStorage">Storage on which product will appear</param>
    /// <param name="productType">Type of working product</param>
    /// <param name="percent">Percent of storage filling. Values (0-1]</param>
    public static bool MoveProduct(ItemStorage startStorage, ItemStorage endStorage, ProductType productType, float percent)
    {
        // Returns true only when the whole amount taken fit into endStorage and startStorage still
        // holds some of the type afterwards. Example: the start slot holds 0.3 and percent is 0.5,
        // so 0.3 is taken, the slot is removed and endStorage receives 0.3, but the result is
        // false because the start no longer contains the type.
        bool isDone = false;
        if (startStorage != null)
        {

            float remainder = 0;
            // The drain reports the amount actually taken, which becomes the amount offered to
            // endStorage.
            startStorage.AddProduct(productType, -percent, out remainder);
            isDone = true;
            // endStorage must not be null; the same variable now receives what did not fit.
            endStorage.AddProduct(productType, remainder, out remainder);

            if (remainder > 0)
            {
                isDone = false;
                // Overflow goes back into startStorage, where it tops up a part-filled slot or
                // opens a new one.
                startStorage.AddProduct(productType, remainder);
            }

            if (isDone)
            {
                if (startStorage.Contains(x => x.productType == productType) == false)
                {
                    isDone = false;
                }
            }
        }

        return isDone;
    }

    /// <summary>
    /// Returns the first storage that holds any slot of the type, full or part-filled, or null when
    /// none does.
    /// </summary>
    public static void FindStorageWithProduct(ItemStorage[] inputStorages, ProductType productType, out ItemStorage containerStorage)
    {
        containerStorage = null;

        for (int i = 0; i < inputStorages.Length; i++)
        {
            if (inputStorages[i].Contains(x => x.productType == productType))
            {
                containerStorage = inputStorages[i];
                break;
            }
        }
    }

    /// <summary>
    /// Looks for a free slot, not a part-filled one: the first storage whose slot count is below
    /// its cap, or null.
    /// </summary>
    public static void FindNotFullStorage(ItemStorage[] inputStorages, out ItemStorage notFullStorage)
    {
        notFullStorage = null;

        for (int i = 0; i < inputStorages.Length; i++)
        {
            if (inputStorages[i].GetProductCount() < inputStorages[i].maxProductCount)
            {
                notFullStorage = inputStorages[i];
                break;
            }
        }
    }
    #endregion
}
