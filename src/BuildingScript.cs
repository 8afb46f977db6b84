/*
 * Turns groups of scene objects on and off to show a building at one of several ordered
 * construction stages. Each stage lists objects to switch on and objects to switch off. Moving
 * forward applies those lists, and moving back inverts them for each stage passed. The step
 * methods all go through SetStage(int), which works out the change from currentStage, their only
 * shared state, and then stores the new index.
 */
using UnityEngine;

//1) На префаб здания добавляем этот скрипт.
//2) В инспекторе указываем стадии строительства здания - проиндексированные по времени стадии, которые будут включаться и выключаться.
[System.Serializable]
[SelectionBase]
public class BuildingScript : MonoBehaviour
{
    public bool useDebug = false;

    /// <summary>
    /// Index of the stage last applied. After a reset it holds -1 until the next SetStage clamps it
    /// to 0.
    /// </summary>
    [HideInInspector]
    public int currentStage;

    /// <summary>
    /// SetStage indexes this directly, so it expects at least one stage and non-null arrays in
    /// every stage.
    /// </summary>
    [Header("Стадии строительства")]
    public Stage[] stages;

    [System.Serializable]
    public struct Stage
    {
        public string description;
        [Header("Объекты ВКЛЮЧАЮТСЯ")]
        public GameObject[] objectsToActivate;
        [Header("Объекты ВЫКЛЮЧАЮТСЯ")]
        public GameObject[] objectsToDeactivate;
    }
    //Увеличить на одну стадию
    public void NextStage()
    {
        // Clamped, so on the last stage this re-applies that stage instead of moving past it.
        int targetStage = Mathf.Clamp(this.currentStage + 1, 0, stages.Length - 1);
        SetStage(targetStage);
    }
    //Уменьшить на одну стадию
    public void PreviousStage()
    {
        int targetStage = Mathf.Clamp(this.currentStage - 1, 0, stages.Length - 1);
        SetStage(targetStage);
    }
    //Сбросить до начальной стадии
    public void ResetStage()
    {
        SetStage(-1);
    }
    //Завершить последней стадией
    public void FullStage()
    {
        SetStage(stages.Length - 1);
    }
    //Обновить текущую стадию
    public void SetStage()
    {
        // Passes the stored index as it is. After a reset that is -1, which runs the reset again.
        // Otherwise the target equals the clamped stored stage, so only stage 0's lists can be
        // re-applied.
        SetStage(currentStage);
    }
    //Установить конкретную стадию
    public void SetStage(int _stage)
    {
        // Clamping first turns the -1 left by a reset into 0; lastStage keeps this value for the
        // log messages.
        int lastStage = this.currentStage = Mathf.Clamp(this.currentStage, 0, stages.Length - 1);

        if (useDebug == true)
        {
            Debug.Log(string.Format("Попытка текущей стадии {0} замененить на {1}!", lastStage, _stage));
        }
        // Reset: undoes every stage from last to first, then applies stage 0 through a nested
        // call.
        if (_stage == -1)
        {
            for (int i = stages.Length - 1; i >= 0; i--)
            {
                if (stages[i].objectsToActivate.Length > 0)
                {
                    for (int x = 0; x < stages[i].objectsToActivate.Length; x++)
                    {
                        if (stages[i].objectsToActivate[x])
                        {
                            stages[i].objectsToActivate[x].SetActive(false);
                        }
                    }
                }
                if (stages[i].objectsToDeactivate.Length > 0)
                {
                    for (int y = 0; y < stages[i].objectsToDeactivate.Length; y++)
                    {
                        if (stages[i].objectsToDeactivate[y])
                        {
                            stages[i].objectsToDeactivate[y].SetActive(true);
                        }
                    }
                }
            }
            // The nested call stores 0, then the outer call reaches the final check with _stage -1
            // and stores -1. Example: from stage 3 the nested call inverts stages 3 to 1 again and
            // stores 0, and the outer one then stores -1.
            SetStage(0);
        }
        else
        {
            // Stage 0 needs this explicit step: the backward loop stops above the target, and the
            // forward loop never runs for target 0.
            if (_stage == 0)
            {
                if (stages[0].objectsToActivate.Length > 0)
                {
                    for (int i = 0; i < stages[0].objectsToActivate.Length; i++)
                    {
                        if (stages[0].objectsToActivate[i])
                        {
                            stages[0].objectsToActivate[i].SetActive(true);
                        }
                    }
                }
                if (stages[0].objectsToDeactivate.Length > 0)
                {
                    for (int i = 0; i < stages[0].objectsToDeactivate.Length; i++)
                    {
                        if (stages[0].objectsToDeactivate[i])
                        {
                            stages[0].objectsToDeactivate[i].SetActive(false);
                        }
                    }
                }
            }
            // Runs for stage 0 too, so the stages above it are reverted
            {
                // Forward: applies every stage from the stored one to the target, both included
                // and in order, so a later stage can switch off what an earlier one switched on.
                // Example: stored 1, target 3 applies stages 1, 2 and 3.
                if (currentStage < _stage)
                {
                    for (int i = currentStage; i <= _stage; i++)
                    {
                        if (stages[i].objectsToActivate.Length > 0)
                        {
                            for (int x = 0; x < stages[i].objectsToActivate.Length; x++)
                            {
                                if (stages[i].objectsToActivate[x])
                                {
                                    stages[i].objectsToActivate[x].SetActive(true);
                                }
                            }
                        }
                        if (stages[i].objectsToDeactivate.Length > 0)
                        {
                            for (int y = 0; y < stages[i].objectsToDeactivate.Length; y++)
                            {
                                if (stages[i].objectsToDeactivate[y])
                                {
                                    stages[i].objectsToDeactivate[y].SetActive(false);
                                }
                            }
                        }
                    }
                }
                else if (currentStage > _stage)
                {
                    // Backward: inverts stages from the stored one down to just above the target,
                    // keeping the target's own changes. Example: stored 3, target 1 inverts 3,
                    // then 2.
                    for (int i = currentStage; i > _stage; i--)
                    {
                        if (stages[i].objectsToActivate.Length > 0)
                        {
                            for (int x = 0; x < stages[i].objectsToActivate.Length; x++)
                            {
                                if (stages[i].objectsToActivate[x])
                                {
                                    stages[i].objectsToActivate[x].SetActive(false);
                                }
                            }
                        }
                        if (stages[i].objectsToDeactivate.Length > 0)
                        {
                            for (int y = 0; y < stages[i].objectsToDeactivate.Length; y++)
                            {
                                if (stages[i].objectsToDeactivate[y])
                                {
                                    stages[i].objectsToDeactivate[y].SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
        // The index and the second log change only when the target differs from the stored stage.
        if (currentStage < _stage || currentStage > _stage || currentStage == -1)
        {
            currentStage = _stage;
            if (useDebug == true)
            {
                Debug.Log(string.Format("Текущая стадия {0} заменена {1}!", lastStage, _stage));
            }
        }
    }
}
