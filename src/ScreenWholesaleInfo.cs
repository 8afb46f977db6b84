/*
 * Shows the wholesale price chart for one product at a time. Awake takes the product list from the
 * wholesale controller and makes a selector button for each product whose price bounds are both
 * positive, wiring each button to DrawGraph. Each time the screen is enabled it redraws the
 * selected product and sends an analytics event with the open count. DrawGraph fills the diagram,
 * the min/max labels, the button highlight and the current-price panel from the same product's
 * keys.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using UnityEngine.Analytics;
using Farming;

public class ScreenWholesaleInfo : ScreenGoldVisualizer
{
    [Header("Wholesale Info")]
    [SerializeField] private WholesaleController controllerWS;
    [SerializeField] private WholesaleDiagramDrawer diagramDrawer;
    [SerializeField] private Text minCostText;
    [SerializeField] private Text maxCostText;

    [Header("Change Buttons")]
    [SerializeField] private GameObject changeProductButtonPrefab;
    [SerializeField] private Transform changeProductButtonContainer;
    [SerializeField] private Color selectedColor;
    [SerializeField] private Color unselectedColor;

    [Header("CostPanel")]
    [SerializeField] private Text costText;
    [SerializeField] private Image costUpImage;
    [SerializeField] private Image costDownImage;
    [SerializeField] private Color costUpColor;
    [SerializeField] private Color costDownColor;

    private List<WholesaleProductData> datas = new List<WholesaleProductData>();
    [SerializeField] private List<WholesaleChangeProductButton> changeButtons = new List<WholesaleChangeProductButton>();

    private ProductType productType;
    private int openCountPerSession;

    private void Awake()
    {
        if (controllerWS)
        {
            datas = controllerWS.GetWholesaleProductDatas();
        }

        // The first product with both bounds positive becomes the initial selection; the same
        // filter decides below which products get buttons.
        foreach (var data in datas)
        {
            if (data.maxSellcost > 0 && data.minSellCost > 0)
            {
                productType = data.type;
                break;
            }
        }

        foreach (var data in datas)
        {
            if (data.maxSellcost > 0 && data.minSellCost > 0)
            {
                var button = Instantiate(changeProductButtonPrefab, changeProductButtonContainer);
                var changeButton = button.GetComponent<WholesaleChangeProductButton>();
                changeButton.Init(this, data.type, DrawGraph);
                changeButtons.Add(changeButton);
            }
        }
    }

    private void OnEnable()
    {
        // Calls the base screen's OnEnable explicitly, because this private method hides it.
        base.OnEnable();
        DrawGraph(productType);

        // Counts openings over this component's lifetime; the count is never saved.
        openCountPerSession++;

        string eventName = "open wholesale diagram";
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {"open count per session", openCountPerSession }
        };
        Analytics.CustomEvent(eventName, eventData);
    }

    private void DrawGraph(ProductType productType)
    {
        // A type missing from the list is only logged, and the previous selection and drawing stay
        // as they were.
        var wholesaleData = datas.FirstOrDefault(x => x.type == productType);

        if (wholesaleData != null)
        {
            this.productType = productType;

            // The middle key is the current price and the next key the following step; e.g. 120
            // then 125 makes isCostUp true and picks the rising colours.
            int midValue = wholesaleData.GetKeyById(controllerWS.GetMiddle()).value;
            int nextVal = wholesaleData.GetKeyById(controllerWS.GetMiddle() + 1).value;
            bool isCostUp = midValue < nextVal;

            diagramDrawer.DrawDiagram(wholesaleData.GetKeys(), wholesaleData.maxSellcost, wholesaleData.minSellCost, true, isCostUp);
            minCostText.text = wholesaleData.minSellCost.ToString();
            maxCostText.text = wholesaleData.maxSellcost.ToString();

            SetColorToButtons();

            SetCostPanel(wholesaleData, isCostUp);
        }
        else
        {
            Debug.LogFormat("Can't find product type = {0} at draw graph", productType);
        }
    }

    private void SetColorToButtons()
    {
        foreach (var button in changeButtons)
        {
            if (button.GetProductType() == productType)
            {
                button.GetButton().image.color = selectedColor;
            }
            else
            {
                button.GetButton().image.color = unselectedColor;
            }
        }
    }

    private void SetCostPanel(WholesaleProductData data, bool isCostUp)
    {
        // Shows the same middle-key price that becomes the product's sell cost, with only the
        // arrow image for the matching direction left active.
        costText.text = data.GetKeyById(controllerWS.GetMiddle()).value.ToString();
        costText.color = (isCostUp) ? costUpColor : costDownColor;
        costUpImage.gameObject.SetActive(isCostUp);
        costDownImage.gameObject.SetActive(!isCostUp);
    }
}
