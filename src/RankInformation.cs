/*
 * One page of the rank browser. SetText fills in the rank name and gold threshold from
 * RankController, then creates one prefabObject block under bottom for each listed car type, item
 * type and product type. Each block gets its icon and name from VehiclesAndEquipmentData or
 * ProductData, and is recorded in listOfBlocks. Awake caches RankController and both data
 * singletons, so it must run before SetText. RankManager sets titleTextInfo and pricePanel on this
 * page and parents its shared slider under Top.
 */
using System.Collections.Generic;
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class RankInformation : MonoBehaviour
{

    public Text nameOfRank;
    public Text titleTextInfo;
    public Text priceForNextRank;
    public GameObject pricePanel;
    public GameObject prefabObject;
    /// <summary>
    /// The Top transform.
    /// </summary>
    public Transform Top;
    /// <summary>
    /// The Bottom transform.
    /// </summary>
    public Transform bottom;
    /// <summary>
    /// Each entry adds one block, looked up through VehiclesAndEquipmentData.
    /// </summary>
    public List<CarType> listCarTypes;
    public List<ItemType> listItemTypes;
    public List<ProductType> listProductTypes;

    /// <summary>
    /// Blocks in the order they were created, which is also the order the indices in GetText and
    /// GetImage follow.
    /// </summary>
    public List<GameObject> listOfBlocks;

    private GameObject tempObject;
    private RankController rankController;
    private VehiclesAndEquipmentData vehiclesAndEquipmentData;
    private ProductData productData;
    /// <summary>
    /// Working slot that holds the looked-up data while one block is being filled.
    /// </summary>
    private SomeObjectData tempSomeObjectData;
    /// <summary>
    /// The Top text.
    /// </summary>
    [Header("Top Text")]
    [SerializeField]
    private Text topText;
    /// <summary>
    /// The You will text.
    /// </summary>
    private string willText = "You will unlock";
    /// <summary>
    /// The You have text.
    /// </summary>
    private string haveText = "You have unlocked";


    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        MainController controller = MainController.instance;
        this.rankController = controller.GetController<RankController>();
        this.productData = ProductData.instance;
        this.vehiclesAndEquipmentData = VehiclesAndEquipmentData.instance;
    }

    public void SetText(int index)
    {
        // Page indices are 0-based, and each page shows the next rank's name and cost. Example:
        // page 0 reads nameOfRanks[1] and goldForRanks[1]. Both lists therefore need at least
        // ranks.Count + 1 entries.
        index++;
        this.nameOfRank.text = "Rank: " + rankController.nameOfRanks[index];
        this.priceForNextRank.text = rankController.goldForRanks[index].ToString();

        int vehicleCount = this.listCarTypes.Count + this.listItemTypes.Count;
        int productCount = this.listProductTypes.Count;

        // Exactly three blocks use a single-column grid; any other count uses two columns.
        this.SetUI(vehicleCount + productCount);
        for (int i = 0; i < this.listCarTypes.Count; i++)
        {
            this.AddVehicleOrEquipmentBlock(1, i);
        }
        for (int i = 0; i < this.listItemTypes.Count; i++)
        {
            this.AddVehicleOrEquipmentBlock(2, i);
        }
        // Set products
        for (int i = 0; i < this.listProductTypes.Count; i++)
        {
             // Nothing is cleared first. RankManager calls SetText only once per page, through its
             // needSetRanksText flag.
             this.tempObject = GameObject.Instantiate(this.prefabObject, this.bottom);
            this.tempObject.GetComponent<ElementInfo>().iconInfo.sprite = productData.GetProductByType(listProductTypes[i]).sprite;
            this.tempObject.GetComponent<ElementInfo>().textInfo.text = productData.GetProductByType(listProductTypes[i]).name;
            this.listOfBlocks.Add(this.tempObject);
        }
    }

    private void AddVehicleOrEquipmentBlock(int indexOfData, int i)
    {
        this.tempObject = GameObject.Instantiate(this.prefabObject, this.bottom);

        // 1 selects listCarTypes and 2 selects listItemTypes, both indexed by i.
        if (indexOfData == 1)
        {
            this.tempSomeObjectData = vehiclesAndEquipmentData.GetSomeObjectData(this.listCarTypes[i]);
        }
        else if (indexOfData == 2)
        {
            this.tempSomeObjectData = vehiclesAndEquipmentData.GetSomeObjectData(this.listItemTypes[i]);
        }
        // Vehicles and equipment use originalSprite, while products use their own sprite.
        this.tempObject.GetComponent<ElementInfo>().iconInfo.sprite = this.tempSomeObjectData.originalSprite;
        this.tempObject.GetComponent<ElementInfo>().textInfo.text = this.tempSomeObjectData.name;

        this.listOfBlocks.Add(this.tempObject);
    }

    private void SetUI(int summ)
    {
        if (summ == 3)
        {
            this.bottom.GetComponent<GridLayoutGroup>().constraintCount = 1;
        }
        else
        {
            this.bottom.GetComponent<GridLayoutGroup>().constraintCount = 2;
        }
    }

    public Text GetText(int i)
    {
        // Returns the first Text found on the block or its children.
        return this.listOfBlocks[i].GetComponentInChildren<Text>();
    }

    public Image GetImage(int i)
    {
        return this.listOfBlocks[i].GetComponentInChildren<Image>();
    }
}
