// The missions' parts of the scenes: in the Farm scene the mission, navigation and tutorial
// controllers, the mission screens, a small path map with its key points, and three missions whose
// tasks cover the farming task kinds; in the Menu the wiki's popup with its buttons, and the
// chapter and mission-select screens.
using System.Collections.Generic;
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // The wiki's texts, as the asset in Resources holds them (entry 0 lists two missions).
        static TextTutorualData TutorialTexts()
        {
            // Returns the asset when Resources holds one of this type. Otherwise it builds the
            // texts here and registers them under the same name this line loads; both Missions and
            // MenuMissions call it first.
            if (Resources.Load("TextTutorualData") is TextTutorualData data) return data;
            GameObject go = Engine.NewPrefab("TextsMaker");
            // The controller here only fills the data: it is handed the new asset through
            // _textTutorualData, and then its Test is called.
            TuturialInfoController maker = go.AddComponent<TuturialInfoController>();
            data = ScriptableObject.CreateInstance<TextTutorualData>();
            // The array has 11 entries for Test to fill. Entry 0 is then overwritten with a count
            // of 2 and the two lines for the first two missions built below.
            data.TextsTutorual = new TextTutorual[11];
            Build.Set(maker, "_textTutorualData", data);
            maker.Test();
            data.TextsTutorual[0].missionsCount = 2;
            data.TextsTutorual[0].missionTexts = new[] { "Drive to the field", "Refuel and hitch the plough" };
            Resources.Register("TextTutorualData", data);
            return data;
        }

        /// <summary>
        /// Builds the mission side of the Farm in order: texts, controllers, screens, path map,
        /// then the three missions. Mission 3 reads the first two entries of storageData; its hire
        /// and sell tasks, and mission 2's field task, are added only when a field, an employee
        /// controller or a sell dialog is found.
        /// </summary>
        static partial void Missions()
        {
            TutorialTexts();
            Controller<TuturialInfoController>(main);
            NavigationController navigation = Controller<NavigationController>(main);
            NavigationArrow arrow = Controller<NavigationArrow>(main);
            // Passing false keeps the local placement, so the arrow follows the first-person
            // camera 0.5 m up and 2 m ahead, hidden until shown.
            arrow.transform.SetParent(players.FirstPersonCamera.transform, false);
            arrow.transform.localPosition = new Vector3(0f, 0.5f, 2f);
            arrow.gameObject.SetActive(false);
            MissionController missions = Controller<MissionController>(main);
            missions.missions = new List<MultiMission>();
            TutorialController tutorials = Controller<TutorialController>(main);

            MissionScreens();
            // Each car's Body is tagged Player here as well, as in the driving part.
            foreach (GameObject car in vehicleData.vehiclesPrefabs)
                car.transform.Find("Body").tag = "Player";

            // The path map: key points at the vehicles' place and at the field, two waypoints between.
            PathsMap map = Build.Add<PathsMap>("PathsMap");
            // All four points lie on x = 10, 20 m apart: the yard at z = 0, the waypoints at 20
            // and 40, and the field at 60. Point gives each one a 3 m trigger sphere.
            KeyWayPoint start = Point<KeyWayPoint>("KeyPointYard", map.transform, new Vector3(10f, 0f, 0f));
            KeyWayPoint finish = Point<KeyWayPoint>("KeyPointField", map.transform, new Vector3(10f, 0f, 60f));
            Farming.Path path = Build.Add<Farming.Path>("PathYardField", map.transform);
            path.startKeyPoint = start;
            path.finishKeyPoint = finish;
            path.waypoints = new List<WayPoint> { Point<WayPoint>("WayPoint1", path.transform, new Vector3(10f, 0f, 20f)),
                Point<WayPoint>("WayPoint2", path.transform, new Vector3(10f, 0f, 40f)) };
            map.paths = new List<Farming.Path> { path };
            map.keyPoints = new List<KeyWayPoint> { start, finish };
            navigation.paths = map;
            // The finish zone is an inactive 6 by 4 by 6 m trigger that serves as the reach task's
            // finishPrefub. Setting tag through the FinishZone component tags its GameObject as
            // Player.
            GameObject finishZone = Build.Object("FinishZone", null, typeof(BoxCollider));
            finishZone.GetComponent<BoxCollider>().isTrigger = true;
            finishZone.GetComponent<BoxCollider>().size = new Vector3(6f, 4f, 6f);
            finishZone.AddComponent<FinishZone>().tag = "Player";
            finishZone.SetActive(false);

            // FindObjectOfType returns null when there is no field, and the field tasks below are
            // then skipped.
            Field field = Object.FindObjectOfType<Field>();
            Transform root = Build.Object("Missions").transform;

            // Mission 1: get in and out of the tractor, hitch the plough and drive the route.
            MultiMission first = Mission(root, "FIRST DRIVE", "Get into the tractor and out again.", "Then drive it to the field along the arrow.");
            // The plough's start point is 5 m along z from the car's start at (10, 0, 0), which
            // Mission sets.
            first.addonStartPosition = Build.Object("AddonStart", first.transform).transform;
            first.addonStartPosition.position = new Vector3(10f, 0f, 5f);
            // The tasks are added in order: enter, leave, enter again, reach. Task also sets
            // John_Deere and Plugs0 on each of them, the reach task included.
            Task<TaskEnterCar>(first).carToCompliteQuest = CarType.John_Deere;
            Task<TaskLeaveCar>(first).carToCompliteQuest = CarType.John_Deere;
            Task<TaskEnterCar>(first).carToCompliteQuest = CarType.John_Deere;
            TaskReach reach = Task<TaskReach>(first);
            // The reach task runs between the same yard and field key points as the navigation
            // map.
            reach.pointStart = start;
            reach.pointFinish = finish;
            reach.finishPrefub = finishZone;
            missions.missions.Add(first);

            // Mission 2: refuel, hitch the plough and plough the field (when there is one).
            MultiMission second = Mission(root, "FUEL AND PLOUGH", "Refuel the tractor, hitch the plough and plough the field.");
            // Fuel is finite in this mission, and the tractor starts with 0.1 of it before the
            // refuel task.
            second.isInfiniteFuel = false;
            second.startCarFuelAmount = 0.1f;
            second.addonStartPosition = Build.Object("AddonStart", second.transform).transform;
            second.addonStartPosition.position = new Vector3(10f, 0f, -6f);
            Task<TaskEnterCar>(second).carToCompliteQuest = CarType.John_Deere;
            Task<TaskRefillGas>(second);
            TaskAttach attach = Task<TaskAttach>(second);
            // The task is met by hitching Plugs0, the plough; putItemWhenAttached is off.
            attach.addonToCompliteTask = ItemType.Plugs0;
            attach.putItemWhenAttached = false;
            if (field != null)
            {
                // The field takes part in the tutorial: once the whole of it has left the preset
                // start stage, it raises StageComplite with that stage.
                Build.Set(field, "isNeedAtTutorial", true);
                TaskProcessField work = Task<TaskProcessField>(second);
                work.field = field;
                // None is given as both the start stage and the stage that completes the task, and
                // a finish progress of 1 asks for the whole field.
                work.fieldToStartStage = Stage.stageType.None;
                work.stageToCompliteTask = Stage.stageType.None;
                work.fieldFinishProgress = 1f;
            }
            missions.missions.Add(second);

            // Mission 3: the shop and market tasks.
            MultiMission third = Mission(root, "TRADE", "Buy seeds, move them to the barn and sell the harvest.");
            // The plough for the hired worker waits at the start, with the gold for his wage; the barn
            // gets the wheat to move and to sell.
            third.addonStartPosition = Build.Object("AddonStart", third.transform).transform;
            // Mission 3 places the plough at (10, 0, -6), the same start point as mission 2, 6 m
            // from the car.
            third.addonStartPosition.position = new Vector3(10f, 0f, -6f);
            // The grant of 100 matches the cost of any one employee action set in the fields part.
            third.moneyGrand = 100;
            Task<TaskBuyItem>(third).itemToCompliteTask = ProductType.SeedsWheat;
            TaskReplaceItem moveSeeds = Task<TaskReplaceItem>(third);
            moveSeeds.itemToCompliteTask = ProductType.SeedsWheat;
            // Indexes 0 and 1 of itemStorageDatas are read, so fewer than two entries throws
            // IndexOutOfRangeException. The first container starts with two Wheat.
            moveSeeds.containerToInitialize = storageData.itemStorageDatas[0].storage;
            moveSeeds.startItems = new List<ProductType> { ProductType.Wheat, ProductType.Wheat };
            TaskReplaceProduct replace = Task<TaskReplaceProduct>(third);
            replace.itemToCompliteTask = ProductType.Wheat;
            // Moving one Wheat into the second storage completes the task.
            replace.countToComplete = 1;
            replace.itemStorageToReplace = storageData.itemStorageDatas[1].storage;
            // The hire task is added only when both a field and an employee controller already
            // exist in the scene.
            if (field != null && Object.FindObjectOfType<EmployesController>() != null)
            {
                TaskHireEmployee hire = Task<TaskHireEmployee>(third);
                hire.field = field;
                hire.fieldToStartStage = Stage.stageType.None;
            }
            // The sell task is added only when the scene has a ScreenSellDialog.
            if (Object.FindObjectOfType<ScreenSellDialog>() != null) Task<TaskSell>(third);
            missions.missions.Add(third);

            TutorialPart part = new TutorialPart();
            // The tutorial part holds missions 1 and 2; mission 3 is in the mission list but not
            // in the tutorial.
            part.GetAllMissions().AddRange(new[] { first, second });
            Build.Set(tutorials, "tutorialParts", new[] { part });
        }

        /// <summary>
        /// Creates a trigger sphere of radius 3 at a world position under the given parent, then
        /// adds the T component last.
        /// </summary>
        static T Point<T>(string name, Transform parent, Vector3 position) where T : WayPoint
        {
            GameObject go = Build.Object(name, parent, typeof(SphereCollider));
            go.GetComponent<SphereCollider>().isTrigger = true;
            go.GetComponent<SphereCollider>().radius = 3f;
            go.transform.position = position;
            return go.AddComponent<T>();
        }

        static MultiMission Mission(Transform parent, string name, params string[] slides)
        {
            // The mission object and missionName share the name, and the slides become the
            // description list. The car starts at (10, 0, 0), the yard key point, and the player 6
            // m away along x.
            MultiMission m = Build.Add<MultiMission>(name, parent);
            m.missionName = name;
            m.discription = new List<string>(slides);
            m.tasks = new List<Farming.Task>();
            m.StagesPoints = new List<BuildingStage>();
            m.activateOnStart = new List<Transform>();
            m.deactivateOnStart = new List<Transform>();
            m.carStartPosition = Build.Object("CarStart", m.transform).transform;
            m.carStartPosition.position = new Vector3(10f, 0f, 0f);
            m.playerStartPosition = Build.Object("PlayerStart", m.transform).transform;
            m.playerStartPosition.position = new Vector3(4f, 0f, 0f);
            return m;
        }

        static T Task<T>(MultiMission mission) where T : Farming.Task
        {
            // Each task is a child named after its type, so the two TaskEnterCar children in
            // mission 1 share a name.
            T task = Build.Add<T>(typeof(T).Name, mission.transform);
            task.car = CarType.John_Deere;
            task.addon = ItemType.Plugs0;
            return task;
        }

        static void MissionScreens()
        {
            ScreenMissionText text = Build.Screen<ScreenMissionText>(gui.transform);
            Transform canvas = Build.Canvas(text);
            text.missionName = Build.Text("MissionName", canvas);
            text.missionText = Build.Text("MissionText", canvas);
            // The next-slide button calls the mission text screen's SetNextSlide.
            Build.Button("NextSlideButton", canvas, text.SetNextSlide);

            ScreenVictory victory = Build.Screen<ScreenVictory>(gui.transform);
            canvas = Build.Canvas(victory);
            Build.Text("VictoryText", canvas, "MISSION COMPLETE");
            NextLevelButton next = Build.Add<NextLevelButton>("NextLevelButton", canvas);
            // The victory screen's NextButton sits on a child of the NextLevelButton and calls its
            // Click.
            victory.NextButton = Build.Button("NextButton", next.transform, next.Click);
            // The victory, lose and pause screens each get the same restart and menu pair through
            // EndButtons.
            EndButtons(canvas);

            ScreenLose lose = Build.Screen<ScreenLose>(gui.transform);
            Build.Text("LoseText", Build.Canvas(lose), "MISSION FAILED");
            EndButtons(Build.Canvas(lose));

            ScreenPause pause = Build.Screen<ScreenPause>(gui.transform);
            pause.screenPauseGame = true;
            canvas = Build.Canvas(pause);
            pause.missionName = Build.Text("PauseMissionName", canvas);
            pause.missionText = Build.Text("PauseMissionText", canvas);
            PlayButton play = Build.Add<PlayButton>("Play", canvas);
            Build.Button("PlayButton", play.transform, play.Click);
            EndButtons(canvas);
            // The canvas stays on and the screen's own object is shown and hidden, so its OnEnable
            // reads the current mission at each Show.
            pause.canvases[0].SetActive(true);
            pause.canvases = new List<GameObject> { pause.gameObject };
            // The pause screen is registered with gui before its first Hide, so it starts hidden.
            gui.screens.Add(pause);
            pause.Hide();

            // The pause button goes on the canvas of whichever ScreenStatic is found first.
            PauseButton pauseButton = Build.Add<PauseButton>("Pause", Build.Canvas(Object.FindObjectOfType<ScreenStatic>()));
            Build.Button("PauseButton", pauseButton.transform, pauseButton.Click);
        }

        static void EndButtons(Transform canvas)
        {
            // Each end button is a component with a child Button that calls the component's Click.
            Restart restart = Build.Add<Restart>("Restart", canvas);
            Build.Button("RestartButton", restart.transform, restart.Click);
            MenuButton menu = Build.Add<MenuButton>("Menu", canvas);
            Build.Button("MenuButton", menu.transform, menu.Click);
        }

        static partial void MenuMissions(MenuManager menu)
        {
            // The wiki controller is looked up in the scene, so the menu needs a
            // TuturialInfoController; without one, the next line throws NullReferenceException.
            TutorialTexts();
            GUIController gui = Object.FindObjectOfType<GUIController>();
            TuturialInfoController wiki = Object.FindObjectOfType<TuturialInfoController>();
            Transform canvas = Build.Canvas(wiki.GetComponentInChildren<ScreenWiki>());
            Build.Set(wiki, "titleText", Build.Text("WikiTitle", canvas));

            // The popup: texts, image, the mission list (its first child a header) and a mission
            // button prefab.
            PopupTutorial popup = Build.Add<PopupTutorial>("PopupTutorial", canvas);
            // The popup starts inactive, and its texts, image and containers are handed to it
            // under the field names below.
            popup.gameObject.SetActive(false);
            Build.Set(popup, "Name", Build.Text("PopupName", popup.transform));
            Build.Set(popup, "Importantly", Build.Text("PopupImportantly", popup.transform));
            Build.Set(popup, "Stage", Build.Text("PopupStage", popup.transform));
            Build.Set(popup, "ImageInfo", Build.Add<Image>("PopupImage", popup.transform));
            Transform list = Build.Object("MissionList", popup.transform).transform;
            Build.Text("MissionsHeader", list, "MISSIONS");
            Build.Set(popup, "missionContainer", list);
            // wikiObjects and tutorObjects each get one empty child of the popup.
            Build.Set(popup, "wikiObjects", new[] { Build.Object("WikiPart", popup.transform) });
            Build.Set(popup, "tutorObjects", new[] { Build.Object("TutorialPart", popup.transform) });
            // The mission button prefab pairs a WikiMissionButton with its text and its own
            // Button.
            GameObject prefab = Engine.NewPrefab("WikiMissionButton");
            WikiMissionButton missionButton = prefab.AddComponent<WikiMissionButton>();
            Build.Set(missionButton, "missinoText", Build.Text("WikiMissionText", prefab.transform));
            Build.Set(missionButton, "missionButton", prefab.AddComponent<Button>());
            Build.Set(popup, "missionButtonPrefab", prefab);
            Build.Set(wiki, "PopupInfo", popup);

            List<TutorialButtonInfo> buttons = new List<TutorialButtonInfo>();
            // The two tutorial buttons are named TutorButton1 and TutorButton2 and take
            // TutorialType values 0 and 1, in that order.
            for (int i = 0; i < 2; i++)
            {
                ButtonTutor tutor = Build.Add<ButtonTutor>("TutorButton" + (i + 1), canvas);
                tutor.gameObject.AddComponent<Image>();
                Build.Set(tutor, "_openButton", tutor.gameObject.AddComponent<Button>());
                Build.Fill(tutor);
                buttons.Add(new TutorialButtonInfo { type = (TutorialType)i, tutorialsButton = tutor });
            }
            Build.Set(wiki, "TutorialsButtons", buttons);
            WikiButton wikiButton = Build.Add<WikiButton>("Wiki", menu.transform);
            // The menu's wiki button opens the Wiki window type through its OnButtonClick.
            Build.Set(wikiButton, "windowType", TutorialWindowType.Wiki);
            Build.Button("WikiButton", wikiButton.transform, wikiButton.OnButtonClick);

            // The chapters screen: one chapter button opens the mission select screen.
            ScreenMissionSelect select = Build.Screen<ScreenMissionSelect>(gui.transform);
            // endMission is 3, the number of missions the Farm part builds, and the buttons are
            // labelled with the "MISSION " prefix.
            select.endMission = 3;
            select.prefix = "MISSION ";
            select.missionButtons = new List<MissionButton>();
            select.parentContainer = Build.Object("MissionGrid", Build.Canvas(select)).transform;
            // The select prefab carries its text, image, lock image, a Button and a Restart
            // component; the listeners are added to the copies after Init.
            GameObject selectPrefab = Engine.NewPrefab("MissionButton");
            MissionButton selectButton = selectPrefab.AddComponent<MissionButton>();
            selectButton.buttonTextUI = Build.Text("MissionButtonText", selectPrefab.transform);
            selectButton.image = selectPrefab.AddComponent<Image>();
            selectButton.lockImage = Build.Add<Image>("Lock", selectPrefab.transform);
            selectPrefab.AddComponent<Button>();
            selectPrefab.AddComponent<Restart>();
            select.buttonPrefub = selectButton;
            select.controller = gui;

            ScreenChapters chapters = Build.Screen<ScreenChapters>(gui.transform);
            ChapterButton chapter = Build.Add<ChapterButton>("Chapter1", Build.Canvas(chapters));
            chapter.screenToShow = select;
            // The single chapter button shows the mission select screen.
            Build.Button("ChapterButton", chapter.transform, chapter.showScreen);
            chapters.buttons = new List<ChapterButton> { chapter };
            chapters.controller = gui;
            Build.Button("ChaptersButton", menu.transform, () =>
            {
                // Init runs only while the grid is empty, which is on the first click; later
                // clicks just show the chapters, so buttons and listeners are never added twice.
                if (select.parentContainer.childCount == 0)
                {
                    select.Init();
                    // The prefab's button selects its mission and loads the Farm, as its inspector
                    // listeners would in each copy; the copies get typable names.
                    foreach (MissionButton b in select.parentContainer.GetComponentsInChildren<MissionButton>(true))
                    {
                        // A button with missionToLoad 0 becomes "MissionButton1". Its click first
                        // calls loadMission, then Restart's Click.
                        b.name = "MissionButton" + (b.missionToLoad + 1);
                        b.GetComponent<Button>().onClick.AddListener(b.loadMission);
                        b.GetComponent<Button>().onClick.AddListener(b.GetComponent<Restart>().Click);
                    }
                }
                gui.showScreen(chapters);
            });
        }
    }
}
