/*
 * Base for attachments and vehicles that react to field cells changing stage. Depending on
 * interacterType, it listens either to attach and detach events or to enter and leave events, and
 * subscribes its OnCellChangeAction to Field.StageAtCellComplite only while its own object is
 * attached or driven. Subclasses override that hook and use the mapping helpers to turn plants
 * into products.
 */
using Farming;
using UnityEngine;

public class ItemStorageWithFieldInteraction : RaycastsOwner
{
    [Header("Data")]
    public ItemStorageInteracterType interacterType;
    public ItemStorage itemStorage;

    private PlayerObject thisPlayerObject;

    private void Awake()
    {
        // The nearest PlayerObject in the parents identifies which attach or vehicle events
        // concern this component.
        thisPlayerObject = GetComponentInParent<PlayerObject>();
    }

    private void OnEnable()
    {
        switch (interacterType)
        {
            case ItemStorageInteracterType.Item:
                // These events are static and fire for every item, so the handlers filter by
                // thisPlayerObject.
                SomeOwner.attachItem += OnAttach;
                SomeOwner.deattachItem += OnDeattach;
                break;
            case ItemStorageInteracterType.Vehicle:
                VehicleEvents.EnterCar += OnEnterHarvester;
                VehicleEvents.LeaveCar += OnExitHarvester;
                break;
        }        
    }

    private void OnDisable()
    {
        switch (interacterType)
        {
            case ItemStorageInteracterType.Item:
                SomeOwner.attachItem -= OnAttach;
                SomeOwner.deattachItem -= OnDeattach;
                break;
            case ItemStorageInteracterType.Vehicle:
                VehicleEvents.EnterCar -= OnEnterHarvester;
                VehicleEvents.LeaveCar -= OnExitHarvester;
                break;
        }
        // Always removed here, because a disabled component must stop reacting to field stages.
        // Removing a handler that is not attached does nothing.
        Field.StageAtCellComplite -= OnCellChangeAction;
    }

    public void OnAttach(ItemType type, Item item)
    {            
        // If the owning object is not an Item, the cast yields null and the comparison is false,
        // so nothing is subscribed.
        if (item.Equals(thisPlayerObject as Item))
        {
            Field.StageAtCellComplite += OnCellChangeAction;            
        }
    }
    
    public void OnDeattach(ItemType type, Item item)
    {
        Vehicle car = GetComponentInParent<Vehicle>();
        if (item.Equals(thisPlayerObject as Item))
        {
            Field.StageAtCellComplite -= OnCellChangeAction;            
        }
    }

    public void OnEnterHarvester(Vehicle car)
    {
        if (car.Equals(thisPlayerObject as Vehicle))
        {
            Field.StageAtCellComplite += OnCellChangeAction;
        }
    }

    public void OnExitHarvester(Vehicle car)
    {
        if (car.Equals(thisPlayerObject as Vehicle))
        {
            Field.StageAtCellComplite -= OnCellChangeAction;
        }
    }

    /// <summary>
    /// Does nothing by default. Subclasses override it to store harvested products.
    /// </summary>
    protected virtual void OnCellChangeAction(Stage.stageType stageType, Stage.stageType nextStageType, Field field, FieldCell cell)
    {        

    }

    protected ProductType GetProductTypeByPlantType(Plant.PlantType plantType)
    {
        Debug.Log(plantType.ToString());
        // Haulm plant types map to their root crops, and fruits and grapes map to boxes. Any other
        // type yields ProductType.Other.
        switch (plantType)
        {
            case Plant.PlantType.wheat:
                return ProductType.Wheat;
            case Plant.PlantType.sunflowers:
                return ProductType.Sunflower;
            case Plant.PlantType.corn:
                return ProductType.Corn;
            case Plant.PlantType.potatoHaulm:
                return ProductType.Potato;
            case Plant.PlantType.beetrootHaulm:
                return ProductType.Beetroot;
            case Plant.PlantType.fruits:
                return ProductType.FruitBox;
            case Plant.PlantType.redGrapes:
                return ProductType.RedGrapesBox;
            case Plant.PlantType.greenGrapes:
                return ProductType.GreenGrapesBox;
            default:
                return ProductType.Other;;
        }

    }
	public ProductType GetProductSeedsTypeByPlantType(Plant.PlantType plantType)
	{
		// The plant-to-seed mapping for planting. Fruit and grape types map to seedlings instead
		// of seeds, and unknown types yield Other.
		switch (plantType)
		{
		case Plant.PlantType.wheat:
			return ProductType.SeedsWheat;		
		case Plant.PlantType.sunflowers:
			return ProductType.SeedsSunflower;
		case Plant.PlantType.corn:
			return ProductType.SeedsCorn;		
		case Plant.PlantType.potatoHaulm:
			return ProductType.SeedsPotato;		
		case Plant.PlantType.beetrootHaulm:
			return ProductType.SeedsBeetroot;
        case Plant.PlantType.fruits:
            return ProductType.SeedlingFruit;
        case Plant.PlantType.redGrapes:
            return ProductType.SeedlingRedGrapes;
        case Plant.PlantType.greenGrapes:
            return ProductType.SeedlingGreenGrapes;
        default:
			return ProductType.Other; ;
		}		
	}
}
