/*
 * Counts clicks, reports each one as an analytics event, opens the wiki screen and sets its
 * controller's window type from this button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Serialization;
using Farming;

public class WikiButton : MonoBehaviour
{
	[SerializeField] private TutorialWindowType windowType;

	private int countOfOpeningWiki;

	public void OnButtonClick()
	{
		// Kept only in this field, so the count starts at zero for each new instance.
		countOfOpeningWiki += 1;
		
		var eventName = "open wiki";
		
		var data = new Dictionary<string, object>()
		{
			{"count of opening wiki", countOfOpeningWiki}
		};
		
		Analytics.CustomEvent(eventName, data);
		MainController.instance.GetController<GUIController>().showScreen<ScreenWiki>();
		MainController.instance.GetController<GUIController>().FindScreen<ScreenWiki>()
			.GetComponentInParent<TuturialInfoController>().windowType = windowType;
	}
}
