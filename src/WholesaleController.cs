/*
 * Simulates wholesale prices for each product as a rolling series of stepsCount keys; the key at
 * GetMiddle is the current price and later keys are already generated future prices. On Start it
 * loads the series from a binary file or generates new ones. It then advances by the whole
 * oneStepTime intervals that have passed since the saved timestamp and copies each middle price
 * into the product's sell cost. Update repeats this check every oneStepTime unscaled seconds, and
 * a coroutine scans future keys for price rises to schedule notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DG.Tweening;
using UnityEngine;
using Farming;

public class WholesaleController : Controller
{
    /// <summary>
    /// Bounds come from the inspector; steps, keys and tendency flags are restored from the file by
    /// list position, so the order must match the order that was saved.
    /// </summary>
    [SerializeField] [OneLine.OneLine(Header = OneLine.LineHeader.Short)] [OneLine.HideLabel] private List<WholesaleProductData> wholesaleProductDatas = new List<WholesaleProductData>();

    [Header("Settings")]
    [SerializeField] private int oneStepTime = 900;
    [SerializeField] private int stepsCount = 100;
    /// <summary>
    /// The tendency may flip only on steps whose index is a multiple of this, with probability
    /// chanceToChangeTendention.
    /// </summary>
    [SerializeField] private int stepToChangeTendention = 30;
    [SerializeField] private float chanceToChangeTendention = 0.2f;

    [Header("Data")]
    [SerializeField] private ProductData productData;
    [SerializeField] private WholesaleValueSetter valueSetter;

    [Header("Other")]
    [SerializeField] private string dateTimeKey = "wholesaleControllerDT";
    /// <summary>
    /// LoadDefault sets this around its regeneration to force a random start price for every
    /// product.
    /// </summary>
    [SerializeField] private bool isNeedRandomSetStartValue;

    private float timer;
    private const string path = "/WholesalesData_v1_0.dat";
    public int secondForSendNewNotification = 43200; // 12 hours

    private void Start()
    {
        // Loading must come first so MoveSteps shifts the restored series rather than empty data.
        LoadData();
        MoveSteps();

        if(!NotificationNotifier.instance.isSendWholeSaleNotifications)
        {
            StartCoroutine(cr_SendNotifications());
        }
    }

    private void MoveSteps()
    {
        // Example: 2000 elapsed seconds with 900-second steps advances 2 steps and leaves 200
        // seconds over.
        int elapsedSeconds = DateTimeSaver.GetDifferenceInSeconds(dateTimeKey);
        MoveListForSteps(elapsedSeconds / oneStepTime);
        SaveData();
        // Runs after SaveData, which stamps the current time, and backdates by the leftover 200
        // seconds so the partial step counts toward the next advance.
        DateTimeSaver.SetDateTime(dateTimeKey, DateTime.Now.AddSeconds(-(elapsedSeconds % oneStepTime)));

        SetCosts();
    }

    private void Update()
    {
        timer += Time.unscaledDeltaTime;

        // The timer only triggers a recheck; the number of steps still comes from the saved
        // timestamp.
        if(timer >= oneStepTime)
        {
            timer = 0;
            MoveSteps();
        }
    }

    private void MoveListForSteps(int pastSteps)
    {
        foreach (var wData in wholesaleProductDatas)
        {
            var steps = wData.GetSteps();
            if (steps != null)
            {
                CalculateValuesForData(wData, false, pastSteps);
            }
        }
    }

    private void SetCosts()
    {
        if (productData)
        {
            foreach (var wData in wholesaleProductDatas)
            {
                // Only products that have keys get a price; the middle key becomes the sell cost.
                if(wData.IsHasKeys())
                    productData.GetProductByType(wData.type).sellCost = wData.GetKeyById(GetMiddle()).value;
            }
        }
    }

    #region save
    [ContextMenu("ClearData")]
    private void ClearData()
    {
        File.Delete(Application.persistentDataPath + path);
    }

    [ContextMenu("SaveData")]
    private void SaveData()
    {
        using (FileStream file = File.Create(Application.persistentDataPath + path))
        {
            BinaryFormatter bf = new BinaryFormatter();
            Debug.Log("<b>File saved at: </b>" + Application.persistentDataPath + path);

            SaveData data = new SaveData();

            data.wholesaleProductValueDatas.Clear();
            for(int i = 0; i < wholesaleProductDatas.Count; i++)
            {
                // Copies into the base WholesaleValueStepsData type so the file holds only types
                // that SaveDataBinder accepts; product type and bounds are not saved.
                var wData = new WholesaleValueStepsData();

                // The step array and key list are passed by reference, not copied.
                wData.SetStep(wholesaleProductDatas[i].GetSteps());
                wData.isDownTendention = wholesaleProductDatas[i].isDownTendention;
                wData.isUpTendention = wholesaleProductDatas[i].isUpTendention;
                wData.SetKeys(wholesaleProductDatas[i].GetKeys());

                data.wholesaleProductValueDatas.Add(wData);
            }

            bf.Serialize(file, data);
        }

        // Stamping the current time marks the saved series as current, so the next MoveSteps
        // counts from here.
        DateTimeSaver.SetDateTime(dateTimeKey, DateTime.Now);
    }

    [ContextMenu("LoadData")]
    public void LoadData()
    {
        if (File.Exists(Application.persistentDataPath + path))
        {
            Debug.Log("<b>Load File:</b> " + Application.persistentDataPath + path);

            using (FileStream file = File.Open(Application.persistentDataPath + path, FileMode.Open))
            {
                SaveData data;
                BinaryFormatter bf = new BinaryFormatter();
                // The binder limits which types deserialization may create; a rejected type throws
                // SerializationException, which is handled below.
                bf.Binder = new SaveDataBinder();

                try
                {
                    data = (SaveData)bf.Deserialize(file);
                }
                catch (SerializationException exp)
                {
                    Debug.Log(exp.Message);
                    file.Close();
                    LoadDefault();
                    return;
                }

                // Saved entries go to products by position: the i-th saved series goes to the i-th
                // product in the inspector list.
                for(int i = 0; i < data.wholesaleProductValueDatas.Count; i++)
                {
                    wholesaleProductDatas[i].SetStep(data.wholesaleProductValueDatas[i].GetSteps());
                    wholesaleProductDatas[i].isDownTendention = data.wholesaleProductValueDatas[i].isDownTendention;
                    wholesaleProductDatas[i].isUpTendention = data.wholesaleProductValueDatas[i].isUpTendention;
                    wholesaleProductDatas[i].SetKeys(data.wholesaleProductValueDatas[i].GetKeys());
                }
            }
        }
        else
        {
            LoadDefault();
        }
    }

    /// <summary>
    /// Builds a full new series with a random start price for every product, then saves it and
    /// applies the middle prices.
    /// </summary>
    private void LoadDefault()
    {
        isNeedRandomSetStartValue = true;
        CalculateValue();
        isNeedRandomSetStartValue = false;

        SaveData();

        SetCosts();
    }

    /// <summary>
    /// Accepts only SaveData, the wholesale step and key types, primitives, strings, and arrays or
    /// List&lt;&gt; of these; any other type name throws.
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder
    {
        private static readonly Type[] allowedTypes = { typeof(SaveData), typeof(WholesaleValueStepsData), typeof(WholesaleValueStep), typeof(WholesaleKeyframe) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);

            if (type == null || !IsAllowed(type))
                throw new SerializationException("Unexpected type in save data: " + typeName);

            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays and lists are judged by their element type, e.g. List<WholesaleKeyframe>
            // passes because WholesaleKeyframe is listed.
            if (type.IsArray)
                return IsAllowed(type.GetElementType());

            if (type.IsPrimitive || type == typeof(string))
                return true;

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsAllowed(type.GetGenericArguments()[0]);

            return Array.IndexOf(allowedTypes, type) >= 0;
        }
    }
    #endregion

    #region other
    [ContextMenu("CalculateValues")]
    private void CalculateValue()
    {
        foreach (var data in wholesaleProductDatas)
        {
            CalculateValuesForData(data, isNeedInit: true);
        }
    }

    /// <summary>
    /// Products with a zero bound are left untouched. A full rebuild happens on init or when at
    /// least stepsCount steps have passed; otherwise the series shifts. Example with 100 steps and
    /// pastSteps 3: keys 0-2 are removed, steps 3-99 move to 0-96, and steps 97-99 are generated
    /// from the previous value. With pastSteps 0 nothing is generated.
    /// </summary>
    private void CalculateValuesForData(WholesaleProductData data, bool isNeedInit, int pastSteps = 0)
    {
        if (data.minSellCost != 0 && data.maxSellcost != 0)
        {
            if (isNeedRandomSetStartValue || pastSteps >= stepsCount)
            {
                // The int Random.Range excludes its maximum, so the start price runs from
                // minSellCost to maxSellcost minus one.
                data.startValue = UnityEngine.Random.Range(data.minSellCost, data.maxSellcost);
            }

            WholesaleValueStep[] steps;
            int startForCalculate = 0;

            if (isNeedInit || pastSteps >= stepsCount)
            {
                steps = new WholesaleValueStep[stepsCount];
                data.InitKeys();
            }
            else
            {
                steps = data.GetSteps();

                for(int i = 0; i < pastSteps; i++)
                {
                    data.RemoveKey(0);
                }

                for(int i = pastSteps; i < steps.Length; i++)
                {
                    steps[i - pastSteps] = steps[i];
                }

                startForCalculate = stepsCount - pastSteps;
            }

            for (int j = startForCalculate; j < stepsCount; j++)
            {
                steps[j] = new WholesaleValueStep();

                // The first step starts from startValue; each later step continues from the
                // previous step's value.
                steps[j].valueBefore = (j == 0) ? data.startValue : steps[j - 1].value;
                steps[j].value = steps[j].valueBefore + valueSetter.GetValue(data.maxSellcost, data.isUpTendention, data.isDownTendention);
                // The key stores the value truncated to int, while the step keeps the float.
                data.AddKey((int)steps[j].value);

                // Going past a bound forces the tendency back toward the range; inside the bounds
                // the tendency can flip at random every stepToChangeTendention steps.
                if (steps[j].value < data.minSellCost)
                {
                    data.isUpTendention = true;
                    data.isDownTendention = false;
                }
                else if (steps[j].value > data.maxSellcost)
                {
                    data.isUpTendention = false;
                    data.isDownTendention = true;
                }
                else if (j % stepToChangeTendention == 0 && UnityEngine.Random.Range(0f, 1f) < chanceToChangeTendention)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        data.isUpTendention = true;
                        data.isDownTendention = false;
                    }
                    else
                    {
                        data.isUpTendention = false;
                        data.isDownTendention = true;
                    }
                }
            }

            data.SetStep(steps);
        }
    }
    #endregion

    #region get
    public List<WholesaleProductData> GetWholesaleProductDatas()
    {
        return wholesaleProductDatas;
    }

    IEnumerator cr_SendNotifications()
    {
        // Example: 43200 seconds with 900-second steps gives windows of 48 steps.
        int stepsForSendNewNotification = secondForSendNewNotification / oneStepTime;

        // Windows start after the current middle; in each window the product with the largest
        // positive rise from key i to key i plus one window is chosen.
        for(int i = GetMiddle() + stepsForSendNewNotification;  i < stepsCount - stepsForSendNewNotification ; i += stepsForSendNewNotification)
        {
            int maxDeltaId = 0;
            int maxDeltaCost = 0;

            for (int j = 0; j < wholesaleProductDatas.Count; j++)
            {
                // Products without positive bounds, or with too few keys, are ignored.
                if (wholesaleProductDatas[j].maxSellcost > 0 && wholesaleProductDatas[j].minSellCost > 0 && wholesaleProductDatas[j].GetKeysCount() > i)
                {
                    int costRise = wholesaleProductDatas[j].GetKeyById(i + stepsForSendNewNotification).value - wholesaleProductDatas[j].GetKeyById(i).value;
                    if (costRise > maxDeltaCost)
                    {
                        maxDeltaCost = costRise;
                        maxDeltaId = j;
                    }
                }
            }

            // The delay is the window start's distance from the middle in seconds, e.g. 48 steps
            // ahead at 900 seconds is 43200 seconds.
            if (maxDeltaCost > 0)
                NotificationNotifier.instance.SendNotificationByType(NotificationType.priceAreRise, (i - GetMiddle()) * oneStepTime  , ProductData.instance.GetProductByType(wholesaleProductDatas[maxDeltaId].type).name);
            yield return new WaitForSeconds(1);
        }
    }

    public int GetMiddle()
    {
        return stepsCount / 2;
    }
    #endregion

    #region edior only
    [ContextMenu("FillData_ForEditorOnly")]
    private void FillData()
    {
        ProductType[] types = Enum.GetValues(typeof(ProductType)).Cast<ProductType>().ToArray();
        var oldList = new List<WholesaleProductData>(wholesaleProductDatas);
        wholesaleProductDatas.Clear();

        foreach (ProductType type in types)
        {
            var data = productData.GetProductByType(type);
            if(data != null)
            {
                WholesaleProductData productWholesaleData = new WholesaleProductData();
                productWholesaleData.type = data.productType;
                var oldData = oldList.FirstOrDefault(x => x.type == data.productType);

                if(oldData != null)
                {
                    productWholesaleData.minSellCost = oldData.minSellCost;
                    productWholesaleData.maxSellcost = oldData.maxSellcost;
                }

                wholesaleProductDatas.Add(productWholesaleData);
            }
        }
    }
    #endregion
}
