/*
 * Runs the main menu. On Start it resets the time scale, greys out every level and location button
 * and then reopens those allowed by DataController.levelUnloced. On the first launch it also
 * offers the tutorial in a dialog. The play entry points read the tutorial-complete preference to
 * choose free play or the saved tutorial level. They set DataController's mission and mode, then
 * load the Farm scene. FreeNewGame wipes PlayerPrefs but carries over the tutorial progress, the
 * first-launch flag and the ads flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Farming;

public class MenuManager : MonoBehaviour
{
    [SerializeField] public LocationLevel[] locationButtons;
    [SerializeField] string freeGameSceneName = "Farm";
    [SerializeField] GameObject[] levelButtons;
    [SerializeField] GameObject loadingMenu;
    [SerializeField] GameObject dataContainer;
    [SerializeField] GameObject loadingCanvas;
    DataController data;

    private void Awake()
    {
        // Awake runs before Start, so data is ready when UpdateAllowedLevels uses it.
        data = MainController.instance.GetController<DataController>();
    }


    public void Start()
    {
        // Time.timeScale carries across scene loads, so a pause left by GUIController would
        // otherwise freeze the menu.
        Time.timeScale = 1;
        UpdateAllowedLevels();

        // A missing key and a stored 0 both count as the first launch.
        if (!PlayerPrefs.HasKey("isHasStartedBefore") || PlayerPrefs.GetInt("isHasStartedBefore") == 0)
        {
            ScreenNewDialog newDialog = MainController.instance.GetController<GUIController>().FindScreen<ScreenNewDialog>() as ScreenNewDialog;

            // The Yes action opens the wiki screen in tutorial mode. The No action is empty, so it
            // only closes the choice.
            newDialog.SetDialog(string.Empty, "A newcomer? Do you want to complete a tutorial and earn some rewards in the process?", () =>
            {
                MainController.instance.GetController<GUIController>().showScreen<ScreenWiki>();
                MainController.instance.GetController<GUIController>().FindScreen<ScreenWiki>().GetComponentInParent<TuturialInfoController>().windowType = TutorialWindowType.Tutorial;
            }, () =>
            {

            }, "Yes", "No", InfoManType.Tutorial);
            MainController.instance.GetController<GUIController>().showScreen<ScreenNewDialog>();
            // The flag is written right after the dialog is shown, so the offer appears once
            // whichever answer is chosen.
            PlayerPrefs.SetInt("isHasStartedBefore", 1);
        }
    }

    /// <summary>
    /// Saves the few preferences to keep, deletes all the others, then writes the kept ones back.
    /// Every key it reads defaults safely when absent.
    /// </summary>
    private void ClearData()
    {
        bool isTutorialComplete = false;
        int tutorialCurrentLevel = 0;
        int isHasStartedBefore = 0;
        bool isAds = true;

        if (PlayerPrefs.HasKey("isTutorialComplete"))
        {
            isTutorialComplete = PlayerPrefs.GetInt("isTutorialComplete") == 1 ? true : false;
        }

        if (PlayerPrefs.HasKey("tutorialCurrentLevel"))
        {
            tutorialCurrentLevel = PlayerPrefs.GetInt("tutorialCurrentLevel");
        }

        if (PlayerPrefs.HasKey("isHasStartedBefore"))
        {
            isHasStartedBefore = PlayerPrefs.GetInt("isHasStartedBefore");
        }


        if (MainController.instance.GetController<InAppController>())
        {
            if (PlayerPrefs.HasKey(MainController.instance.GetController<InAppController>().keyOfAds))
            {
                // The ads key is stored inverted, with 0 meaning ads are on. A stored 0 gives
                // isAds true, which is written back as 0, so the stored value is unchanged.
                isAds = PlayerPrefs.GetInt(MainController.instance.GetController<InAppController>().keyOfAds) == 0 ? true : false;
            }
        }

        // DeleteAll removes every key, so any preference not restored below is lost.
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetInt("isTutorialComplete", isTutorialComplete ? 1 : 0);
        PlayerPrefs.SetInt("tutorialCurrentLevel", tutorialCurrentLevel);
        PlayerPrefs.SetInt("isHasStartedBefore", isHasStartedBefore);

        // Without an InAppController, the ads key is not restored.
        if (MainController.instance.GetController<InAppController>())
        {
            PlayerPrefs.SetInt(MainController.instance.GetController<InAppController>().keyOfAds, isAds ? 0 : 1);
        }
    }

    public void FreeNewGame()
    {
        DataController data = MainController.instance.GetController<DataController>();
        // ClearData deletes the unlocked level's key, so Save writes it anew from currentMission.
        int levelUnloced = data.levelUnloced;
        ClearData();
        data.currentMission = levelUnloced;
        data.Save();
        FreeContinueGame();
    }

    public void FreeContinueGame()
    {
        // A missing key counts as an unfinished tutorial.
        bool isTutorialComplete = false;

        if (PlayerPrefs.HasKey("isTutorialComplete"))
        {
            isTutorialComplete = PlayerPrefs.GetInt("isTutorialComplete") == 1 ? true : false;
        }

        if (isTutorialComplete)
        {
            MainController.instance.GetController<DataController>().mode = DataController.GameMode.FREEPLAY;
            // Passing -1 means no tutorial level, so LoadGame keeps the FREEPLAY mode set just
            // above.
            LoadGame(-1);
        }
        else
        {
            MainController.instance.GetController<DataController>().mode = DataController.GameMode.TUTORIAL;
            int tutorialCurrentLevel = 0;

            if (PlayerPrefs.HasKey("tutorialCurrentLevel"))
            {
                tutorialCurrentLevel = PlayerPrefs.GetInt("tutorialCurrentLevel");
            }

            LoadGame(tutorialCurrentLevel);
        }
    }

    /// <summary>
    /// Sets currentMission to loadingLevel. Any value above -1 forces TUTORIAL mode, while -1
    /// leaves the mode set by the caller.
    /// </summary>
    public void LoadGame(int loadingLevel)
    {
        if (loadingCanvas)
        {
            loadingCanvas.SetActive(true);
        }

        DataController data = MainController.instance.GetController<DataController>();
        data.currentMission = loadingLevel;

        if (loadingLevel > -1)
        {
            data.mode = DataController.GameMode.TUTORIAL;
        }

        // Both loading overlays are shown before LoadController starts the scene load.
        loadingMenu.SetActive(true);
        LoadController.LoadScene("Farm");
    }

    /// <summary>
    /// Everything is locked first and then the allowed items are reopened, so nothing stays open
    /// from an earlier state.
    /// </summary>
    private void UpdateAllowedLevels()
    {
        LockAllLocations();
        LockAllLevels();
        OpenAllowedLocations();

        // The loop bound is inclusive. With levelUnloced 2, indexes 0, 1 and 2 are unlocked, so
        // levelButtons needs at least levelUnloced + 1 entries.
        for (int i = 0; i <= data.levelUnloced; i++)
        {
            // Each level button needs children at Mask/Lock and Mask/ImageCar. Find returns null
            // when one is missing, and then GetComponent throws.
            levelButtons[i].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = false;
            levelButtons[i].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            Button buttonGO = levelButtons[i].GetComponent<Button>();
            buttonGO.interactable = true;
        }
    }

    private void LockAllLevels()
    {
        for (int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = true;
            // Locked buttons are tinted grey at half brightness with full alpha. Unlocking
            // restores white.
            levelButtons[i].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            Button buttonGO = levelButtons[i].GetComponent<Button>();
            buttonGO.interactable = false;
        }
    }

    private void LockAllLocations()
    {
        for (int i = 0; i < locationButtons.Length; i++)
        {
            locationButtons[i].locationButton.transform.Find("ImageMask").Find("ImageBG").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            locationButtons[i].locationButton.transform.Find("ImageMask").Find("ImageLock").GetComponent<Image>().enabled = true;
            Button buttonGO = locationButtons[i].locationButton.GetComponent<Button>();
            // Location buttons may lack a Button component and then only change their look. Level
            // buttons are not checked this way.
            if (buttonGO != null)
            {
                buttonGO.interactable = false;
            }
        }
    }

    private void OpenAllowedLocations()
    {
        for (int i = 0; i < locationButtons.Length; i++)
        {
            // With enableOnLevel 3, a location opens once levelUnloced reaches 3 or more.
            if (data.levelUnloced >= locationButtons[i].enableOnLevel)
            {
                locationButtons[i].locationButton.transform.Find("ImageMask").Find("ImageBG").GetComponent<Image>().color = new Color(1, 1, 1, 1);
                locationButtons[i].locationButton.transform.Find("ImageMask").Find("ImageLock").GetComponent<Image>().enabled = false;
                Button buttonGO = locationButtons[i].locationButton.GetComponent<Button>();
                if (buttonGO != null)
                {
                    buttonGO.interactable = true;
                }
            }
        }
    }
}

/// <summary>
/// Pairs a location button object with the lowest unlocked level at which it opens.
/// </summary>
[System.Serializable]
public class LocationLevel
{
    public GameObject locationButton;
    public int enableOnLevel;
}
