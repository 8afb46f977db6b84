/*
 * Keeps the player's gold and booster counts and saves them to PlayerPrefs when the data
 * controller is in FREEPLAY mode. Every read or write of either property first calls Load. Load
 * reloads both fields from PlayerPrefs in FREEPLAY or in the Menu scene, and fills in missing keys
 * with defaults. After each write, every GUI screen that implements IGoldVisualizer is asked to
 * refresh. TryBuy puts spending behind a confirmation dialog and takes the cost only when the
 * player accepts.
 */
using UnityEngine;

namespace Farming
{
    public class GoldController : Controller
    {
        [Header("Gold")]
        public int defaultGold = 2500;
        public int defaultGoldForDebug = 5000000;
        private string goldPrefsKey = "Gold";
        /// <summary>
        /// Of the methods here, only AddGold raises this, after the new total has been stored and
        /// shown.
        /// </summary>
        public System.Action goldChanging;
        int _gold;

        /// <summary>
        /// Each read reloads through Load, so in FREEPLAY or the Menu scene the PlayerPrefs value
        /// replaces whatever _gold held.
        /// </summary>
        public int gold
        {
            get
            {
                Load();

                return _gold;
            }

            private set
            {
                Load();

                _gold = value;

                // Only FREEPLAY mode saves the value; in other modes it lives in memory only.
                if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
                    PlayerPrefs.SetInt(goldPrefsKey, _gold);

                var gui = MainController.instance.GetController<GUIController>();

                if (gui)
                {
                    for (int i = 0; i < gui.screens.Count; i++)
                    {
                        if (gui.screens[i] is IGoldVisualizer)
                        {
                            (gui.screens[i] as IGoldVisualizer).UpdateGold();
                        }
                    }
                }
            }
        }

        [Header("Boosters")]
        private string boosterPrefsKey = "Boosters";
        private int _boosters;
        public int boosters
        {
            get
            {
                Load();

                return _boosters;
            }

            set
            {
                Load();

                _boosters = value;

                if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
                    PlayerPrefs.SetInt(boosterPrefsKey, _boosters);

                var gui = MainController.instance.GetController<GUIController>();

                if (gui)
                {
                    for (int i = 0; i < gui.screens.Count; i++)
                    {
                        // Booster changes reuse the IGoldVisualizer interface but call
                        // UpdateBoosters instead of UpdateGold.
                        if (gui.screens[i] is IGoldVisualizer)
                        {
                            (gui.screens[i] as IGoldVisualizer).UpdateBoosters();
                        }
                    }
                }
            }
        }

        [Header("TryBuy")]
        public string tryBuyTitle = "";
        public string tryBuyMessage = "Are you sure?";

        public void SetGold(int value)
        {
            gold = value;
        }

        public void AddGold(int value)
        {
            // The sum goes through the setter, so it is saved and screens refresh before
            // goldChanging fires.
            gold += value;

            if (goldChanging != null)
                goldChanging();
        }

        public void RemoveGold(int value)
        {
            gold -= value;
        }

        /// <summary>
        /// Missing keys are written at once with their defaults, so later loads read them back:
        /// 2500 gold and 0 boosters, or defaultGoldForDebug and 10 boosters in a debug build.
        /// </summary>
        private void Load()
        {
            if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY
                || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Menu"))
            {
                if (PlayerPrefs.HasKey(goldPrefsKey))
                {
                    _gold = PlayerPrefs.GetInt(goldPrefsKey);
                }
                else
                {
                    _gold = defaultGold;

                    if (Debug.isDebugBuild)
                        _gold = defaultGoldForDebug;

                    PlayerPrefs.SetInt(goldPrefsKey, _gold);
                }

                if (PlayerPrefs.HasKey(boosterPrefsKey))
                {
                    _boosters = PlayerPrefs.GetInt(boosterPrefsKey);
                }
                else
                {
                    _boosters = 0;

                    if (Debug.isDebugBuild)
                        _boosters = 10;

                    PlayerPrefs.SetInt(boosterPrefsKey, _boosters);
                }
            }
        }

        /// <summary>
        /// The balance is checked when the dialog opens, but the cost comes off only on
        /// confirmation; with 300 gold and cost 250 the dialog shows, and accepting runs the
        /// caller's action and then leaves 50.
        /// </summary>
        public void TryBuy(int cost, System.Action onConfirmAction, System.Action onRefuseAction)
        {
            if (gold >= cost)
            {
                ScreenNewDialog dialog = MainController.instance.GetController<GUIController>().FindScreen<ScreenNewDialog>() as ScreenNewDialog;

                dialog.SetDialog
                    (
                        tryBuyTitle,
                        tryBuyMessage,
                        onConfirmAction += () => { gold -= cost; },
                        onRefuseAction,
                        "Yes",
                        "No",
                        InfoManType.Default
                    );

                MainController.instance.GetController<GUIController>().showScreen<ScreenNewDialog>();
            }
            else
            {
                (MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("Not enought money");
            }
        }

        /// <summary>
        /// Editor context-menu shortcut that adds 100 gold through the setter.
        /// </summary>
        [ContextMenu("add100gold")]
        void Add100Gold()
        {
            gold += 100;
        }
    }
}
