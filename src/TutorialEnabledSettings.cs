/*
 * In tutorial mode, sets the object active or inactive at Start to match enabledStateInTutorial.
 * In any other mode it leaves the object as it is, and subclasses can override Start.
 */
using Farming;
using UnityEngine;

public class TutorialEnabledSettings : MonoBehaviour
{
    [Header("TutorialEnabledSettings")]
    [SerializeField]
    private bool enabledStateInTutorial = false;

    protected virtual void Start()
    {
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.TUTORIAL)
        {
            gameObject.SetActive(enabledStateInTutorial);
        }
    }
}
