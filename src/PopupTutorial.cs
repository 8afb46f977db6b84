/*
 * Fills and opens a tutorial popup: sets its texts and image, rebuilds the mission buttons under a
 * container, then shows only the object group that matches the window type. Dipslay runs every
 * step in a fixed order, so stale mission buttons and groups are cleared before the new ones
 * appear.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupTutorial : MonoBehaviour
{
	[SerializeField] private Text Name;
	[SerializeField] private Text Importantly;
	[SerializeField] private Text Stage;
	[SerializeField] private Image ImageInfo;
	
	[Header("For Missions")]
	[SerializeField] private GameObject missionButtonPrefab;
	[SerializeField] private Transform missionContainer;

	[Header("WikiTutorSeparate")]
	[SerializeField] private GameObject[] wikiObjects;
	[SerializeField] private GameObject[] tutorObjects;
	
	public void Dipslay(	string importantly
	                     , string stage
	                     , string name
	                     , Sprite image
	                     , int partId
	                     , int missionCount
	                     , string[] missionTexts
	                     , TutorialWindowType windowType
	                   )
	{
		gameObject.SetActive(true);
		Importantly.text = importantly;
		Stage.text = stage;
		Name.text = name;
		ImageInfo.sprite = image;
		
		ClearMissionContainer();
		SpawnMissionButtons(partId, missionCount, missionTexts);
		
		DeactivateAll();
		ActivateByType(windowType);
	}

	private void ClearMissionContainer()
	{
		if (missionContainer)
		{
			var childCount = missionContainer.childCount;

			// Stops at index 1 so the first child, which SpawnMissionButtons toggles rather than
			// replaces, survives; Destroy takes effect at the end of the frame.
			for (int i = childCount - 1; i >= 1; i--)
			{
				Destroy(missionContainer.GetChild(i).gameObject);
			}
		}
	}

	private void SpawnMissionButtons(int partId, int missionCount, string[] missionTexts)
	{
		// Needs at least one child in the container; child 0 is shown only when there are
		// missions, so a count of 0 hides it.
		if (missionCount == 0)
		{
			missionContainer.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			missionContainer.GetChild(0).gameObject.SetActive(true);
		}
		
		for (var i = 0; i < missionCount; i++)
		{
			var buttonGo = Instantiate(missionButtonPrefab, missionContainer);
			var wikiMissionButton = buttonGo.GetComponent<WikiMissionButton>();
			if (wikiMissionButton)
			{
				wikiMissionButton.wikiPartId = partId;
				wikiMissionButton.missionId = i;
				
				// With three missions but two texts, the third button keeps its prefab text.
				if (i < missionTexts.Length)
				{
					wikiMissionButton.SetMissionText(missionTexts[i]);
				}
			}
		}
	}
	
	private void DeactivateAll()
	{
		SetActiveAllObjects(wikiObjects, false);
		SetActiveAllObjects(tutorObjects, false);
	}

	/// <summary>
	/// Any other type leaves both groups off, since DeactivateAll ran first.
	/// </summary>
	private void ActivateByType(TutorialWindowType type)
	{
		switch (type)
		{
			case TutorialWindowType.Wiki:
				SetActiveAllObjects(wikiObjects, true);
				break;
			case TutorialWindowType.Tutorial:
				SetActiveAllObjects(tutorObjects, true);
				break;
		}
	}

	private void SetActiveAllObjects(GameObject[] gos, bool value)
	{
		foreach (var item in gos)
		{
			item.SetActive(value);
		}
	}
}
