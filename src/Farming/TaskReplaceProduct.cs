/*
 * Completes once a chosen storage holds enough units of one product type, and shows the lose
 * screen when that product is dropped out. Init picks the storage from the player's car, its addon
 * or a spawned extra addon according to the flags. It then subscribes to that storage's product
 * list changes and to the drop event, and OnDisable detaches both when a storage was set.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Farming
{
	public class TaskReplaceProduct : Task
	{
		public ProductType itemToCompliteTask;
		public int countToComplete;
		public ItemStorage itemStorageToReplace;

		public bool isNeedToReplaceAtCar;
		public bool isNeedToReplaceAtAddon;
        public bool isNeedToReplaceAtExtraAddon;

        public ExtraAddonSpawn extraAddonSpawn;

        public override void Init()
		{
			base.Init();
			repeatAmount = 1;

			// The flags are checked in order and each search writes itemStorageToReplace, so when
			// several flags are set the last one decides.
			if (isNeedToReplaceAtCar)
			{
				ItemStorage.FindNotFullStorage(MainController.instance.GetController<PlayerController>().currentCar.GetComponent<SomeOwner>().GetComponentsInChildren<ItemStorage>(), out itemStorageToReplace);
			}

			if (isNeedToReplaceAtAddon)
			{
				ItemStorage.FindNotFullStorage(MainController.instance.GetController<PlayerController>().currentCar.GetComponent<SomeOwner>().GetComponentsInChildren<ItemStorage>(), out itemStorageToReplace);
				// Falls back to the mission's current addon only when the search on the car yields
				// no storage.
				if (!itemStorageToReplace)
				{
					ItemStorage.FindNotFullStorage(MainController.instance.GetController<MissionController>().currentMission.currentAddon.GetComponentsInChildren<ItemStorage>(), out itemStorageToReplace);
				}
			}

			if (isNeedToReplaceAtExtraAddon)
			{
                ItemStorage.FindNotFullStorage(extraAddonSpawn.GetSpawnedItem().GetComponentsInChildren<ItemStorage>(),out itemStorageToReplace);
			}

            itemStorageToReplace.OnProductListChange += QuestComplite;
			DDItem.OnDropOut += QuestLose;
		}

		void OnEnable()
		{
		}

		void OnDisable()
		{
			if (itemStorageToReplace)
			{
				itemStorageToReplace.OnProductListChange -= QuestComplite;
				DDItem.OnDropOut -= QuestLose;
			}
		}

		void QuestComplite(List<ProductAtStorage> products)
		{
			if (MainController.instance.GetController<MissionController>().currentMission)
			{
				Debug.Log("1");
				if (MainController.instance.GetController<MissionController>().currentMission.currentTask.Equals(this))
				{
					Debug.Log("2");
					// Example: countToComplete 3 and four entries, two of them the wanted type,
					// gives count 2, so there is no progress. The size check skips counting for
					// lists too short to qualify.
					if (products.Count >= countToComplete)
					{
						int count = 0;
						for (int i = 0; i < products.Count; i++)
						{
							if (products[i].productType == itemToCompliteTask)
							{
								count++;
							}
						}
						if (count >= countToComplete)
						{
							Progress();
						}
					}
				}
			}
		}

		public void QuestLose(DDItem item)
		{
			if (item.productAtStorage.productType == itemToCompliteTask)
			{
				MainController.instance.GetController<GUIController>().showScreen<ScreenLose>();
			}
		}
	}

}
