/*
 * Collects crushed mass from corn harvest stages only. Every other stage, including the base
 * harvester cases, adds nothing.
 */
using UnityEngine;
using Farming;

public class HarvesterSilos : Harvester
{
    protected override void OnCellChangeAction(Stage.stageType stageType, Stage.stageType nextStageType, Field field, FieldCell cell)
    {
        if (nextStageType == Stage.stageType.harvestingCorn)
        {
            ProductType type = ProductType.CrushedMass;
            GetStorage().AddPercents(type, ProductData.instance.GetProductByType(type).consumption);
        }
    }    
}
