/*
 * Completes when the employee controller reports a finished field process, and prepares a field
 * for that. When the mission initialises and includes this task, the field gets its owned state
 * and start stage. Init then readies the employee controller and makes the employee button scale
 * in.
 */
using Farming;
using UnityEngine;

public class TaskHireEmployee : Task
{
    [Header("Quest setup")]
    public Field field;
    public Stage.stageType stageToCompliteTask;
    public Stage.stageType fieldToStartStage;
    public bool fieldIsOwned = true;

    public override void Init()
    {
        base.Init();
        MainController.instance.GetController<EmployesController>().Initialize();
        repeatAmount = 1;
        (MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl).EmployeeButton.gameObject.AddComponent<ScaleObjectControll>().scaleObjectStartType = ScaleObjectStartType.OnEnable;
    }

    void OnEnable()
    {
        // Only career mode subscribes. OnDisable removes the handler in every mode, and removing a
        // delegate that was never added does nothing.
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.TUTORIAL)
        {
            EmployesController.onEndFieldProcess += QuestDone;
        }
    }

    void OnDisable()
    {
        EmployesController.onEndFieldProcess -= QuestDone;
    }

    public override void MissionInitialized()
    {
        base.MissionInitialized();

        if (MainController.instance.GetController<MissionController>().currentMission.tasks.Contains(this))
        {
            field.isPurchased = fieldIsOwned;
            field.PresetCurrentFieldStage(fieldToStartStage);
            field.SetIsNeedShowMessageAtTutorial(false);
        }
    }
    void QuestDone()
    {
        if ((bool)MainController.instance.GetController<MissionController>().currentMission && MainController.instance.GetController<MissionController>().currentMission.currentTask.Equals(this))
        {
            Debug.Log("Task Process Field quest was called:");
            Debug.Log("stageToCompliteTask: " + stageToCompliteTask);
            Progress();
        }
    }
}
