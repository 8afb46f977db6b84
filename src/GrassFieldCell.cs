/*
 * Field cell for grass that regrows by itself and is then cut into objects and bales.
 * ResetProgress adopts only the harvestingGrass and makeBales next stages and returns to None on
 * harvestingBales. It then acts on the resulting stage: planting grass, swapping grass plants for
 * cut objects, or swapping cut objects for new copies. ActionsToDo counts calls while the cell is
 * empty, replants grass once growTime is reached and saves the parent field afterwards. The
 * regrowth counter is stored per cell in PlayerPrefs.
 */
using UnityEngine;

public class GrassFieldCell : Farming.FieldCell
{
    public FieldObject fieldObject;

    /// <summary>
    /// Number of ActionsToDo calls spent in the None stage before grass is replanted.
    /// </summary>
    public int growTime = 180;
    private int curGrowTime;

    private Vector3 newFieldObjPosition;

    /// <summary>
    /// Other next stages, plantGrass included, are not copied into currentStage here; ActionsToDo
    /// sets plantGrass directly before calling this method.
    /// </summary>
    public override void ResetProgress(int textureX, int textureY)
    {
        GetComponent<ChangeMeshUV>().AutoFillField(textureX, textureY);

        summaryProgress = 0f;

        // harvestingBales ends the cycle and returns the cell to None, so regrowth counting starts
        // again.
        if (nextStage == Farming.Stage.stageType.harvestingBales)
        {
            currentStage = Farming.Stage.stageType.None;
        }

        switch (nextStage)
        {
            case Farming.Stage.stageType.harvestingGrass:
                currentStage = Farming.Stage.stageType.harvestingGrass;                
                break;

            case Farming.Stage.stageType.makeBales:
                currentStage = Farming.Stage.stageType.makeBales;
                break;
        }

        // The action follows the stage after the update: harvestingGrass replaces plants with cut
        // objects, and makeBales replaces those objects with fresh copies of the same fieldObject
        // prefab.
        switch (currentStage)
        {
            case Farming.Stage.stageType.plantGrass:
                CreatePlants(cellPlant, parentField.cellSizeCoef);
                break;

            case Farming.Stage.stageType.harvestingGrass:
                RemoveAllPlants();
                CreateStageObjects(fieldObject, parentField.cellSizeCoef);
                break;

            case Farming.Stage.stageType.makeBales:
                RemoveAllFieldObjects();
                CreateStageObjects(fieldObject, parentField.cellSizeCoef);
                break;
        }

        nextStage = Farming.Stage.stageType.None;
    }

    /// <summary>
    /// Uses the same spacing as FieldCell.CreatePlants: OneAtCell places objects on odd columns and
    /// rows, Line on odd columns in every row, and other types in every cell. Each copy is recorded
    /// and counted, and ChangeMeshUV starts placing them once the grid is done. A null prefab only
    /// logs an error.
    /// </summary>
    public void CreateStageObjects(FieldObject fieldObj, float cellSizeCoef)
    {
        if (fieldObj != null)
        {
            newFieldObjPosition = new Vector3();            

            ChangeMeshUV meshUV = GetComponent<ChangeMeshUV>();
            meshUV.fieldObjectCount = 0;

            int StepX = 1;
            int StepY = 1;
            switch (fieldObj.seedingType)
            {
                case ObjectSeedingType.OneAtCell:
                    StepX = 2;
                    StepY = 2;
                    break;
                case ObjectSeedingType.Line:
                    StepX = 2;
                    StepY = 1;
                    break;
            }

            int stepX = 0;
            int stepY;

            for (float fieldX = 0; fieldX < meshUV.FIELD_WIDTH; fieldX++)
            {
                stepX++;
                stepY = 0;

                for (float fieldY = 0; fieldY < meshUV.FIELD_HEIGHT; fieldY++)
                {
                    stepY++;

                    if (stepX >= StepX && stepY >= StepY)
                    {
                        AddNewObject(fieldObj, fieldX, fieldY, cellSizeCoef);
                    }

                    if (stepY >= StepY)
                    {
                        stepY = 0;
                    }
                }

                if (stepX >= StepX)
                {
                    stepX = 0;
                }
            }

            meshUV.StartCreateObjects(cellSizeCoef);
        }
        else
        {
            Debug.LogError("У поля не задан префаб objecta!!!");
        }
    }

    /// <summary>
    /// Spawns a copy under the mesh, zeroes its local rotation, then places it at the centre of
    /// grid cell (x, y) at local height 0. With cellSizeCoef 2, cell (1, 0) lands at local (3, 0,
    /// 1).
    /// </summary>
    void AddNewObject(FieldObject fieldObj, float x, float y, float cellSizeCoef)
    {
        FieldObject newFieldObj = null;

        ChangeMeshUV meshUV = GetComponent<ChangeMeshUV>();

        newFieldObj = Instantiate(fieldObj, newFieldObjPosition, fieldObj.transform.rotation);
        newFieldObj.transform.parent = meshUV.transform;
        newFieldObj.transform.localEulerAngles = Vector3.zero;

        newFieldObjPosition.x = x * cellSizeCoef + cellSizeCoef * 0.5f;
        newFieldObjPosition.y = 0;
        newFieldObjPosition.z = y * cellSizeCoef + cellSizeCoef * 0.5f;
        newFieldObj.transform.localPosition = newFieldObjPosition;

        meshUV.fieldObjects[(int)x, (int)y] = newFieldObj;
        meshUV.fieldObjectCount++;
    }

    /// <summary>
    /// Destroys each non-null object in the fieldObjects grid and zeroes the count.
    /// </summary>
    protected void RemoveAllFieldObjects()
    {
        ChangeMeshUV meshUV = GetComponent<ChangeMeshUV>();
        for (int i = 0; i < meshUV.fieldObjects.GetLength(0); i++)
        {
            for (int j = 0; j < meshUV.fieldObjects.GetLength(1); j++)
            {
                if (meshUV.fieldObjects[i, j] != null)
                {
                    Destroy(meshUV.fieldObjects[i, j].gameObject);
                }
            }
        }

        meshUV.fieldObjectCount = 0;
    }

    /// <summary>
    /// The key combines the field's prefs name, the cell id and a fixed suffix, so Save and Load
    /// must receive the same id for a cell.
    /// </summary>
    public void Save(int cellId)
    {
        PlayerPrefs.SetInt(parentField.prefsName + cellId + "curGrowTime", curGrowTime);
    }

    /// <summary>
    /// A missing key reads as 0, which restarts regrowth.
    /// </summary>
    public void Load(int cellId)
    {
        curGrowTime = PlayerPrefs.GetInt(parentField.prefsName + cellId + "curGrowTime");
    }

    /// <summary>
    /// Each call while the cell is in None adds one. At growTime, 180 by default, the counter
    /// resets and the cell is set to plantGrass with the grass plant from the controller's
    /// libraries. The cell is then repainted with tile (0, 1) and the field is saved. The threshold
    /// check runs in every stage, but the counter grows only in None.
    /// </summary>
    public override void ActionsToDo()
    {
        if (currentStage == Farming.Stage.stageType.None)
        {
            curGrowTime += 1;
        }

        if (curGrowTime >= growTime)
        {
            curGrowTime = 0;
            currentStage = Farming.Stage.stageType.plantGrass;
            cellPlant = Farming.MainController.instance.GetController<Farming.FieldsController>().findPlant(Plant.PlantType.grass);
            ResetProgress(0, 1);
            parentField.Save();
        }
    }
}
