/*
 * Marks a place where MultiMission spawns an extra item of extraItemType. SetSpawnedItem stores
 * that item and passes it to OnSpawnItem subscribers, such as ExtraPutItemAtStorage.
 */
using UnityEngine;
using System;

public class ExtraAddonSpawn : MonoBehaviour
{
    public ItemType extraItemType;
    public Transform spawnPlace;

    private Item spawnedItem;

    public Action<Item> OnSpawnItem;

    public void SetSpawnedItem(Item spawnedItem)
    {
        this.spawnedItem = spawnedItem;

        // The delegate is null when nothing has subscribed, so it is only invoked when a
        // subscriber exists.
        if (OnSpawnItem != null)
        {
            OnSpawnItem(spawnedItem);
        }
    }

    public Item GetSpawnedItem()
    {
        return spawnedItem;
    }
}
