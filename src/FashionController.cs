/*
 * Offers the player a paid employee to finish a field stage. Every field's FillAction reports a
 * field and a stage. If the table has an entry for that stage, the control screen shows a hire
 * button with that entry's cost and text. Pressing the button charges gold through GoldController.
 * On success the field is filled, its navigator is shown and the player exits the car. Ten seconds
 * later OnActivateNavigator hides the navigator, deactivates the car's addon and raises
 * onEndFieldProcess. _field and _stage hold the latest offer, which the purchase then uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Farming;
using OneLine;
using UnityEngine;

/// <summary>
/// One row of the hire table: the field stage it applies to, its gold price and the button label.
/// </summary>
[Serializable]
public class EmployeeActionData
{
    [Weight(2f)]
    public FieldRayCaster.FieldRayCasterType actionType;
    [Weight(1f)]
    public int cost;
    [Weight(4f)]
    public string actionText;
}

public class EmployesController : Controller
{
    ScreenControl screenControl;                          

    /// <summary>
    /// Looked up by actionType with FirstOrDefault, so when types repeat only the first entry is
    /// used.
    /// </summary>
    [SerializeField, OneLine(Header = LineHeader.Short), HideLabel]
    EmployeeActionData[] employeeActionData;

    Field _field;
    FieldRayCaster.FieldRayCasterType _stage;

    public System.Action EmployeeOffAction;
    public System.Action<GameObject> ExitCarAction;

    public GameObject currentCar;

    public static System.Action onEndFieldProcess;

    private void Start()
    {
        if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.FREEPLAY)
        {
            Initialize();
        }
    }

    public void Initialize()
    {
        screenControl = MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl;

        // Clearing the listeners first keeps repeated Initialize calls from stacking several
        // BuyEmployee handlers on the button.
        screenControl.EmployeeButton.onClick.RemoveAllListeners();
        screenControl.EmployeeButton.onClick.AddListener(BuyEmployee);

        ExitCarAction += SetCurrentCar;

        FieldGroup[] fieldGroups = MainController.instance.GetController<FieldsController>().Fields;

        foreach (var group in fieldGroups)
        {
            foreach (var field in group.fields)
            {
                field.FillAction += HiringEmployees;
            }
        }

        // Hides the hire button, but hides the navigator only when no car is recorded, so the
        // navigator set active by a purchase stays up while a car is current.
        EmployeeOffAction += () =>
        {                                          
            if (screenControl != null) screenControl.ShowEmployeeButton(false);
            if (currentCar == null && _field != null) _field.Navigator.SetActive(false);
        };

        // Free play makes every hire cost 0; this only takes effect when Initialize is called in
        // that mode, since Start skips Initialize there.
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
        {
            foreach (var actionData in employeeActionData)
            {
                actionData.cost = 0;
            }
        }
    }

    void SetCurrentCar(GameObject car)
    {
        currentCar = car;                   
    }

    /// <summary>
    /// Stages with no table entry are ignored and leave the previous _field and _stage in place.
    /// </summary>
    void HiringEmployees(Field field, FieldRayCaster.FieldRayCasterType stage)
    {
        EmployeeActionData data = GetDataByType(stage);

        if (data == null)
            return;           

        _field = field;              
        _stage = stage;

        if (screenControl != null)
        {
            screenControl.ShowEmployeeButton(true);
            screenControl.SetEmployeeCostText(data.cost.ToString());
            screenControl.SetEmployeeActionText(data.actionText);
        }
    }

    /// <summary>
    /// Reached only by name through Invoke; _field and currentCar must both be set when it runs, as
    /// both are used directly.
    /// </summary>
    void OnActivateNavigator()
    {
        // при прохождении ФФ раздать игроку ежедневные награды                    
        if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.FREEPLAY)
        {
            VALRABEX.Plugins.DailyReward.DailyRewardScript.instance.CheckAndShow();
        }

        _field.Navigator.gameObject.SetActive(false);
        currentCar.GetComponent<SomeOwner>().AddonDeactivate();                  

        if (onEndFieldProcess != null) onEndFieldProcess();
    }

    int boughtEmployeesCount = 0;

    public void BuyEmployee()
    {
        // The price comes from the entry for _stage, the latest offered stage; the first callback
        // holds the success steps and the second is empty.
        MainController.instance.GetController<GoldController>().TryBuy(GetDataByType(_stage).cost,
            () =>
            {                
                boughtEmployeesCount++;
                _field.FullField();
                _field.Navigator.SetActive(true);
                screenControl.ShowEmployeeButton(false);
                MainController.instance.GetController<PlayerController>().player_walking.ExitCar();       
         
                // The string must match the method name exactly, or nothing runs after the delay.
                Invoke("OnActivateNavigator", 10f);
                
                // Only free play sends the per-stage event; the purchase-count event below is sent
                // in every mode.
                if (DataController.Instance.mode == DataController.GameMode.FREEPLAY)
                {
                    string eventName = "hire employee";
                    System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
                    parameters.Add("stage type", _stage);
                    UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);
                }

                string eventName2 = "employer bought";
                Dictionary<string, object> parameters2 = new Dictionary<string, object>();
                parameters2.Add("count of bought employers", boughtEmployeesCount);
                UnityEngine.Analytics.Analytics.CustomEvent(eventName2, parameters2);
            },
            () =>
            { 
            }
        );
    }

    private EmployeeActionData GetDataByType(FieldRayCaster.FieldRayCasterType type)
    {
        return employeeActionData.FirstOrDefault(x => x.actionType == type);
    }
}
