/*
 * Completes when a shop replace event involves the wanted vehicle type or product, and shows the
 * lose screen when a matching product is dropped out while it is its mission's current task. Init
 * can first stock a storage with start items. Both static events are heard only while this
 * component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class TaskReplaceItem : Task
    {
        public ProductType itemToCompliteTask;
        public CarType carTypeToCompliteTask;
        public ItemStorage containerToInitialize;
        public List<ProductType> startItems;

        public override void Init()
        {
            base.Init();
            if (containerToInitialize != null)
            {
                // Each entry adds one unit, so listing a product twice adds two.
                foreach (var item in startItems)
                {
                    containerToInitialize.AddProduct(item, 1);
                }
            }
            repeatAmount = 1;
        }

        void OnEnable()
        {
            ShopItem.OnReplace += QuestComplite;
            DDItem.OnDropOut += QuestLose;
        }

        void OnDisable()
        {
            ShopItem.OnReplace -= QuestComplite;
            DDItem.OnDropOut -= QuestLose;
        }

        void QuestComplite(ShopItem shopItem)
        {
            if (MainController.instance.GetController<MissionController>().currentMission && MainController.instance.GetController<MissionController>().currentMission.currentTask.Equals(this))
            {
                // Dealer items are matched by the vehicle type on their prefab and product items
                // by product type. Other kinds of shop item never progress.
                if (shopItem is DillerShopItem)
                {
                    DillerShopItem dillerShopItem = shopItem as DillerShopItem;
                    // The prefab must carry a Vehicle component for this check.
                    if (dillerShopItem.prefab.GetComponent<Vehicle>().carType.Equals(carTypeToCompliteTask))
                    {
                        Progress();
                    }
                }
                else if ((shopItem is ProductShopItem))
                {
                    ProductShopItem productShopItem = shopItem as ProductShopItem;
                    if (productShopItem.productType.Equals(itemToCompliteTask))
                    {
                        Progress();
                    }
                }
            }
        }

        public void QuestLose(DDItem item)
        {
            if (item.productAtStorage.productType == itemToCompliteTask && mission.currentTask == this)
            {
                MainController.instance.GetController<GUIController>().showScreen<ScreenLose>();
            }
        }
    }
}
