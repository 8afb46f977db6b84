/*
 * Starts a tutorial mission from a wiki page: clicking passes its part and mission ids, read at
 * click time, to the parent TuturialInfoController.
 */
using UnityEngine;
using UnityEngine.UI;

public class WikiMissionButton : MonoBehaviour
{
	public int wikiPartId;
	public int missionId;
	
	[SerializeField] private Text missinoText;
	[SerializeField] private Button missionButton;
	
	private void Start()
	{
		if (missionButton)
		{
			missionButton.onClick.AddListener( () =>
			{
				GetComponentInParent<TuturialInfoController>().LoadWikiMission(wikiPartId, missionId);
			});
		}
	}

	public void SetMissionText(string text)
	{
		missinoText.text = text;
	}
}
