/*
 * Manages one cultivated patch of a field. It repaints the patch's texture tiles through the
 * sibling ChangeMeshUV component, moves the cell from its current stage to a pending next stage,
 * and spawns or destroys plant clones on a grid. ResetProgress commits nextStage into currentStage
 * and then clears nextStage, so a next stage has to be set before it is called. Plants are spawned
 * only in the watering stage, and end-of-cycle stages destroy them. Progress is the share of mesh
 * cells that ChangeMeshUV reports as updated.
 */
using UnityEngine;

namespace Farming
{
    public class FieldCell : MonoBehaviour
    {
        /// <summary>
        /// Supplies cellSizeCoef when plants are created, so it must be assigned before
        /// CreatePossiblePlants runs.
        /// </summary>
        [HideInInspector]
        public Field parentField;

        public Plant cellPlant;
        /// <summary>
        /// Texture tile last passed to FillField; the editor test menu replays it into
        /// ResetProgress.
        /// </summary>
        public Vector2 texturePos = new Vector2();

        /// <summary>
        /// currentStage is the committed stage; nextStage is the pending one that ResetProgress
        /// applies and then resets to None.
        /// </summary>
        public Stage.stageType currentStage;
        public Stage.stageType nextStage;

        /// <summary>
        /// Holds the value from the last getSummaryProgress call and is zeroed by ResetProgress;
        /// nothing else refreshes it.
        /// </summary>
        public float summaryProgress;

        /// <summary>
        /// Scratch position reused for each spawned plant and rebuilt at the start of every
        /// CreatePlants call.
        /// </summary>
        private Vector3 newPlantPosition;

        /// <summary>
        /// Divides cellsUpdated by the mesh cell total after a cast to float, so integer division
        /// is avoided. For example, 50 updated cells on a 10 by 10 field gives 0.5. The result is
        /// also cached in summaryProgress.
        /// </summary>
        public float getSummaryProgress()
        {
            ChangeMeshUV meshUV = GetComponent<ChangeMeshUV>();
            summaryProgress = (float)meshUV.cellsUpdated / (meshUV.FIELD_WIDTH * meshUV.FIELD_HEIGHT);

            return summaryProgress;
        }

        /// <summary>
        /// Editor context-menu hook that reruns ResetProgress with the tile stored by the last
        /// FillField call.
        /// </summary>
        [ContextMenu("ResetProgress_forTest")]
        void ForTest()
        {
            ResetProgress((int)texturePos.x, (int)texturePos.y);
        }

        /// <summary>
        /// Repaints the patch with the given tile, zeroes progress and applies nextStage. An
        /// end-of-cycle stage sends the cell back to None and destroys its plants, any other
        /// non-None stage becomes current, and None leaves currentStage as it is. nextStage is
        /// cleared on every path, so a second call without a new nextStage changes no stage. The
        /// method is virtual so GrassFieldCell can apply its own rules.
        /// </summary>
        public virtual void ResetProgress(int textureX, int textureY)
        {
            ChangeMeshUV meshUV = GetComponent<ChangeMeshUV>();
            meshUV.AutoFillField(textureX, textureY);

            summaryProgress = 0f;

            if (Stage.IsEndOfCycleStage(nextStage))
            {
                currentStage = Stage.stageType.None;
                RemoveAllPlants();
            }
            else if (nextStage != Stage.stageType.None)
            {
                currentStage = nextStage;
            }

            nextStage = Stage.stageType.None;
        }

        /// <summary>
        /// Spawns the cell's plant only while the cell is in the watering stage, using the parent
        /// field's cell size; in any other stage it does nothing.
        /// </summary>
        public void CreatePossiblePlants()
        {
            if (currentStage == Stage.stageType.watering)
            {
                CreatePlants(cellPlant, parentField.cellSizeCoef);
            }
        }

