// The scene builders: the host registers one for each scene the game loads, and each makes, with
// the game's own classes, the objects and the plainest data that the scene's jobs need.
using System.Collections.Generic;
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Binds each scene name to its builder. Program.Start loads "Menu" by this name.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("Menu", Menu);
            Engine.RegisterScene("Loading", Loading);
            Engine.RegisterScene("Farm", Farm);
        }

        // The objects every scene has: MainController with the controllers in its list, and the
        // DataController on its own root object (it survives scene loads).
        static MainController Core(out GUIController gui)
        {
            // DataController is made first and left at the root. MainController holds the other
            // controllers as children.
            DataController data = Build.Add<DataController>("DataController");
            MainController main = Build.Add<MainController>("MainController");
            gui = Build.Add<GUIController>("GUIController", main.transform);
            // Main's list starts with data, gui and gold in that order; Controller<T> then appends
            // the rest in call order.
            main.controllers.Add(data);
            main.controllers.Add(gui);
            main.controllers.Add(Build.Add<GoldController>("GoldController", main.transform));
            return main;
        }

        /// <summary>
        /// Makes a T as a child of main, named after the type, and appends it to main's list.
        /// Calling it twice for the same type adds two.
        /// </summary>
        static T Controller<T>(MainController main) where T : Farming.Controller
        {
            T c = Build.Add<T>(typeof(T).Name, main.transform);
            main.controllers.Add(c);
            return c;
        }

        static ScreenNewDialog Dialog(Transform parent)
        {
            ScreenNewDialog dialog = Build.Screen<ScreenNewDialog>(parent);
            Transform canvas = Build.Canvas(dialog);
            dialog.isPoppup = true;
            dialog.titleText = Build.Text("DialogTitle", canvas);
            dialog.messageText = Build.Text("DialogMessage", canvas);
            // Each answer button hides the dialog before it runs its handler.
            dialog.confirmButton = Build.Button("YesButton", canvas, () => { dialog.Hide(); dialog.OnConfirmButtonClick(); });
            dialog.refuseButton = Build.Button("NoButton", canvas, () => { dialog.Hide(); dialog.OnRefuseButtonClick(); });
            dialog.confirmButtonText = Build.Text("YesText", dialog.confirmButton.transform);
            dialog.refuseButtonText = Build.Text("NoText", dialog.refuseButton.transform);
            return dialog;
        }

        static ScreenStatic GoldScreen(Transform parent)
        {
            ScreenStatic gold = Build.Screen<ScreenStatic>(parent, "ScreenGold");
            // The first canvas of the gold screen is switched on right away.
            gold.canvases[0].SetActive(true);
            gold.goldText = Build.Text("GoldText", Build.Canvas(gold));
            gold.boosterText = Build.Text("BoostersText", Build.Canvas(gold));
            return gold;
        }

        /// <summary>
        /// Builds the Menu scene: the core objects, the shop and tutorial controllers, the wiki
        /// screen under the tutorial controller, the dialog and the gold screen, then the level and
        /// location buttons.
        /// </summary>
        static void Menu()
        {
            MainController main = Core(out GUIController gui);
            Controller<InAppController>(main);
            TuturialInfoController wiki = Controller<TuturialInfoController>(main);
            Build.Screen<ScreenWiki>(wiki.transform);
            Dialog(gui.transform);
            GoldScreen(gui.transform);

            MenuManager menu = Build.Add<MenuManager>("MenuManager");
            List<GameObject> levels = new List<GameObject>();
            // Fourteen level buttons, Level1 to Level14, carry mission ids 0 to 13. Each has a
            // Mask child holding Lock and ImageCar images.
            for (int i = 0; i < 14; i++)
            {
                LevelButton level = Build.Add<LevelButton>("Level" + (i + 1), menu.transform);
                level.missionId = i;
                level.gameObject.AddComponent<Image>();
                // The Button's click calls the LevelButton's Click.
                level.gameObject.AddComponent<Button>().onClick.AddListener(level.Click);
                Transform mask = Build.Object("Mask", level.transform).transform;
                Build.Add<Image>("Lock", mask);
                Build.Add<Image>("ImageCar", mask);
                levels.Add(level.gameObject);
            }
            Build.Set(menu, "levelButtons", levels.ToArray());
            List<LocationLevel> locations = new List<LocationLevel>();
            // Two location buttons unlock at levels 0 and 2, from i * 2. They get no click handler
            // here.
            for (int i = 0; i < 2; i++)
            {
                Button location = Build.Button("Location" + (i + 1), menu.transform, null);
                Transform mask = Build.Object("ImageMask", location.transform).transform;
                Build.Add<Image>("ImageBG", mask);
                Build.Add<Image>("ImageLock", mask);
                locations.Add(new LocationLevel { locationButton = location.gameObject, enableOnLevel = i * 2 });
            }
            menu.locationButtons = locations.ToArray();
            Build.Button("NewGameButton", menu.transform, menu.FreeNewGame);
            Build.Button("ContinueButton", menu.transform, menu.FreeContinueGame);
            // The loading panel starts hidden and is handed to the menu by field name.
            GameObject loading = Build.Object("LoadingMenu", menu.transform);
            loading.SetActive(false);
            Build.Set(menu, "loadingMenu", loading);
            // The reward and mission parts are added last, after the menu's buttons exist.
            MenuRewards(menu);
            MenuMissions(menu);
        }

        // The menu's parts for the reward and mission jobs, each in a file of its own.
        static partial void MenuRewards(MenuManager menu);
        static partial void MenuMissions(MenuManager menu);

        /// <summary>
        /// Builds the Loading scene: the core objects, a popup tips controller with two general
        /// messages whose property is left empty, and a Loader that is given those tips by field
        /// name.
        /// </summary>
        static void Loading()
        {
            MainController main = Core(out GUIController gui);
            PoppupTipsController tips = Controller<PoppupTipsController>(main);
            Build.Set(tips, "messages", new[]
            {
                new PoppupTipMessage { text = "All machinery consumes fuel: refill it at the gas station.", property = new PoppupTipProperty() },
                new PoppupTipMessage { text = "Seeds can be bought at the seed store.", property = new PoppupTipProperty() },
            });
            Loader loader = Build.Add<Loader>("Loader");
            Build.Set(loader, "tipsController", tips);
            Build.Fill(loader);
        }

    }
}
