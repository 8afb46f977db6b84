/*
 * A craft place that turns crushed mass into silage through a staged field process. While the pit
 * is empty, a player whose car carries crushed mass gets an upload button. Unloading fills the
 * first input storage, and the input change moves the pit to fillCrushedMass and sets up the
 * field. At 97% field progress the pit moves to equalizeCrushedMass, which starts a timed
 * coroutine. The coroutine passes through makeSilos to harvestingSilos and swaps the crushed mass
 * for one silage. Harvesting to 97% removes the silage and returns to None. SetStage refreshes the
 * zone and label for currentStage, and free play saves the stage, label and field to PlayerPrefs.
 */
using UnityEngine;
using Farming;
using System.Linq;
using static Farming.Stage;
using System.Collections;

public class SiloPit : CraftPlace
{
    ScreenControl _sc;
    /// <summary>
    /// Resolved on first use and cached once found.
    /// </summary>
    ScreenControl sc
    {
        get
        {
            if (_sc == null)
            {
                _sc = MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl;
            }
            return _sc;
        }
    }

    [Header("-------------------------------------------------------------------------------")]

    public EnterZone enterZone;  
    public Field silosZoneField;
    public stageType currentStage;

    [Header("InfoVesualize")]
    public TextMesh fillAmountTextMesh;

    public float makeSilosDuration = 5f;
    Vehicle curPlayerCar;
    Coroutine makeSilos;

    /// <summary>
    /// Load runs first so the restored stage and label are in place before base.Init and SetStage.
    /// </summary>
    public override void Init()
    {
        Load();
        base.Init();
        SetStage();
    }

    private void OnEnable()
    {
        enterZone.OnPlayerEnter += CheckForUploadTrailer;
        enterZone.OnPlayerExit += OnPlayerLeaveZone;
        // The event is reached through the Field type, so this handler hears every field and
        // filters for silosZoneField itself.
        Field.StageAtCellComplite += OnCellChange;
    }

    private void OnDisable()
    {
        enterZone.OnPlayerEnter -= CheckForUploadTrailer;
        enterZone.OnPlayerExit -= OnPlayerLeaveZone;
        Field.StageAtCellComplite -= OnCellChange;
    }

    void CheckForUploadTrailer()
    {
        curPlayerCar = MainController.instance.GetController<PlayerController>().currentCar;
        if (curPlayerCar != null)
        {
            if (silosZoneField.fieldCell.Count == 0)
                return;

            // The button is offered only when the first cell is at None, the car holds crushed
            // mass and the first input storage has none yet.
            if (silosZoneField.fieldCell[0].currentStage == stageType.None && FindItemInStorages(curPlayerCar.GetComponentsInChildren<ItemStorage>(), ProductType.CrushedMass))
            {
                if (!inputStorages[0].Contains(x => x.productType == ProductType.CrushedMass))
                {
                    sc.ShowUploadButton(UploadTrailer);
                }
            }          
        }
    }

    void UploadTrailer()
    {
        ItemStorage carStorage;
        ItemStorage.FindStorageWithProduct(curPlayerCar.GetComponentsInChildren<ItemStorage>(), ProductType.CrushedMass, out carStorage);

        if (carStorage != null)
        {
            // Moves an amount of 1f of crushed mass from the car into the first input storage.
            ItemStorage.MoveProduct(carStorage, inputStorages[0], ProductType.CrushedMass, 1f);
        }

        OnPlayerLeaveZone();
    }

    void OnPlayerLeaveZone()
    {
        sc.HideUploadButton();
    }

    protected override void OnChangeInputStorages()
    {
        switch (currentStage)
        {
            // Only the None stage reacts to input changes; the later stages advance through field
            // progress and the coroutine.
            case stageType.None:
                if (inputStorages[0].Contains(x => x.productType == ProductType.CrushedMass))
                {
                    currentStage = stageType.fillCrushedMass;
                    SetStageToField(currentStage);
                }
                break;
        }

        SetStage();
    }

    void SetStageToField(stageType currentStage)
    {
        silosZoneField.PresetCurrentFieldStage(currentStage);
        silosZoneField.SetPresets();
        silosZoneField.AutoFill();

        // Saving is skipped when the field has no cells.
        if (silosZoneField.fieldCell.Count > 0)
            Save();
    }

