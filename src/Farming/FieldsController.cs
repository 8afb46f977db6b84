/*
 * Central controller for all field groups. It saves stage timers and stamps the time on
 * vehicle-data save events, ticks every group each frame, and answers stage questions from the
 * configured stage libraries. isLibraryContainsStages decides whether one stage may follow another
 * for a field type. GetMostLikelyNextStage uses it to pick a following stage and fetches that
 * stage's timing from FieldData, and GetTimeToNextStage adds an aging penalty per field use.
 * Losing application focus stores the current time, and regaining focus adds the elapsed seconds
 * to each field's stage timer.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


namespace Farming
{
    /// <summary>
    /// Pairs a candidate stage with how many times GetMostLikelyNextStage accepted it.
    /// </summary>
    public class FieldCounter_ForFindLikelyStage
    {
        public Stage.stageType stage;
        public int count;
    }

    public class FieldsController : Controller
    {   
        public SimpleStageLibrary[] stageLibrarys;
        /// <summary>
        /// Seconds added to the next-stage time for each use of a field.
        /// </summary>
        public float fieldAgingTime = 30;

        public FieldGroup[] Fields;
        [SerializeField] 
        VehicleDataController vehicleDataController;

        bool isFocus;
        /// <summary>
        /// Preference key under which DateTimeSaver keeps the last save or focus-loss time;
        /// GetDifference measures from it.
        /// </summary>
        string dateTimePrefKey = "savedDateTime";

        /// <summary>
        /// Subscribes to the vehicle data controller's save and load events, so
        /// vehicleDataController must be assigned in the inspector.
        /// </summary>
        public void Awake()
        {
            vehicleDataController.OnSave += Save;
            vehicleDataController.OnLoad += Load;
        }


        /// <summary>
        /// Saves each group's stage timers, then stamps the current time so elapsed offline time
        /// can be measured later.
        /// </summary>
        void Save()
        {
            Debug.Log("Save FieldController");

            foreach (var fieldGroup in Fields)
            {
                fieldGroup.SaveConcretData();
            }

            DateTimeSaver.SetDateTime(dateTimePrefKey, System.DateTime.Now);
        }

        void Load()
        {
            foreach (var fieldGroup in Fields)
            {
            }
        }

        /// <summary>
        /// Seconds since the time stored under dateTimePrefKey, as computed by DateTimeSaver.
        /// </summary>
        public int GetDifference()
        {
            return DateTimeSaver.GetDifferenceInSeconds(dateTimePrefKey);
        }


        /// <summary>
        /// Uses the first library whose fieldType matches; First throws InvalidOperationException
        /// if none does. With currentStage None, nextStage must be the first stage of some culture.
        /// Otherwise nextStage must come directly after the first occurrence of currentStage in a
        /// culture's list. A nextStage of None is accepted at once for plain libraries, and for
        /// extended ones when a culture contains currentStage. Only the extended branch outputs a
        /// FieldObject.
        /// </summary>
        public bool isLibraryContainsStages(Stage.stageType currentStage, Stage.stageType nextStage, FieldType fieldType, out FieldObject fieldObject)
        {
            var curLib = stageLibrarys.First(x => x.fieldType == fieldType);

            #region Если библиотека StageLibrary 
            if (curLib is StageLibrary)
            {
                fieldObject = null;

                var cultures = (curLib as StageLibrary).cultures;

                foreach (var c in cultures)
                {
                    if (currentStage == Stage.stageType.None)
                    {
                        if (c.stages[0] == nextStage)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (nextStage == Stage.stageType.None)
                        {
                            return true;
                        }

                        // Example: with stages LoosenSoil, plantWheat, watering, harvestingWheat,
                        // a current plantWheat has index 1. A next of watering equals stages[2],
                        // so the result is true; a next of harvestingWheat gives false.
                        if (c.stages.Contains(nextStage) && c.stages.Contains(currentStage))
                        {
                            int index = c.stages.IndexOf(currentStage);
                            if (index < c.stages.Count - 1)
                            {
                                if (c.stages[index + 1].Equals(nextStage))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region Иначе (ExtendedStageLibrary)
            else if (curLib is ExtendedStageLibrary)
            {
                // Returns the object stored with the accepted stage: the first stage's object when
                // starting from None, the current stage's object when next is None, and otherwise
                // the object of the following stage.
                var cultures = (curLib as ExtendedStageLibrary).cultures;

                foreach (var c in cultures)
                {
                    if (currentStage == Stage.stageType.None)
                    {
                        if (c.stages[0].stage == nextStage)
                        {
                            fieldObject = c.stages[0].obj;
                            return true;
                        }
                    }
                    else if (c.stages.Any(x => x.stage == currentStage))
                    {
                        if (nextStage == Stage.stageType.None)
                        {
                            fieldObject = c.stages.First(x => x.stage == currentStage).obj;
                            return true;
                        }

                        if (c.stages.FirstOrDefault(x => x.stage == nextStage) != null)
                        {
                            int index = c.stages.IndexOf(c.stages.First(x => x.stage == currentStage));
                            if (index < c.stages.Count - 1)
                            {
                                if (c.stages[index + 1].stage.Equals(nextStage))
                                {
                                    fieldObject = c.stages[index + 1].obj;
                                    return true;
                                }
                            }
                        }
                    } 
                }
            }
            #endregion
          
            fieldObject = null;
            return false;
        }

        /// <summary>
        /// Returns the plant of the first culture, across libraries in array order, whose plant has
        /// the given type, or null when no culture has one.
        /// </summary>
        public Plant findPlant(Plant.PlantType plantType)
        {
            for (int i = 0; i < stageLibrarys.Length; i++)
            {
                if (stageLibrarys[i] is StageLibrary)
                {
                    foreach (var c in (stageLibrarys[i] as StageLibrary).cultures)
                    {
                        if (c.plant != null && c.plant.type.Equals(plantType))
                        {
                            return c.plant;
                        }
                    }
                }
                else if (stageLibrarys[i] is ExtendedStageLibrary)
                {
                    foreach (var c in (stageLibrarys[i] as ExtendedStageLibrary).cultures)
                    {
                        if (c.plant != null && c.plant.type.Equals(plantType))
                        {
                            return c.plant;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches only extended libraries, stage by stage, for the first attached object of the
        /// given type, or null when none matches.
        /// </summary>
        public FieldObject findFieldObject(FieldObject.FieldObjectType fieldObjectType)
        {
            for (int i = 0; i < stageLibrarys.Length; i++)
            {
                if (stageLibrarys[i] is ExtendedStageLibrary)
                {
                    foreach (var c in (stageLibrarys[i] as ExtendedStageLibrary).cultures)
                    {
                        for (int j = 0; j < c.stages.Count; j++)
                        {
                            if (c.stages[j].obj != null && c.stages[j].obj.fieldObjectType.Equals(fieldObjectType))
                            {
                                return c.stages[j].obj;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Texture tile the field type starts from; like isLibraryContainsStages, it throws when no
        /// library has that type.
        /// </summary>
        public Vector2 GetDefaultFieldTexturePosByType(FieldType type)
        {
            var lib = stageLibrarys.First(x => x.fieldType == type);
            return lib.defaultFieldTexturePos;
        }

        /// <summary>
        /// Drives every group's field actions once per frame.
        /// </summary>
        void Update()
        {
            foreach (var field in Fields)
            {
                field.UpdateActions();
            }
        }

        /// <summary>
        /// Tries every stageType value as the next stage after currentStage and counts the accepted
        /// ones other than None. Each enum value is tried once, so every counter ends at 1, and the
        /// strict comparison keeps the first accepted stage in enum order. The result is
        /// FieldData's entry for that stage, or null when FieldData has none.
        /// </summary>
        public FieldStageData GetMostLikelyNextStage(Stage.stageType currentStage, FieldType fieldType)
        {
            List<FieldCounter_ForFindLikelyStage> counters = new List<FieldCounter_ForFindLikelyStage>();

            var stages = System.Enum.GetValues(typeof(Stage.stageType)).Cast<Stage.stageType>().ToArray();
            FieldObject ignoredFieldObject = new FieldObject();

            for (int i = 0; i < stages.Length; i++)
            {
                if (isLibraryContainsStages(currentStage, stages[i], fieldType, out ignoredFieldObject))
                {
                    if (stages[i] == Stage.stageType.None)
                    {
                        continue;
                    }

                    var counter = counters.FirstOrDefault(x => x.stage == stages[i]);
                    if (counter != null)
                    {
                        counter.count++;
                    }
                    else
                    {
                        counters.Add(new FieldCounter_ForFindLikelyStage { stage = stages[i], count = 1 });
                    }
                }
            }

            // When no stage follows currentStage, such as after a final harvest, the search
            // restarts from None and so returns a culture's starting stage.
            if (counters.Count == 0) return GetMostLikelyNextStage(Stage.stageType.None, fieldType);
            var maxCounter = counters[0];

            for (int i = 1; i < counters.Count; i++)
            {
                if (counters[i].count > maxCounter.count)
                {
                    maxCounter = counters[i];
                }
            }

            return FieldData.instance.GetFieldStageDataByType(maxCounter.stage);
        }


        /// <summary>
        /// Passes field.nextStage as the current stage, so the time is for the stage after the
        /// field's pending one. The result is that stage's timeBeforeStage plus fieldAgingTime per
        /// use: 60 with 3 uses and the default aging of 30 gives 60 + 90 = 150.
        /// </summary>
        public float GetTimeToNextStage(Field field)
        {
            var fieldData = GetMostLikelyNextStage(field.nextStage, field.fieldType);

            return fieldData.timeBeforeStage + field.GetUsageCount() * fieldAgingTime;
        }

        /// <summary>
        /// Same stage lookup as GetTimeToNextStage, returning the whole data entry instead of a
        /// time.
        /// </summary>
        public FieldStageData GetDataToNextStage(Field field)
        {
            return GetMostLikelyNextStage(field.nextStage, field.fieldType);
        }

        /// <summary>
        /// The difference is measured from whichever of the last save or the last focus loss
        /// stamped the key most recently.
        /// </summary>
        void OnApplicationFocus(bool hasFocus)
        {
            isFocus = hasFocus;

            if (isFocus)
            {
                var difference = GetDifference();

                foreach (var fieldGroup in Fields)
                {
                    foreach (var field in fieldGroup.fields)
                    {
                        field.AddTimeToStageTimer(difference);
                    }
                }
            }
            else
            {
                DateTimeSaver.SetDateTime(dateTimePrefKey, System.DateTime.Now);
            }
        }
    }
}
