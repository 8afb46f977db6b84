/*
 * Turns completed field-cell stages into products in a storage while the harvester is attached or
 * driven.
 */
using UnityEngine;
using Farming;

public class Harvester : ItemStorageWithFieldInteraction
{
    public bool isPermanentStorage = true;
    
    protected override void OnCellChangeAction(Stage.stageType stageType, Stage.stageType nextStageType, Field field, FieldCell cell)
    {
        // For any crop harvest stage, the cell's plant is mapped to its product, and that
        // product's consumption value is added as percentage.
        if ((nextStageType == Stage.stageType.harvestingWheat) || 
            (nextStageType == Stage.stageType.harvestingSunflower) ||
            (nextStageType == Stage.stageType.harvestingCorn) ||
            (nextStageType == Stage.stageType.harvestingPotato) ||
            (nextStageType == Stage.stageType.harvestingBeetroot) ||
            (nextStageType == Stage.stageType.harvestingFruit) ||
            (nextStageType == Stage.stageType.harvestingRedGrapes) ||
            (nextStageType == Stage.stageType.harvestingGreenGrapes)
            )
        {            
            ProductType type = GetProductTypeByPlantType(cell.cellPlant.type);                        
            GetStorage().AddPercents(type, ProductData.instance.GetProductByType(type).consumption);            
        }
        else if (stageType == Stage.stageType.harvestingSilos)
        {
            ProductType type = ProductType.Silos;
            GetStorage().AddPercents(type, ProductData.instance.GetProductByType(type).consumption);
        }
        else if (nextStageType == Stage.stageType.harvestingBales)
        {
            ProductType type = ProductType.Bale;

            GetStorage().AddPercents (type, ProductData.instance.GetProductByType (type).consumption);
        }		
    }

    public ItemStorage GetStorage()
    {
        if (isPermanentStorage)
        {
            return itemStorage;
        }
        else
        {
            // Returns the second ItemStorage found under the root, in hierarchy order. The
            // hierarchy needs at least two.
            return transform.root.GetComponentsInChildren<ItemStorage>()[1];
        }
    }
}