    void OnCellChange(stageType stageType, stageType nextStageType, Field field, FieldCell cell)
    {
        if (field == silosZoneField)
        {
            switch (currentStage)
            {
                case stageType.fillCrushedMass:
                    // The stage advances at 97% summed progress rather than waiting for full
                    // completion.
                    if (silosZoneField.getSummaryProgressForPresets() >= 0.97f)
                    {
                        currentStage = stageType.equalizeCrushedMass;
                        SetStageToField(currentStage);
                    }
                    SetStage();
                    break;

                case stageType.harvestingSilos:
                    if (silosZoneField.getSummaryProgressForPresets() >= 0.97f)
                    {
                        currentStage = stageType.None;
                        SetStageToField(currentStage);
                        // Finishing the harvest removes the silage from the output and returns the
                        // pit to None.
                        outputStorage.RemoveProductByType(ProductType.Silos);
                    }
                    SetStage();
                    break;
            }
        }
    }

    void SetStage()
    {
        switch (currentStage)
        {
            case stageType.None:
                enterZone.gameObject.SetActive(true);

                if (fillAmountTextMesh != null)
                {
                    if (inputStorages[0].GetProductCount() > 0)
                    {
                        fillAmountTextMesh.text = StringParser.GetPercentString(inputStorages[0].GetProductAtStorageById(0).percents * 100) + "%";
                    }
                    else
                    {
                        fillAmountTextMesh.text = "0%";
                    }
                }
                break;

            case stageType.fillCrushedMass:
                enterZone.gameObject.SetActive(false);
                silosZoneField.PresetCurrentFieldStage(stageType.equalizeCrushedMass);
                fillAmountTextMesh.text = StringParser.GetPercentString(silosZoneField.getSummaryProgressForPresets() * 100) + "%";
                break;

            case stageType.equalizeCrushedMass:
                enterZone.gameObject.SetActive(false); 
                // The makeSilos handle keeps a second coroutine from starting when SetStage runs
                // again during equalize or makeSilos.
                if (makeSilos == null)
                {                   
                    makeSilos = StartCoroutine(MakeSilos(makeSilosDuration));
                }
                break;

            case stageType.makeSilos:
                enterZone.gameObject.SetActive(false);
                if (makeSilos == null)
                {
                    makeSilos = StartCoroutine(MakeSilos(makeSilosDuration));
                }
                break;

            case stageType.harvestingSilos:
                enterZone.gameObject.SetActive(false);
                silosZoneField.PresetCurrentFieldStage(stageType.None);
                // Zero progress toward the None preset shows HARVEST instead of 0%.
                if (silosZoneField.getSummaryProgressForPresets(true) == 0)
                {
                    fillAmountTextMesh.text = "HARVEST";
                }
                else
                {
                    fillAmountTextMesh.text = StringParser.GetPercentString(silosZoneField.getSummaryProgressForPresets() * 100) + "%";
                }
                break;
        }
    }

    /// <summary>
    /// Example: duration 5 gives five one-second waits; after them the label reads 5 sec, 4 sec, 3
    /// sec, 2 sec and 1 sec in turn, and then the pit moves to harvestingSilos.
    /// </summary>
    IEnumerator MakeSilos(float duration)
    {
        currentStage = stageType.makeSilos;
        SetStageToField(currentStage);
        fillAmountTextMesh.text = "WAIT";

        while (duration > 0)
        {
            yield return new WaitForSeconds(1f);
            fillAmountTextMesh.text = duration.ToString() + " sec";
            duration -= 1f;
        }

        currentStage = stageType.harvestingSilos;
        SetStageToField(currentStage);

        if (inputStorages[0].GetProductCount() > 0)
        {
            inputStorages[0].RemoveProductByType(ProductType.CrushedMass);
        }

        outputStorage.AddProduct(ProductType.Silos, 1f);

        // Cleared before SetStage so that a later equalize stage can start a fresh coroutine.
        makeSilos = null;
        SetStage();
    }

    [ContextMenu("Save")]
    void Save()
    {
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
        {
            // The stage is stored as its int value and the label as its current text.
            PlayerPrefs.SetInt("siloPit_CurrentStage", (int)currentStage);
            PlayerPrefs.SetString("siloPit_AmountText", fillAmountTextMesh.text);

            silosZoneField.Save();
        }
    }

    void Load()
    {
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
        {
            // With no saved key GetInt returns 0, so the stage becomes the member whose value is
            // 0.
            currentStage = (stageType)PlayerPrefs.GetInt("siloPit_CurrentStage");
            fillAmountTextMesh.text = PlayerPrefs.GetString("siloPit_AmountText");
        }
    }
}
