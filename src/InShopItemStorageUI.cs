/*
 * An ItemStorageUI subtype that adds no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class InShopItemStorageUI : ItemStorageUI
{

}
