/*
 * Holds session-wide settings and progress: the game mode, mission index, unlocked level, ad and
 * tutorial flags, and UI colours, plus a CarsInfo asset that lists mission cars with their
 * sprites. The object survives scene loads. When a second copy wakes, it puts the surviving copy
 * into MainController's list and destroys itself. The unlocked level is kept in PlayerPrefs, and
 * GoToNextLevel advances the mission, saves and reloads the Game scene.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    [CreateAssetMenu]
    public class CarsInfo : ScriptableObject
    {
        public CarInfo[] missionCar;
    }

    [System.Serializable]
    public class CarInfo
    {
        public CarType carType;
        public Sprite carSprite;
    }

    public class DataController : Controller
    {
        #region Variables
        //Singleton
        private static DataController _instance;

        //Variables
        //for Tutorial
        public int levelUnloced;
        public int currentMission;
        public CarsInfo missionsCarsInfo;
        public enum GameMode { TUTORIAL, FREEPLAY}
        public GameMode mode;
        [Header("Ads")]
        public bool isNeedAds = true;
        [Header("GUI Data")]
        public Color unlockedButtonColor;
        public Color lockedButtonColor;
        [Header("GoToTutorial Data")]
        public bool isNeedShowTargetTutorial;
        public TutorialType tutorialType;
        public bool isNeedSetTargetTutorial;
        public int targetTutorialTypeId;
        //PlayerPrefs Tags
        private const string MAX_LEVEL = "UNLOCKED_LEVEL";

        [Header("ForLoad")]
        public string targetSceneName;
        #endregion



        #region Properties
        //instance
        public static DataController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<DataController>();
                }
                return _instance;
            }
        }

        #endregion

        #region MonoBehaviour
        public void Awake()
        {
            // Load runs before the duplicate check, so a duplicate also reads prefs and may hide
            // the camera before it is destroyed.
            DontDestroyOnLoad(transform);
            Load();
            if (_instance == null)
            {
                _instance = this;
            }
            else if (Instance != this)
            {
                // The duplicate was registered in MainController's list, so it is replaced with
                // the persisting instance and GetController then returns the survivor.
                MainController.instance.controllers.Remove(this);
                MainController.instance.controllers.Add(Instance);
                Destroy(gameObject);
            }
        }

        #endregion

        #region SaveLoad
        public void Load()
        {
            if (PlayerPrefs.HasKey(MAX_LEVEL))
            {
                levelUnloced = PlayerPrefs.GetInt(MAX_LEVEL);
            }
            else
            {
                // With no key yet, Save creates it from currentMission, while levelUnloced keeps
                // its serialized value for this session.
                Save();
            }
            if (mode == GameMode.TUTORIAL)
            {
                PlayerController playerController = MainController.instance.GetController<PlayerController>();
                if (playerController != null) {
                    playerController.ThirdPersonCamera.gameObject.SetActive(false);
                }
            }
        }

        public void Save()
        {
            if (PlayerPrefs.HasKey(MAX_LEVEL))
	         {
                PlayerPrefs.SetInt(MAX_LEVEL, levelUnloced);
            }
            else
            {
                // currentMission is stored only when the key is first created; once the key
                // exists, every save writes levelUnloced.
                PlayerPrefs.SetInt(MAX_LEVEL, currentMission);
            }
        }
        #endregion

        public void GoToNextLevel()
        {
            currentMission++;
            Save();
            LoadController.LoadScene("Game");
        }
        [ContextMenu("Clear Prefs")]
        public void ClearPrefs()
        {
            // Deletes every PlayerPrefs key, including startVehicleAdded, so the next free-play
            // start repeats the first-run setup; achievement info is cleared as well.
            PlayerPrefs.DeleteAll();
            MainController.instance.GetController<GameController>().achievementsData.ClearInfo();
        }
    }
}
