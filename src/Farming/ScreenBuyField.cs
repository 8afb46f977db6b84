/*
 * A purchase prompt for a field. FillData writes the title, the message and the field group's gold
 * cost. OnBuyButton asks GoldController.TryBuy to charge that cost and passes Confirm and Refuse
 * as the two outcomes. Confirm buys and saves the group, logs an analytics event in free play, and
 * hides the screen. Refuse only hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

namespace Farming
{
    public class ScreenBuyField : Screen
    {
        public Field fieldToBuy;
        public Text titleText;
        public Text messageText;
        public Text costText;

        public void OnBuyButton()
        {
            if (fieldToBuy != null)
            {
                GoldController gold = MainController.instance.GetController<GoldController>();
                gold.TryBuy(fieldToBuy.fieldGroup.GoldCost, Confirm, Refuse);
            }
            else
            {
                Debug.LogError("ScreenBuyField: error not set field to buy");
            }
        }

        /// <summary>
        /// fieldToBuy is used without a null check here, so it must be set before this is called.
        /// </summary>
        public void FillData()
        {
            titleText.text = "BUY FIELD";
            messageText.text = "Do you want to purchase this land?".ToUpper();
            costText.text = fieldToBuy.fieldGroup.GoldCost.ToString();
        }

        void Confirm()
        {
            fieldToBuy.fieldGroup.Buy();
            fieldToBuy.fieldGroup.Save();

            // The purchase analytics event is sent only in FREEPLAY mode.
            if (DataController.Instance.mode == DataController.GameMode.FREEPLAY)
            {
                string customEventName = "buy field";
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("field name", fieldToBuy.fieldGroup.name);
                Analytics.CustomEvent(customEventName, dict);
            }

            Hide();
        }

        void Refuse()
        {
            Hide();
        }
    }
}