        /// <summary>
        /// Clones the plant prefab over the mesh grid, records each clone in ChangeMeshUV.plants
        /// and plantCount, then starts their growth. A null prefab only logs an error. plantCount
        /// restarts at zero here, and clones from earlier calls are left for RemoveAllPlants to
        /// destroy.
        /// </summary>
        public void CreatePlants(Plant plant, float cellSizeCoef)
        {
            if (plant != null)
            {
                newPlantPosition = new Vector3();
                Plant newPlant = null;

                ChangeMeshUV meshUV = GetComponent<ChangeMeshUV>();
                meshUV.plantCount = 0;

                int plantStepX = 1;
                int plantStepY = 1;
                // OneAtCell spaces plants on every second column and row, Line on every second
                // column and every row, and any other seeding type fills every grid cell.
                switch (plant.seedingType)
                {
                    case ObjectSeedingType.OneAtCell:
                        plantStepX = 2;
                        plantStepY = 2;
                        break;
                    case ObjectSeedingType.Line:
                        plantStepX = 2;
                        plantStepY = 1;
                        break;
                }

                int stepX = 0;
                int stepY;

                // stepX and stepY count up per column and per row and reset once they reach the
                // step, so a clone goes where both counters hit their step. With steps of 2 on a 4
                // by 4 grid, the counters reach 2 at indices 1 and 3, giving clones at (1,1),
                // (1,3), (3,1) and (3,3), so plantCount ends at 4.
                for (float fieldX = 0; fieldX < meshUV.FIELD_WIDTH; fieldX++)
                {
                    stepX++;
                    stepY = 0;

                    for (float fieldY = 0; fieldY < meshUV.FIELD_HEIGHT; fieldY++)
                    {
                        stepY++;

                        if (stepX >= plantStepX && stepY >= plantStepY)
                        {
                            // Centres the clone in its grid cell relative to the mesh's world
                            // position and drops it one cell size below the mesh. With
                            // cellSizeCoef 2 and fieldX 3, the x offset is 3 * 2 + 1 = 7.
                            newPlantPosition.x = meshUV.transform.position.x + fieldX * cellSizeCoef + cellSizeCoef * 0.5f;
                            newPlantPosition.y = meshUV.transform.position.y - cellSizeCoef;
                            newPlantPosition.z = meshUV.transform.position.z + fieldY * cellSizeCoef + cellSizeCoef * 0.5f;

                            newPlant = Instantiate(plant, newPlantPosition, plant.transform.rotation);
                            newPlant.transform.parent = meshUV.transform;
                            meshUV.plants[(int)fieldX, (int)fieldY] = newPlant;
                            meshUV.plantCount++;
                        }

                        if (stepY >= plantStepY)
                        {
                            stepY = 0;
                        }
                    }

                    if (stepX >= plantStepX)
                    {
                        stepX = 0;
                    }
                }


                // Growth starts once, after the whole grid is filled, with a start value of 1 and
                // the prefab's growingSpeed.
                meshUV.StartGrowingPlants(1f, plant.growingSpeed, cellSizeCoef);
            }
            else
            {
                Debug.LogError("У поля не задан префаб растения!!!");
            }
        }

        /// <summary>
        /// Stores the tile for later resets and hands it to ChangeMeshUV as its offsets; the
        /// offsets are set before the parameterless AutoFillField runs.
        /// </summary>
        public void FillField(int IMGx, int IMGy)
        {            
            ChangeMeshUV meshUV = GetComponent<ChangeMeshUV>();
            texturePos = new Vector2(IMGx, IMGy);
            meshUV.offsetX = IMGx;
            meshUV.offsetY = IMGy;

            meshUV.AutoFillField();
        }

        /// <summary>
        /// Clears the plant prefab reference, destroys the game object of each non-null entry in
        /// the plants grid and zeroes plantCount. It is protected so GrassFieldCell can clear grass
        /// before laying cut objects.
        /// </summary>
        protected void RemoveAllPlants()
        {
            cellPlant = null;

            ChangeMeshUV meshUV = GetComponent<ChangeMeshUV>();
            for (int i = 0; i < meshUV.plants.GetLength(0); i++)
            {
                for (int j = 0; j < meshUV.plants.GetLength(1); j++)
                {
                    if (meshUV.plants[i, j] != null)
                    {
                        Destroy(meshUV.plants[i, j].gameObject);
                    }
                }
            }

            meshUV.plantCount = 0;
        }

        /// <summary>
        /// Overridable hook; the base cell does nothing here, and GrassFieldCell overrides it to
        /// count regrowth.
        /// </summary>
        public virtual void ActionsToDo()
        {
            
        }
    }
}
