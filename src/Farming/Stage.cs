/*
 * Defines the stage types that fields move through and which of them end a crop cycle. Unity
 * stores enum fields by integer value, and GetMostLikelyNextStage picks by enum order. Reordering
 * or inserting values therefore changes both saved data and that choice.
 */
using UnityEngine;

namespace Farming
{
    public class Stage : MonoBehaviour
    {
        /// <summary>
        /// Library stage lists reference these values; None marks a cell with no active stage and
        /// is never offered as a predicted next stage.
        /// </summary>
        public enum stageType
        {
            None,
            LoosenSoil,
            fertilize,
            plantWheat,
            plantSunFlower,
            watering,
            harvestingWheat,
            harvestingSunflower,
            plantCorn,
            harvestingCorn,
            plantPotato,
            removeHaulm,
            harvestingPotato,
            plantBeetroot,
            harvestingBeetroot,
            plantFruit,
            harvestingFruit,
            plantRedGrapes,
            harvestingRedGrapes,
            plantGreenGrapes,
            harvestingGreenGrapes,
            fillCrushedMass,
            equalizeCrushedMass,
            makeSilos,
            harvestingSilos,
            plantGrass,
            harvestingGrass,
            makeBales,
            harvestingBales,
            endHarvestSilos
        }

        public Material cellMaterial;

        public Plant plant;


        /// <summary>
        /// True for the eight crop harvests and endHarvestSilos, which make FieldCell.ResetProgress
        /// destroy plants and return to None. harvestingSilos, harvestingGrass and harvestingBales
        /// are not included, so the base cell adopts them as its current stage instead.
        /// </summary>
        public static bool IsEndOfCycleStage(stageType nextStage)
        {
            if (nextStage.Equals(stageType.harvestingSunflower) ||
                nextStage.Equals(stageType.harvestingWheat) ||
                nextStage.Equals(stageType.harvestingCorn) ||
                nextStage.Equals(stageType.harvestingPotato) ||
                nextStage.Equals(stageType.harvestingBeetroot) ||
                nextStage.Equals(stageType.harvestingFruit) ||
                nextStage.Equals(stageType.harvestingRedGrapes) ||
                nextStage.Equals(stageType.harvestingGreenGrapes) ||              
                nextStage.Equals(stageType.endHarvestSilos))
            {
                return true;
            }

            return false;
        }
    }
}
