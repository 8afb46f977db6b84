/*
 * Covers free play's first start and what Continue restores from the same data folder afterwards.
 * Each test keeps the folder path and plays a first session. It quits, writes PlayerPrefs with
 * PlayerPrefs.Save, then calls Game.Start again on that folder. The test then asserts on state
 * that is fetched afresh, because the restart rebuilds every controller and scene object.
 */
using System.Linq;
using Farming;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FreePlayTests
    {
        [Fact]
        public void FirstStartSpawnsStartersInGridAndNextStartRestoresThem()
        {
            string data = Game.FreePlayData();
            Game.Start(data);
            Game.Run("click NewGameButton", "frames 10");

            VehicleDataController vehicles = Game.Controller<VehicleDataController>();
            // The two starter vehicles stand 8 apart along x at z 20, and the first vehicle item
            // stands at 0 0 12.
            Assert.Equal(new[] { new Vector3(0, 0, 20), new Vector3(8, 0, 20) }, vehicles.vehicles.Select(v => v.transform.position));
            Assert.Equal(new Vector3(0, 0, 12), vehicles.vehicleItems[0].transform.position);
            Assert.True(PlayerPrefs.HasKey("startVehicleAdded"));
            ItemStorage barn = Game.Controller<ItemStorageDataController>().itemStorageDatas[0].storage;
            Assert.Equal(3, barn.GetProductCountByType(ProductType.SeedsWheat));

            // The second vehicle is moved by hand so that the restart must bring back a saved
            // position rather than the starting grid.
            vehicles.vehicles[1].transform.position = new Vector3(30, 0, 30);
            // At 0 0 17 the player is nearest the first vehicle at 0 0 20, and the check after the
            // restart expects that vehicle as the current car.
            Game.Run("move Player 0 0 17", "wait 1", "click EnterButton", "quit");
            PlayerPrefs.Save();

            Game.Start(data);
            Game.Run("click ContinueButton", "frames 10");
            // Fetched again because the restart replaced the controller read above.
            vehicles = Game.Controller<VehicleDataController>();
            Assert.Equal(new Vector3(30, 0, 30), vehicles.vehicles[1].transform.position);
            Assert.Equal(3, Game.Controller<ItemStorageDataController>().itemStorageDatas[0].storage.GetProductCountByType(ProductType.SeedsWheat));
            Assert.Equal(vehicles.vehicles[0], Game.Controller<PlayerController>().currentCar);
        }

        [Fact]
        public void QuitSavesVehiclesPlayerAndRankForContinue()
        {
            string data = Game.FreePlayData();
            Game.Start(data);
            Game.Run("click NewGameButton", "frames 5", "move Tractor(Clone) 5 0 30", "move Player 3 0 3");
            // The 500 gold added before quitting shows up after Continue as rank 2.
            Game.Controller<GoldController>().AddGold(500);
            Game.Run("wait 2", "quit");
            PlayerPrefs.Save();

            Game.Start(data);
            Game.Run("click ContinueButton", "frames 5");
            Assert.Equal(new Vector3(5, 0, 30), GameObject.Find("Tractor(Clone)").transform.position);
            Assert.Equal(new Vector3(3, 0, 3), GameObject.Find("Player").transform.position);
            Assert.Equal(2, Game.Controller<RankController>().GetCurrentRank());
        }

        // Two part-used bags of one product, as sowing leaves them in the seeder, each come back in
        // their own slot, and the rest of the game is loaded after them.
        [Fact]
        public void ContinueRestoresTwoPartUsedBagsOfOneProduct()
        {
            string data = Game.FreePlayData();
            Game.Start(data);
            Game.Run("click NewGameButton", "frames 5", "move Player 3 0 3");
            ItemStorage seeder = GameObject.Find("Seeder(Clone)").GetComponentInChildren<ItemStorage>();
            // After AddProduct the seeder holds two SeedsWheat bags, as the assertion below
            // expects, and both are set to a quarter.
            seeder.AddProduct(ProductType.SeedsWheat, 1f);
            foreach (ProductAtStorage bag in seeder.GetProducts()) bag.percents = 0.25f;
            Game.Run("quit");
            PlayerPrefs.Save();

            Game.Start(data);
            Game.Run("click ContinueButton", "frames 5");
            seeder = GameObject.Find("Seeder(Clone)").GetComponentInChildren<ItemStorage>();
            Assert.Equal(new[] { 0.25f, 0.25f }, seeder.GetProducts().Select(p => p.percents));
            // The player's position is checked as well, to show loading went on past the two bags.
            Assert.Equal(new Vector3(3, 0, 3), GameObject.Find("Player").transform.position);
        }
    }
}
