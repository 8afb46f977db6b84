// Walking and vehicles, fuel, implements and trailers (J4-J6), through the Farm scene builder.
using System.Linq;
using Farming;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts free play from a fresh folder made by Game.FreePlayData, then finds
    /// vehicles by CarType among the scene's Vehicle components. Results are checked through
    /// components, prefs and UI text.
    /// </summary>
    public class DrivingTests
    {
        /// <summary>
        /// An expression-bodied property, so it is read again on each use and follows whatever
        /// Game.Controller returns at that moment.
        /// </summary>
        static PlayerController players => Game.Controller<PlayerController>();
        /// <summary>
        /// First throws when the scene has no vehicle of that type.
        /// </summary>
        static Vehicle Car(CarType type) => Object.FindObjectsOfType<Vehicle>().First(v => v.carType == type);
        /// <summary>
        /// The first GasTank found on the car or its children.
        /// </summary>
        static GasTank Tank(Vehicle car) => car.GetComponentInChildren<GasTank>();

        static void FreePlay()
        {
            string data = Game.FreePlayData();
            Game.Start(data);
        }

        // Free play on a fresh folder, the player standing by the car of that type.
        static Vehicle FreePlayIn(CarType type)
        {
            FreePlay();
            Game.Run("click NewGameButton", "frames 10");
            Vehicle car = Car(type);
            Vector3 p = car.transform.position;
            // Puts the player at ground height, 5 units short of the car on z; for example, a car
            // at (10, y, 30) puts the player at (10, 0, 25). Forty frames pass before EnterButton
            // is clicked.
            Game.Run($"move Player {p.x} 0 {p.z - 5}", "frames 40", "click EnterButton", "frames 2");
            return car;
        }

        [Fact]
        public void WalkEnterSwitchModesAndLeave()
        {
            FreePlay();
            Game.Run("click NewGameButton", "frames 10", "axis Vertical 1", "wait 2", "axis Vertical 0", "frames 40");
            // Two seconds of walking forward must carry the player past z = 10.
            Assert.True(players.player_walking.transform.position.z > 10f);
            Assert.True(Game.Button("EnterButton").gameObject.activeInHierarchy);
            Game.Run("click EnterButton", "frames 2");
            Vehicle tractor = Car(CarType.John_Deere);
            // Entering picks the John Deere, which must become currentCar.
            Assert.Equal(tractor, players.currentCar);
            Assert.True(players.ThirdPersonCamera.gameObject.activeSelf && !players.player_walking.gameObject.activeSelf);
            // The walking player is hidden for the third-person camera, and the car's list index
            // is saved under playerSittingVehicleId.
            Assert.Equal(tractor.GetIdInVehicleList(), PlayerPrefs.GetInt("playerSittingVehicleId"));
            Vector3 start = tractor.transform.position;
            Game.Run("axis Vertical 1", "wait 1", "axis Vertical 0");
            // One second at full throttle must move the tractor more than 5 units along z.
            Assert.True(tractor.transform.position.z > start.z + 5f);

            Game.Run("click WorkModeButton");
            // The first WorkModeButton click must put the active ScreenControl into WORKMODE.
            Assert.Equal(ScreenControl.DrivingMode.WORKMODE, ((ScreenControl)Game.Controller<GUIController>().activeScreen).ScreenMode);
            Game.Run("click WorkModeButton", "click CameraButton");
            // After a second work-mode click and the camera button, the orbit camera must be on
            // and the car camera off.
            Assert.True(players.ThirdPersonCamera.GetComponent<RCCCameraOrbit>().enabled && !players.ThirdPersonCamera.GetComponent<RCCCarCamera>().enabled);

            Game.Run("click ExitButton", "frames 2");
            // Leaving must clear currentCar, show ScreenPlayerControl, put the player 1 to 60
            // units from the tractor and delete the saved seat key.
            Assert.True(players.currentCar == null && Game.Shown<ScreenPlayerControl>());
            Assert.InRange(Vector3.Distance(players.player_walking.transform.position, tractor.transform.position), 1f, 60f);
            Assert.False(PlayerPrefs.HasKey("playerSittingVehicleId"));
        }

        [Fact]
        public void WalkingPlayerIsOnGroundOnlyWithTheGroundBelow()
        {
            FreePlay();
            Game.Run("click NewGameButton", "frames 10");
            // Right after a new game, the player stands on the ground.
            Assert.True(players.player_walking.OnGround);
            Game.Run("move Player 0 0.5 5", "frames 2");
            // Raised to y 0.5 at z 5, with two frames run, the player must no longer count as on
            // the ground.
            Assert.False(players.player_walking.OnGround);
        }

        [Fact]
        public void HarvesterIsLeftInWorkModeAndBackInDriveMode()
        {
            Vehicle harvester = FreePlayIn(CarType.Harvester);
            // Leaving while still in work mode must free the seat.
            Game.Run("click WorkModeButton", "click ExitButton");
            Assert.True(players.currentCar == null);
            Vector3 p = harvester.transform.position;
            // Entering again, switching work mode on and off, then leaving must also free the
            // seat.
            Game.Run($"move Player {p.x} 0 {p.z - 5}", "frames 40", "click EnterButton", "click WorkModeButton", "click WorkModeButton", "click ExitButton");
            Assert.True(players.currentCar == null);
        }

        [Fact]
        public void ResetToRoadAndRestoreAfterFall()
        {
            Vehicle tractor = FreePlayIn(CarType.John_Deere);
            Game.Run("click ResetButton", "click YesButton");
            // A confirmed reset must put the tractor exactly at Waypoint0.
            Assert.Equal(GameObject.Find("Waypoint0").transform.position, tractor.transform.position);
            Game.Run($"move {tractor.name} 0 -20 0", "frames 3", "click RestoreYesButton");
            // Dropping the tractor to y -20 and confirming the restore must place it at (20, 0,
            // 0).
            Assert.Equal(new Vector3(20f, 0f, 0f), tractor.transform.position);
        }

        [Fact]
        public void FuelDrainsStopsTheCarAndIsBoughtAtTheStation()
        {
            Vehicle tractor = FreePlayIn(CarType.John_Deere);
            Game.Run("wait 3", "frames 5");
            float level = Tank(tractor).currentAmount;
            // Three seconds of driving must leave the tank between 96 and 98.
            Assert.InRange(level, 96f, 98f);
            // The fuel text shows currentAmount as it is.
            Assert.Equal($"Fuel: {level} %", Game.Text("FuelText"));
            ItemStorage gas = Tank(tractor).GetComponent<ItemStorage>();
            // The storage holds the same level as a fraction compared to 3 decimals; for example,
            // 97 becomes 0.97.
            Assert.Equal(level / 100f, gas.GetProducts().Single().percents, 3);

            Tank(tractor).currentAmount = 0f;
            Game.Run("frames 2");
            // An empty tank must take control away and leave the fuel storage with no product.
            Assert.False(tractor.GetComponent<RCCCarControllerV2>().canControl);
            Assert.Equal(0, gas.GetProductCount());

            // Moves the tractor to the station position before buying.
            Game.Run($"move {tractor.name} 30 0 40", "frames 3", "click RefillButton", "click YesButton", "frames 5");
            Assert.Equal(2400, Game.Controller<GoldController>().gold);
            // Buying must leave 2400 gold, fill the tank to 100, show it in the text and save 100
            // under the tank's prefsKey.
            Assert.Equal(100f, Tank(tractor).currentAmount);
            Assert.Equal("Fuel: 100 %", Game.Text("FuelText"));
            Assert.Equal(100f, PlayerPrefs.GetFloat(Tank(tractor).prefsKey));
        }

        [Fact]
        public void SavedLevelIsTheStorageLevelForEachCar()
        {
            Vehicle tractor = FreePlayIn(CarType.John_Deere);
            Vehicle harvester = Car(CarType.Harvester);
            // Ten seconds in the tractor, then a switch to the harvester.
            Game.Run("wait 10", "click ExitButton");
            Game.Run($"move Player {harvester.transform.position.x} 0 {harvester.transform.position.z - 5}", "frames 40", "click EnterButton", "frames 2");
            float level = Tank(tractor).currentAmount;
            Assert.InRange(level, 85f, 95f);
            // The tractor's level, between 85 and 95, must match both its saved pref and its
            // storage fraction.
            Assert.Equal(level, PlayerPrefs.GetFloat(Tank(tractor).prefsKey));
            Assert.Equal(level / 100f, Tank(tractor).GetComponent<ItemStorage>().GetProducts().Single().percents, 3);
            // The harvester, entered only just now, must still read about 1, checked to 2
            // decimals.
            Assert.Equal(1f, Tank(harvester).GetComponent<ItemStorage>().GetProducts().Single().percents, 2);
        }

        [Fact]
        public void GettingBackInWithinTheIntervalDrainsOnceAndLeavingStopsIt()
        {
            Vehicle harvester = FreePlayIn(CarType.Harvester);
            Vector3 p = harvester.transform.position;
            // Gets out and straight back into the same harvester.
            Game.Run("click ExitButton", $"move Player {p.x} 0 {p.z - 5}", "frames 40", "click EnterButton");
            Assert.Equal(harvester, players.currentCar);
            Game.Run("wait 5", "frames 5", "click ExitButton", "wait 3");
            // After 5 seconds in the car and 3 out, the tank must read between 94 and 96.
            Assert.InRange(Tank(harvester).currentAmount, 94f, 96f);
        }

        [Fact]
        public void FuelTextComesBackAfterACarWithInfiniteFuel()
        {
            Vehicle harvester = FreePlayIn(CarType.Harvester);
            Tank(harvester).isInfinityFuel = true;
            Game.Run("frames 10", "click ExitButton");
            // With infinite fuel, Game.Text must give null for FuelText once the player has left
            // the car.
            Assert.Null(Game.Text("FuelText"));
            Vector3 p = Car(CarType.John_Deere).transform.position;
            Game.Run($"move Player {p.x} 0 {p.z - 5}", "frames 40", "click EnterButton", "wait 3", "frames 5");
            // Entering the John Deere afterwards must bring the text back with that tank's level.
            Assert.Equal($"Fuel: {Tank(Car(CarType.John_Deere)).currentAmount} %", Game.Text("FuelText"));
        }

        [Fact]
        public void PickUpActivateAndThrowTheImplementAddAndRemoveTheTrailer()
        {
            Vehicle tractor = FreePlayIn(CarType.John_Deere);
            // The plough is the first Item of type Plugs0.
            Item plough = Object.FindObjectsOfType<Item>().First(i => i.itemType == ItemType.Plugs0);
            Vector3 p = plough.transform.position;
            // Parks the tractor 4 units short of it on z.
            Game.Run($"move {tractor.name} {p.x} 0 {p.z - 4}", "frames 3");
            // The pick-up text must name it.
            Assert.Equal("Plough", Game.Text("PickUpText"));
            Game.Run("click PickUpButton", "click activateAddon");
            ItemOwner front = tractor.GetComponentInChildren<ItemOwner>();
            // Picking up must make the plough the front ItemOwner's current item and parent it to
            // that owner.
            Assert.Equal(plough, front.currentItem);
            Assert.Equal(front.transform, plough.transform.parent);
            Assert.True(tractor.GetComponent<MultiOwner>().isAddonActive);
            // Activating must set the addon active and change the button text to Deactivate.
            Assert.Equal("Deactivate", Game.Text("AddonText"));
            Game.Run("click ThrowButton");
            Assert.Null(front.currentItem);
            Assert.Null(plough.transform.parent);
            // Throwing must undo all three: no current item, no parent, and the addon off.
            Assert.False(tractor.GetComponent<MultiOwner>().isAddonActive);

            Item trailer = Object.FindObjectsOfType<Item>().First(i => i.itemType == ItemType.Trailer0);
            Vector3 t = trailer.transform.position;
            // The tractor stops 4.5 units past the trailer on z before AddTrailerButton is
            // clicked.
            Game.Run($"move {tractor.name} {t.x} 0 {t.z + 4.5}", "frames 3", "click AddTrailerButton");
            TrailerOwner back = tractor.GetComponentInChildren<TrailerOwner>();
            Assert.Equal(trailer, back.currentItem);
            // Hitching ties the trailer's ConfigurableJoint to the tractor's Rigidbody.
            Assert.Equal(tractor.GetComponent<Rigidbody>(), trailer.GetComponent<ConfigurableJoint>().connectedBody);
            Game.Run("click RemoveTrailerButton");
            Assert.Null(back.currentItem);
            // Removing the trailer must clear the current item and the joint's connectedBody.
            Assert.Null(trailer.GetComponent<ConfigurableJoint>().connectedBody);
        }

        [Fact]
        public void AddonIsRefusedWhenStorageFullOrResourcesExpended()
        {
            Vehicle harvester = FreePlayIn(CarType.Harvester);
            ItemStorage grain = harvester.GetComponentInChildren<Harvester>().GetComponent<ItemStorage>();
            // Fills the grain storage up to maxProductCount with one unit of Wheat each.
            for (int i = 0; i < grain.maxProductCount; i++) grain.AddProduct(ProductType.Wheat, 1f);
            harvester.GetComponent<SomeOwner>().CheckActivateButton();
            // The harvester's SomeOwner must then refuse activation, show Storage full and disable
            // the activate button.
            Assert.Equal("Storage full", Game.Text("textMsg"));
            Assert.False(Game.Button("activateAddon").interactable);

            Vector3 p = Car(CarType.John_Deere).transform.position;
            // Leaves the harvester and enters the John Deere.
            Game.Run("click ExitButton", "wait 10", $"move Player {p.x} 0 {p.z - 5}", "frames 40", "click EnterButton");
            Item seeder = Object.FindObjectsOfType<Item>().First(i => i.itemType == ItemType.Trailer0);
            seeder.itemType = ItemType.SeedingMachine0;
            seeder.GetComponent<ItemStorage>().RemoveAllProducts();
            // A Trailer0 item is turned into an empty seeder by hand: its type is changed, its
            // storage is emptied, and a Seeds child with a FieldRayCaster is added.
            new GameObject("Seeds", typeof(FieldRayCaster)).transform.SetParent(seeder.transform, false);
            TrailerOwner back = players.currentCar.GetComponentInChildren<TrailerOwner>();
            back.currentItem = seeder;
            // Set as the current trailer, it must be refused with Resources expended.
            back.CheckActivateButton();
            Assert.Equal("Resources expended", Game.Text("textMsg"));
            Assert.False(Game.Button("activateAddon").interactable);
        }

        // With the plough and the seeder by the tractor's front, the seeder taken away leaves the
        // pick-up button for the plough.
        [Fact]
        public void PickUpStaysWhileAnotherImplementIsInReach()
        {
            FreePlayIn(CarType.John_Deere);
            // The seeder goes to (2, 0, 12) and the tractor to z 8. The seeder is then moved out
            // to x 20, with three frames after each step.
            Game.Run("move Seeder(Clone) 2 0 12", "move Tractor(Clone) 0 0 8", "frames 3", "move Seeder(Clone) 20 0 12", "frames 3");
            Assert.True(Game.Button("PickUpButton").gameObject.activeInHierarchy);
        }

        [Fact]
        public void ActivatedImplementRunsItsMovingPartsForward()
        {
            Vehicle tractor = FreePlayIn(CarType.John_Deere);
            Item plough = Object.FindObjectsOfType<Item>().First(i => i.itemType == ItemType.Plugs0);
            VehicleController parts = plough.gameObject.AddComponent<VehicleController>();
            // Every part list is set to an empty list before the plough is picked up. Only
            // virtualInputValue is checked.
            parts.parts = new(); parts.pistons = new(); parts.oneDirectionParts = new(); parts.blades = new(); parts.movingParts = new(); parts.pinpongMovingParts = new();
            Game.Run($"move {tractor.name} {plough.transform.position.x} 0 {plough.transform.position.z - 4}", "frames 3", "click PickUpButton", "click activateAddon");
            // Activating must drive the implement's input to 1.
            Assert.Equal(1f, parts.virtualInputValue);
            Game.Run("click activateAddon");
            // Deactivating must drive it to -1.
            Assert.Equal(-1f, parts.virtualInputValue);
        }

        // A harvester that takes its storage from elsewhere on the car (isPermanentStorage off) has
        // no storage of its own; the addon button stays usable for a field implement.
        [Fact]
        public void AddonButtonWithAHarvesterThatHasNoStorageOfItsOwn()
        {
            Vehicle tractor = FreePlayIn(CarType.John_Deere);
            Item plough = Object.FindObjectsOfType<Item>().First(i => i.itemType == ItemType.Plugs0);
            Game.Run($"move {tractor.name} {plough.transform.position.x} 0 {plough.transform.position.z - 4}", "frames 3", "click PickUpButton");
            ItemOwner front = tractor.GetComponentInChildren<ItemOwner>();
            front.gameObject.AddComponent<Harvester>().isPermanentStorage = false;
            // Adds a Harvester with isPermanentStorage off to the front owner holding the plough,
            // then runs the simple check.
            front.SimpleCheckActivateButton();
            // The activate button must stay usable.
            Assert.True(Game.Button("activateAddon").interactable);

            Vehicle harvester = Car(CarType.Harvester);
            harvester.gameObject.AddComponent<Harvester>().isPermanentStorage = false;
            SomeOwner owner = harvester.GetComponent<SomeOwner>();
            // The same case on the harvester vehicle: the plough is set as its SomeOwner's item.
            owner.currentItem = plough;
            Game.Run("click ExitButton", $"move Player {harvester.transform.position.x} 0 {harvester.transform.position.z - 5}", "frames 40", "click EnterButton", "frames 2");
            owner.CheckActivateButton();
            // After the player enters the harvester and the full check runs, the activate button
            // must stay usable.
            Assert.True(Game.Button("activateAddon").interactable);
        }
    }
}
