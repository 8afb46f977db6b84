/*
 * Drives the wiki and tutorial info screen: loads the tutorial text asset, fills each listed
 * button from the entry with the same index, and on request passes that entry's texts, image and
 * missions to the popup. The windowType property picks the title and which popup group appears, so
 * it must be set before DisplayInfo. A list index serves as the entry id everywhere, so the button
 * list and the asset array must stay in the same order. Choosing a mission stores the part and
 * mission in DataController and loads the farm scene.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Farming;

public class TuturialInfoController : Controller {
	/// <summary>
	/// Any inspector value is replaced in Start by the copy loaded from Resources.
	/// </summary>
	[SerializeField] private TextTutorualData _textTutorualData;

	[SerializeField] private PopupTutorial PopupInfo;

	[Header("WikiTutorSeparate")]
	[SerializeField] private Text titleText;

	/// <summary>
	/// Backing field, changed only through the windowType setter so the title stays in step.
	/// </summary>
	private TutorialWindowType _windowType;

	/// <summary>
	/// Setting this also retitles the screen when titleText is assigned; DisplayInfo later passes
	/// the value to PopupTutorial to choose which group to show.
	/// </summary>
	public TutorialWindowType windowType {
		set {
			_windowType = value;

			if (titleText)
			{
				// A value other than Wiki or Tutorial leaves the title unchanged.
				switch (value)
				{
					case TutorialWindowType.Wiki:
						titleText.text = wikiTitle;
						break;
					case TutorialWindowType.Tutorial:
						titleText.text = tutorialTitle;
						break;
				}
			}
		}
		get {
			return _windowType;
		}
	}
	/// <summary>
	/// Each entry's position is its id: entry i is filled from TextsTutorual[i] and opens that
	/// page, so reordering one without the other pairs buttons with the wrong pages.
	/// </summary>
	[OneLine.OneLine]
	[SerializeField] private List<TutorialButtonInfo> TutorialsButtons = new List<TutorialButtonInfo>();

	/// <summary>
	/// Titles shown for each window type; only the windowType setter reads them.
	/// </summary>
	[SerializeField]
	private string wikiTitle = "Wiki";
	[SerializeField]
	private string tutorialTitle = "Tutorial";

	//<--TEST-->
	private string[] textNameTest =
	{
		"Grain Crops",
		"Tall-grown Crops",
		"Fruits",
		"Wine Making",
		"Tuber crops",
		"Silaging",
		"Cows and milking",
		"Chicken and eggs",
		"Pigs Breeding",
		"Hired Workers",
		"Extra Jobs"
	};
	/// <summary>
	/// Parallel to textNameTest and textStageTest: index i of all three forms entry i in Test, with
	/// eleven entries in each array.
	/// </summary>
	private string[] textImportantlyTest =
	{
		"1. Seeds and seedlings can be purchased at a seed store.\n2. Required machines and vehicles can be bought from a machinery dealer.\n3. Fertilizers are purchased at a fertilizer factory.\n4. Supplies can be stored and retrieved for the barn anytime.\n5. Water can be purchased at waterworks.\n6. All machinery consumes fuel, make sure there's always enough of it. It can be purchased at a gas station.\n        ",
		"1. Seeds and seedlings can be purchased at a seed store.\n2. Required machines and vehicles can be bought from a machinery dealer.\n3. Fertilizers are purchased at a fertilizer factory.\n4. Supplies can be stored and retrieved for the barn anytime.\n5. Water can be purchased at waterworks.\n6. All machinery consumes fuel, make sure there's always enough of it. It can be purchased at a gas station.\n",
		"1. Fruit seedlings can be purchased at a seed store.\n2. Required machines and vehicles can be bought from a machinery dealer.\n3. Fertilizers are purchased at a fertilizer factory.\n4. Supplies can be stored and retrieved for the barn anytime.\n5. Water can be purchased at waterworks.\n6. All machinery consumes fuel, make sure there's always enough of it. It can be purchased at a gas station.\n",
		"1. Grape seeds and sugar can e purchased at a seed store.\n2. Required machines and vehicles can be bought from a machinery dealer.\n3. Fertilizers are purchased at a fertilizer factory.\n4. Supplies can be stored and retrieved for the barn anytime.\n5. Water can be purchased at waterworks.\n6. All machinery consumes fuel, make sure there's always enough of it. It can be purchased at a gas station.\n",
		"1. Seed tubers can be purchased at a seed store.\n2. Machines and vehicles can be bought from a machinery dealer\n3. Fertilizers are purchased at a fertilizer factory.\n4. Supplies can be stored and retrieved for the barn anytime.\n5. Water can be purchased at waterworks\n6. All machinery consumes fuel, make sure there's always enough of it. It can be purchased at a gas station.\n",
		"1. The only culture suitable for silaging is corn.\n2. Required machines and vehicles can be bought from a machinery dealer.\n3. All machinery consumes fuel, make sure there's always enough of it. It can be purchased at a gas station.\n",
		"1. Required machines and vehicles can be bought from a machinery dealer.\n2. All machinery consumes fuel, make sure there's always enough of it. It can be purchased at a gas station.\n3. Cows can be purchased at a cow market and taken to your farm with a special transporter.\n4. Cow fodder consists of silage and hay. When fed properly, cows produce milk.\n5. The milk is stored in the milking machine, standing nearby.\n6. Once milking machine is full, the milk can be taken away with milk truck.\n",
		"1. Required machines and vehicles can be bought from a machinery dealer.\n2. All machinery consumes fuel, make sure there's always enough of it. It can be purchased at a gas station.\n3. You already have a hen house at your disposal, no need to buy one.\n4. Chicken fodder is purchased at a fodder store.\n5. Water can be purchased at waterworks.\n6. For chicken to produce eggs, they must be always supplied with food and water.\n7. Egg boxes are stocked by the hen house, you take them at any time.\n",
		"1. Required machines and vehicles can be bought from a machinery dealer.\n2. All machinery consumes fuel, make sure there's always enough of it. It can be purchased at a gas station.\n3. Pigs can be purchased at the livestock market.\n4. To breed pigs must be supplied with enough of food and water.\n5. You must have more than one pig to breed. Obviously.\n",
		"1. You can hire worker to do some field works for you.\n2. A worker can do only one task at a time.\n3. When you hire a worker to do a certain job, you must provide a machine necessary for this job.\n4. Hired workers can perform cultivation, fertilizing, seeding and watering.\n5. Hired workers can help you save a lot of time!\n",
		"1. For additional income you can help other farmers. Jobs to take are marked on your map.\n2. Machines, needed to perform certain work, will be provided.\n3. Remember — leaving the field before you complete the task is rude and punished by a fine!\n4. Other workers can’t be hired to do the job that you have taken."
	};
	/// <summary>
	/// The last stage text is a single space, so the final page shows no real stage content.
	/// </summary>
	private string[] textStageTest =
	{
		"1. Before seeding the field with any cultures, that field must thoroughly cultivated. It is done with a tractor plow.\n2. Now the field must be fertilized. Fill the fertilizer attachment with fertilizers and apply manure to the field.\n3. The soil is ready now! Fill the seeding machine with seeds and start sowing.\n4. Any culture needs proper watering to grow. Fill the sprinkler and water the field.\n5. When the crops are ripe, it’s time to harvest. For grain crops there is a special combine harvester, drive it to the field and gather in the crops.\n6. The combine’s tanker is big, but not bottomless. Once it is full, drop the crops into an empty trailer.\n7. The crops in a trailer with can be taken to a market or store for sale. Find ones with the best prices!        ",
		"1. Before seeding the field with any cultures, that field must thoroughly cultivated. It is done with a tractor plow.\n2. Now the field must be fertilized. Fill the fertilizer attachment with fertilizers and apply manure to the field.\n3. The soil is ready now! Fill the seeding machine with seeds and start sowing.\n4. Any culture needs proper watering to grow. Fill the sprinkler and water the field.\n5. When the crops are ripe, it’s time to harvest. For grain crops there is a special combine harvester, drive it to the field and gather in the crops.\n6. The combine’s tanker is big, but not bottomless. Once it is full, drop the crops into an empty trailer.\n7. The crops in a trailer with can be taken to a market or store for sale. Find ones with the best prices!\n",
		"1. Before seeding the field with any cultures, that field must thoroughly cultivated. It is done with a tractor plow.\n2. Now the field must be fertilized. Fill the fertilizer attachment with fertilizers and apply manure to the field.\n3. The soil is ready now! Fill the seeding machine with seedlings and start planting.\n4. Any culture needs proper watering to grow. Fill the sprinkler and water the field.\n5. When the crops are ripe, it’s time to harvest. For fruits there is a special combine harvester, drive it to the field and gather in the crops.\n6. The crops in a trailer with can be taken to a market or store for sale. Find ones with the best prices!\n",
		"1. Before seeding the field with any cultures, that field must thoroughly cultivated. It is done with a tractor plow.\n2. Now the field must be fertilized. Fill the fertilizer attachment with fertilizers and apply manure to the field.\n3. The soil is ready now! Fill the seeding machine with seeds and start sowing.\n4. Any culture needs proper watering to grow. Fill the sprinkler and water the field.\n5. When the crops are ripe, it’s time to harvest. For wine grapes there is a special combine harvester, drive it to the field and gather in the crops.\n6. You can take sugar and harvested grapes to a winery to make some wine there. Once ready, the wine will be bottled, sorted and packed into boxes.\n7. Wine boxes can be sold at any store or market.\n",
		"1. Before seeding the field with any cultures, that field must thoroughly cultivated. It is done with a tractor plow.\n2. Now the field must be fertilized. Fill the fertilizer attachment with fertilizers and apply manure to the field.\n3. The soil is ready now! Fill the seeding machine with seeds and start sowing.\n4. Any culture needs proper watering to grow. Fill the sprinkler and water the field.\n5. When the crops are ripe, it’s time to harvest. But first the tops must be removed with scalper.\n6. For tuber crops there is a special combine harvester, drive it to the field and gather in the crops.\n",
		"1. Harvest the corn vines with a silage combine. It has no tanker, so the crops will be put in a trailer directly.\n2. Unload the trailer into a silo pit.\n3. Use a leveler to the make the silage evenly spread.\n4. Silaging process is better and faster with a wet cover-up.\n5. Ready silage can e used to make animal fodder or can sold at a store or market.\n6. But it is impossible to store silage in a barn.\n",
		"1. Mow grass by the pen to make cow fodder.\n2. Gather the cut grass with a compactor.\n3. To make cow fodder you need to mix hay and silage in 2:1 ratio. Just load ingredients into mixer.\n4. Then fill the feeders with fodder.\n5. Cows can produce milk as long as they have enough to eat. The milk is stored in the milking machine.\n6. Once the milking machine is full, you need a milk truck to empty it for further use.\n7. Milk can be sold at any store or market.\n",
		"1. Fill the feeder by the hen house with fodder.\n2. Fill the water tank with water.\n3. Eggs are stocked by the hen house.\n4. Boxed eggs can take to any tared place for sale.\n",
		"1. Mow grass by the pen to make pig fodder.\n2. Gather the cut grass with a compactor.\n3. Pick a bale of hay with a frontal loader and throw it in the pen. With a bed of hay your pigs will be happier!\n4. Pigs are gluttonous, but not picky. To make pig fodder you need to mix pig food and silage in 1:1 ratio. Just load ingredients into mixer.\n5. Use a feed dispenser attached to your tractor to fill the feeders.\n6. Always keep the water tank full — pigs drink quite a lot.\n7. Now that they have water, food and bed they’ll start breeding eventually.\n8. The pig pen has room only for 10 pigs. Make sure to sell the extra animals at the livestock market regularly.\n",
		"1. When you perform a certain type of field works, you can press the “hire” button.\n2. Once the work is done, you can use applied machines again.\n",
		" "
	};
	//<--TEST-->

	[ContextMenu("SetText")]
	public void Test()
	{
		// Runs from the inspector context menu; i goes from 0 through 10, so all three arrays and
		// TextsTutorual need at least eleven entries, else an IndexOutOfRangeException stops the
		// loop.
		for (int i = 0; i <= 10; i++)
		{
			// Replaces each entry with a new object, so its image, missionsCount and missionTexts
			// go back to their defaults.
			_textTutorualData.TextsTutorual[i] = new TextTutorual(i, textNameTest[i], textImportantlyTest[i], textStageTest[i]);
		}
	}

	void Start()
	{
		// Looks for an asset named TextTutorualData in a Resources folder; if none is found, or it
		// has another type, the field becomes null and no button is filled.
		_textTutorualData = Resources.Load("TextTutorualData") as TextTutorualData;

		// Index i is both the button's position and its entry id; with four buttons but three
		// entries, i = 3 throws and Start stops there.
		for (int i = 0; i < TutorialsButtons.Count; i++) {

			//UPDATE FOR TEXT
			if (_textTutorualData != null)
			{
				// Passes the id, the entry's image and name, and this controller to the button.
				TutorialsButtons[i].tutorialsButton.SetDataButton(i, _textTutorualData.TextsTutorual[i].Image, _textTutorualData.TextsTutorual[i].NameText, this);
			}
		}
	}

	/// <summary>
	/// Joins both texts with labels: entry texts A and B give "Importantly: A Stage: B".
	/// </summary>
	private string GetInfoAll(int id)
	{
		return "Importantly: " + _textTutorualData.TextsTutorual[id].ImportantlyText + " Stage: " + _textTutorualData.TextsTutorual[id].StageText;
	}

	private string GetImportantlyText(int id)
	{
		return  _textTutorualData.TextsTutorual[id].ImportantlyText;
	}

	private string GetStageText(int id)
	{
		return _textTutorualData.TextsTutorual[id].StageText; 
	}

	/// <summary>
	/// Returns the count stored in the asset, which may differ from the length of missionTexts;
	/// PopupTutorial makes that many buttons either way.
	/// </summary>
	private int GetMissionCount(int id)
	{
		return _textTutorualData.TextsTutorual[id].missionsCount;
	}

	/// <summary>
	/// May be null if the asset never set it; PopupTutorial reads its Length only when the mission
	/// count is above zero.
	/// </summary>
	private string[] GetMissionText(int id)
	{
		return _textTutorualData.TextsTutorual[id].missionTexts;
	}

	/// <summary>
	/// Passes the entry id as partId, which each mission button later hands back to
	/// LoadWikiMission, and the current windowType, which decides the visible group.
	/// </summary>
	public void DisplayInfo(int id)
	{
		PopupInfo.Dipslay(GetImportantlyText(id), GetStageText(id), _textTutorualData.TextsTutorual[id].NameText,
			_textTutorualData.TextsTutorual[id].Image, id, GetMissionCount(id), GetMissionText(id), windowType);
	}

	/// <summary>
	/// Returns the stored entry itself, not a copy, because TextTutorual is a class, so changes to
	/// it alter the loaded data.
	/// </summary>
	public TextTutorual GetTextTutorialById(int id)
	{
		return _textTutorualData.TextsTutorual[id];
	}

	public void OnExitToMainMenu()
	{
		GMHZ_Show.Instance.ShowNow();
	}

	/// <summary>
	/// Finds the first button with the given type; IndexOf then returns that same position, which
	/// serves as the entry id. With no match FirstOrDefault gives null and nothing is shown; with
	/// duplicate types the first one wins.
	/// </summary>
	public void ShowTutorialByType(TutorialType type)
	{
		var button = TutorialsButtons.FirstOrDefault(x => x.type == type);
		
		if (button != null)
			DisplayInfo(TutorialsButtons.IndexOf(button));
	}

	/// <summary>
	/// partId is the entry index from DisplayInfo, and missionId is the button's position among the
	/// mission buttons PopupTutorial spawned.
	/// </summary>
	public void LoadWikiMission(int partId, int missionId)
	{
		// All four values are stored before LoadScene runs, so they are already set when the scene
		// change begins.
		DataController.Instance.isNeedSetTargetTutorial = true;
		DataController.Instance.targetTutorialTypeId = partId;
		DataController.Instance.currentMission = missionId;
		DataController.Instance.mode = DataController.GameMode.TUTORIAL;
		LoadController.LoadScene("Farm");
	}
}
