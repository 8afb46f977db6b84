/*
 * When storages enter the barn's zone, shows them in the barn UI together with the barn's own
 * storages and its label.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemStorageBarn : MonoBehaviour
{
    [SerializeField] private List<ItemStorage> ambarItemStorages;

    [SerializeField] private EnterZone enterZone;
    [SerializeField] private ItemStorageUI storageUI;

    public string barnLabel;

    protected void Awake()
    {
        // enterZone must be a ResoursesShopEnterZone and storageUI a BarnItemStorageUI; otherwise
        // a cast yields null and the subscription or the handler throws.
        BarnItemStorageUI barnUI = storageUI as BarnItemStorageUI;
        ResoursesShopEnterZone shopEnterZone = enterZone as ResoursesShopEnterZone;
        shopEnterZone.OnItemStorageEnter += delegate (List<ItemStorage> list)
        {
            barnUI.barnStorage = ambarItemStorages;
            storageUI.Show(list);

            if (storageUI is BarnItemStorageUI)
            {
                (storageUI as BarnItemStorageUI).SetBarnName(barnLabel);
            }
        };
    }
}
