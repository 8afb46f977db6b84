/*
 * Base mission step plus two event-driven tasks. A Task completes after repeatAmount Progress
 * calls made while it is current. Init fires TaskStarted. On completion, Progress calls
 * mission.Step to start the next task, fires TaskOver and deactivates the task. TaskAttach listens
 * to SomeOwner.attachItem, and TaskBuyItem listens to ShopItem.OnBuyStatic, and each progresses
 * when the event matches its configured type while it is the current task.
 */
using System;
using UnityEngine;

namespace Farming
{
    [Serializable]
    public class Task : MonoBehaviour
    {
        [Header("Base Task")]
        [SerializeField]
        public MultiMission mission;
        /// <summary>
        /// The number of Progress calls needed while this task is current. For example, 3 means the
        /// third such call completes it.
        /// </summary>
        public int repeatAmount;
        public CarType car;
        public ItemType addon;
        public Action TaskStarted;
        public Action TaskOver;

        public virtual void MissionInitialized() { }

        public void Awake()
        {
            if (mission == null)
            {
                // When no mission is assigned, the MultiMission on the parent is used.
                mission = transform.parent.GetComponent<MultiMission>();
            }
        }

        public void Progress()
        {
            if (!mission)
            {
                mission = MainController.instance.GetController<MissionController>().currentMission;
            }

            // Calls made while another task is current do not decrement the count.
            if (mission.currentTask == this)
            {
                repeatAmount--;
            }

            if (repeatAmount == 0)
            {
                // Step runs before TaskOver, so the next task's Init and TaskStarted fire before
                // this task's TaskOver.
                mission.Step();
                if (TaskOver != null)
                {
                    TaskOver.Invoke();
                }
                // Deactivating runs the OnDisable handlers of ExtTaskEvents, TaskAttach and
                // TaskBuyItem, which unsubscribe their listeners.
                gameObject.SetActive(false);
            }
        }

        public virtual void Init()
        {
            if (TaskStarted != null)
            {
                TaskStarted.Invoke();
            }
        }
    }

    public class TaskAttach : Task
    {
        [Header("Task conditions")]
        public ItemType addonToCompliteTask;
        [Header("Item to put when attached")]
        public ProductType plantToPutInToAddon;
        public bool putItemWhenAttached = true;

        /// <summary>
        /// Listens for attachments only while enabled. Completion deactivates the task, which
        /// removes the listener.
        /// </summary>
        private void OnEnable()
        {
            SomeOwner.attachItem += OnItemAttached;
        }

        private void OnDisable()
        {
            SomeOwner.attachItem -= OnItemAttached;
        }

        /// <summary>
        /// Progresses only when a current mission exists, the attached type matches
        /// addonToCompliteTask, and this is the current task. The attached item's ItemStorage then
        /// receives one unit of the configured product.
        /// </summary>
        void OnItemAttached(ItemType type, Item item)
        {
            if (MainController.instance.GetController<MissionController>().currentMission
                && addonToCompliteTask.Equals(type)
                && MainController.instance.GetController<MissionController>().currentMission.currentTask.Equals(this))
            {
                Progress();

                if (putItemWhenAttached)
                {
                    item.GetComponent<ItemStorage>().AddProduct(plantToPutInToAddon, 1);
                }
            }
        }

        /// <summary>
        /// repeatAmount is set to 1 after base.Init has fired TaskStarted, so a single matching
        /// attachment completes the task.
        /// </summary>
        public override void Init()
        {
            base.Init();
            repeatAmount = 1;
        }
    }

    public class TaskBuyItem: Task
    {
        public ProductType itemToCompliteTask;
        public CarType carTypeToCompliteTask;
        public ItemType addonTypeToCompliteTask;
         
        public override void Init()
        {
            base.Init();
            repeatAmount = 1;
        }

        void OnEnable()
        {
            ShopItem.OnBuyStatic += QuestComplite;
        }

        void OnDisable()
        {
            ShopItem.OnBuyStatic -= QuestComplite;
        }

        /// <summary>
        /// A dealer purchase counts when the prefab's Vehicle carType matches; otherwise it counts
        /// when its Item itemType matches. A product purchase counts when its productType matches.
        /// All of these apply only while this is the current task.
        /// </summary>
        void QuestComplite(ShopItem shopItem)
        {
            if (MainController.instance.GetController<MissionController>().currentMission
                && MainController.instance.GetController<MissionController>().currentMission.currentTask.Equals(this)) 
            {
                if (shopItem is DillerShopItem)
                {
                    DillerShopItem dillerShopItem = shopItem as DillerShopItem;
                    GameObject prefab = dillerShopItem.prefab;
                    Vehicle currentVehicle = prefab.GetComponent<Vehicle>();
                    Item currentItem = prefab.GetComponent<Item>();


                    if (currentVehicle != null && currentVehicle.carType.Equals(carTypeToCompliteTask))
                    {
                        Progress();
                    }
                    else
                    if (currentItem != null && currentItem.itemType.Equals(addonTypeToCompliteTask))
                    {
                        Progress();
                    }
                        
                } else
                if (shopItem is ProductShopItem)
                {
                    ProductShopItem productItem = shopItem as ProductShopItem;
                    if (productItem.productType.Equals(itemToCompliteTask))
                    {
                        Progress();
                    }
                }
            }
        }
    }
}
