/*
 * Holds the shop slots and car slots for drag and drop; there is no logic here.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerDragAndDrop : MonoBehaviour
{
    public List<ShopSlot> shopList = new List<ShopSlot>();
    public List<CarSlot> carList = new List<CarSlot>();
}
