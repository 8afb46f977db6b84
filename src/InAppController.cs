/*
 * At Start, when Purchaser has no store controller, restores the ads flag from PlayerPrefs. A
 * stored 0 means ads are needed, and so does a missing entry, since GetInt then returns 0.
 */
using Farming;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppController : Controller 
{
	public string keyOfAds = "com.velnetix.farmingsimulator.ads.disable";

	private void Start () {
        if (Purchaser.m_StoreController == null)
        {
            DataController.Instance.isNeedAds = PlayerPrefs.GetInt(keyOfAds) == 0;
        }
    }
}
