/*
 * Completes when a chosen field finishes a chosen stage. When the mission initialises and includes
 * this task, the field is preset with its auto fill fraction, ownership, starting stage and,
 * optionally, a plant and an object. The static Field.StageComplite event is heard while this
 * component is enabled, and each field's stage completion is checked against this task's field and
 * stage.
 */
using UnityEngine;

namespace Farming
{
    public class TaskProcessField : Task
    {
        [Header("Quest setup")]
        public Stage.stageType stageToCompliteTask;
        public Stage.stageType fieldToStartStage;

        [Header("Field setup")]
        public Field field;
        public Plant fieldPlant;
        public FieldObject fieldObject;

        /// <summary>
        /// A fraction that the inspector limits to 0..1, handed to the field's
        /// PresetAutoFillProcent when the mission initialises.
        /// </summary>
        [Range(0, 1)]
        public float fieldFinishProgress = 0.01f;
        public bool fieldIsOwned = true;
  
        void OnEnable()
        {
            Field.StageComplite += QuestDone;
        }

        public override void MissionInitialized()
        {
            base.MissionInitialized();

            if (MainController.instance.GetController<MissionController>().currentMission.tasks.Contains(this))
            {
                field.PresetAutoFillProcent(fieldFinishProgress);
                field.isPurchased = fieldIsOwned;
                field.PresetCurrentFieldStage(fieldToStartStage);
                // A null plant or object is simply not preset.
                if (fieldPlant != null)
                {
                    field.PresetPlant(fieldPlant);
                }
                if (fieldObject != null)
                {
                    field.PresetObject(fieldObject);
                }
            }
        }
 
        void OnDisable()
        {
            Field.StageComplite -= QuestDone;
        }
        void QuestDone(Stage.stageType eventStage, Field questField)
        {
            if (MainController.instance.GetController<MissionController>().currentMission && MainController.instance.GetController<MissionController>().currentMission.currentTask.Equals(this))
            {
                Debug.Log("Task Process Field quest was called:");
                Debug.Log("stageToCompliteTask: " + stageToCompliteTask);
                Debug.Log("eventStage: " + eventStage);
                Debug.Log("stageToCompliteTask.Equals(eventStage): " + stageToCompliteTask.Equals(eventStage));
                Debug.Log("field.Equals(questField): " + field.Equals(questField));
                // Both the stage and the field must match, so the right stage finishing on another
                // field is ignored.
                if (stageToCompliteTask.Equals(eventStage) && field.Equals(questField))
                {
                    Progress();
                }
            }
        }

        public override void Init()
        {
            base.Init();
            repeatAmount = 1;
        }
    }
}
