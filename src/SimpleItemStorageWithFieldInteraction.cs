/*
 * Uses up a configured product each time a field cell moves into one configured stage.
 */
using UnityEngine;
using Farming;

public class SimpleItemStorageWithFieldInteraction : ItemStorageWithFieldInteraction {

    public Stage.stageType nextStageForAction;

    public ProductType productToRemoveAtAction;

    protected override void OnCellChangeAction(Stage.stageType stageType, Stage.stageType nextStageType, Field field, FieldCell cell)
    {
        // Each matching change subtracts that product's consumption as a percentage; other stages
        // cost nothing.
        if(nextStageType == nextStageForAction)
        {
            itemStorage.AddPercents(productToRemoveAtAction, -ProductData.instance.GetProductByType(productToRemoveAtAction).consumption);
        }
    }
}
