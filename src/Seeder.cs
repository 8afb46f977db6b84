/*
 * Takes seeds out of the attached storage each time the seeder moves a field cell into a planting
 * stage.
 */
using UnityEngine;
using Farming;

public class Seeder : ItemStorageWithFieldInteraction
{
    protected override void OnCellChangeAction (Stage.stageType stageType, Stage.stageType nextStageType, Field field, FieldCell cell)
    {
		// Only these eight planting stages use up seeds; any other change leaves the storage as it
		// is.
		if (nextStageType == Stage.stageType.plantWheat ||
			nextStageType == Stage.stageType.plantSunFlower ||
			nextStageType == Stage.stageType.plantCorn||
            nextStageType == Stage.stageType.plantPotato ||
            nextStageType == Stage.stageType.plantBeetroot||
            nextStageType == Stage.stageType.plantFruit ||
            nextStageType == Stage.stageType.plantRedGrapes ||
            nextStageType == Stage.stageType.plantGreenGrapes)
        {
            // The seed type comes from the plant on the cell, and that product's per-cell
            // consumption is subtracted as a percentage.
            ProductType seedsType = GetProductSeedsTypeByPlantType(cell.cellPlant.type);
            itemStorage.AddPercents(seedsType, -ProductData.instance.GetProductByType(seedsType).consumption);
        }
    }

}
