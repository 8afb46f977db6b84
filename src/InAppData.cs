/*
 * Holds the list of in-app items and the handlers that apply a purchase: gold goes through
 * GoldController.AddGold, boosters are added to the field directly, and ads removal is saved to
 * PlayerPrefs.
 */
using Farming;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppData : MonoBehaviour {
	public InApp[] innApps;

	public void OnBuyGold(int count)
	{
		MainController.instance.GetController<GoldController>().AddGold(count);
	}

	public void OnBuyBoosters(int count)
	{
		MainController.instance.GetController<GoldController>().boosters+=count;
	}	

	public void OnBuyAdsDisable()
	{
		DataController.Instance.isNeedAds=false;

		// The saved 1 is the value InAppController reads at Start; if no InAppController is
		// registered, only the runtime flag changes.
		if(MainController.instance.GetController<InAppController>())
		{
			PlayerPrefs.SetInt(MainController.instance.GetController<InAppController>().keyOfAds,1);
			PlayerPrefs.Save();			
		}
	}
}    
