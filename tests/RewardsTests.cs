/*
 * Tests for gold, ranks, achievements, the daily reward streak, rewarded videos, the discount
 * wheel, the in-app store and the rate-us panel. Each test starts free play. Several write
 * PlayerPrefs or quit and Continue to check what is saved and read back. The gold sums assume a
 * starting balance of 2500, worked out from the expected totals (2500 − 1000 = 1500).
 */
using System;
using System.IO;
using System.Linq;
using Farming;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using VALRABEX.Plugins.DailyReward;
using VALRABEX.Plugins.Rewards;
using Xunit;

namespace Game.Tests
{
    public class RewardsTests
    {
        /// <summary>
        /// Without a callback, it starts the game and clicks New Game. With one, the callback must
        /// call Game.Start itself, as Daily does, and can then set PlayerPrefs before Continue is
        /// clicked.
        /// </summary>
        static void FreePlay(Action<string> before = null)
        {
            string data = Game.FreePlayData();
            before?.Invoke(data);
            if (before != null) Game.Run("click ContinueButton", "frames 10");
            else { Game.Start(data); Game.Run("click NewGameButton", "frames 10"); }
        }


        [Fact]
        public void GoldBuysAfterConfirmAndRankFollowsMostGoldHeld()
        {
            FreePlay();
            GoldController gold = Game.Controller<GoldController>();
            RankController ranks = Game.Controller<RankController>();
            bool bought = false;
            // 3000 is more than the 2500 held, so no confirmation appears and a message is shown
            // instead. The message text is spelled as the game writes it.
            gold.TryBuy(3000, () => bought = true, null);
            Assert.Equal("Not enought money", ((ScreenMessages)Game.Controller<GUIController>().FindScreen<ScreenMessages>()).textMsg.text);
            gold.TryBuy(1000, () => bought = true, null);
            Game.Run("click YesButton");
            Assert.True(bought);
            // 2500 − 1000 = 1500, saved under the Gold key.
            Assert.Equal(1500, PlayerPrefs.GetInt("Gold"));

            // 1500 + 1499 = 2999 is still rank 1. Adding 1501 more gives 4500, which is rank 2 and
            // shown against a 5000 target.
            gold.AddGold(1499);
            Assert.Equal(1, ranks.GetCurrentRank());
            gold.AddGold(1501);
            Assert.Equal(2, ranks.GetCurrentRank());
            Assert.Equal("2", Game.Text("RankText"));
            Assert.Equal("4500/5000", Game.Text("RankValueText"));
            // Gold drops to 500, but the rank stays 2, because it follows the most gold held
            // rather than the current amount.
            gold.RemoveGold(4000);
            Assert.Equal(2, ranks.GetCurrentRank());
            gold.AddGold(100000);
            Assert.Equal("MAX", Game.Text("RankValueText"));

            // Pages the rank info one rank to the right, to Farmer 3, which the 100500 gold has
            // unlocked.
            Game.Run("click RankButton", "click RankRightButton");
            Assert.True(Game.Shown<ScreenAboutRanks>());
            Assert.Equal("Rank: Farmer 3", Game.Text("nameOfRank"));
            Assert.Equal("Unlocked", Game.Text("titleTextInfo"));
        }

        [Fact]
        public void AchievementCompletesShowsDialogPaysOnceAndIsSaved()
        {
            FreePlay();
            GoldController gold = Game.Controller<GoldController>();
            VehicleDataController vehicles = Game.Controller<VehicleDataController>();
            Achievement bought = Game.Controller<GameController>().achievementsData.achievements[0];
            // Buying the first vehicle completes achievement 0. Its dialog shows after about a
            // second.
            vehicles.vehicleBought(vehicles.vehicles[0]);
            Game.Run("wait 1.1");
            Assert.True(Game.Shown<AchievementsScreen>());
            Assert.Equal("1000", Game.Text("AchievementReward"));
            Game.Run("click AchievementsButton");
            Assert.Equal("1/1", Game.Text("achievementCountText"));
            Game.Run("click achievementButton", "frames 1");
            // 2500 + the 1000 reward = 3500. GiveRewardToPlayer is then false, so the reward
            // cannot be paid twice.
            Assert.Equal(3500, gold.gold);
            Assert.False(bought.info.GiveRewardToPlayer);
            // Writes the completed flag to PlayerPrefs under a key built from the achievement's
            // index.
            vehicles.OnSave();
            Assert.Equal(1, PlayerPrefs.GetInt("achievementsData.achievements0Completed"));

            // Continue loads the progress back.
            PlayerPrefs.Save();
            Game.Start(Application.persistentDataPath);
            Game.Run("click ContinueButton", "frames 10");
            Assert.True(Game.Controller<GameController>().achievementsData.achievements[0].info.Completed);
        }

        [Fact]
        public void ClaimedAchievementPaysNoMoreWhenItsImplementComesBackOnContinue()
        {
            FreePlay();
            // Spawning this implement completes an achievement. Its 1000 is claimed through the OK
            // button before quitting.
            Game.Controller<VehicleDataController>().SpawnVehicleItemByType(ItemType.Watering0, new Vector3(0, 0, -50), Vector3.zero);
            Game.Run("wait 1.1", "click AchievementOkButton", "quit");
            Assert.Equal(3500, Game.Controller<GoldController>().gold);
            PlayerPrefs.Save();

            Game.Start(Application.persistentDataPath);
            // After Continue the implement returns, but the claimed achievement shows no dialog
            // and pays nothing more.
            Game.Run("click ContinueButton", "frames 10", "wait 1.1");
            Assert.False(Game.Shown<AchievementsScreen>());
            Assert.Equal(3500, Game.Controller<GoldController>().gold);
        }

        /// <summary>
        /// Starts the game, then fakes the daily-reward state before Continue. The last check is
        /// set daysAgo days back, stored as the ticks of that date, along with the claimed flag and
        /// the streak day counter. It returns the reward script singleton.
        /// </summary>
        static DailyRewardScript Daily(int daysAgo, bool claimed, int day)
        {
            FreePlay(data =>
            {
                Game.Start(data);
                PlayerPrefs.SetString("CheckDailyReward", DateTime.Today.AddDays(-daysAgo).Ticks.ToString());
                PlayerPrefs.SetInt("IsDailyRewardClaimed", claimed ? 1 : 0);
                PlayerPrefs.SetInt("CheckDailyRewardDays", day);
            });
            return DailyRewardScript.instance;
        }

        [Fact]
        public void DailyRewardStreakRules()
        {
            // Next day: the streak goes on, also after a second check before the claim.
            DailyRewardScript daily = Daily(1, true, 3);
            // The day after day 3 is day 4, which shows a reward of 300.
            Assert.Equal("300", Game.Text("DailyCount"));
            // A second check before claiming must not advance the counter again, which is why it
            // stays at 4 below.
            daily.CheckAndShow();
            Game.Run("frames 40", "click GetMoreButton", "click DailyCloseButton");
            // Day 4's 300 plus the video extra of 150, which is half of it.
            Assert.Equal(2500 + 150 + 300, Game.Controller<GoldController>().gold);
            Assert.Equal(4, DailyRewardScript.rewardDaysCount);
            // Same day after the claim: nothing more.
            Assert.False(daily.CheckDailyReward());
            // Applying the reward again on the same day after the claim leaves gold at 2950.
            daily.ApplyReward(DailyRewardValueType.def);
            Assert.Equal(2950, Game.Controller<GoldController>().gold);

            // A missed day restarts the streak.
            daily = Daily(2, true, 5);
            Assert.True(daily.CheckDailyReward());
            Assert.Equal(1, DailyRewardScript.rewardDaysCount);
        }

        // The streak restarts at day 1 after the handler's Start has read day 4.
        [Fact]
        public void GetMoreAfterAMissedDayPaysTheRestartedDaysExtra()
        {
            Daily(3, true, 4);
            // Day 1 pays 100, and its video extra is 50.
            Assert.Equal(("100", "50"), (Game.Text("DailyCount"), Game.Text("GetMoreText")));
            Game.Run("frames 40", "click GetMoreButton");
            // 2500 + 50 from the extra video only.
            Assert.Equal(2550, Game.Controller<GoldController>().gold);
        }

        [Fact]
        public void DailyPanelClosedAtOncePaysNoExtraForALaterVideo()
        {
            FreePlay();
            Game.Run("click DailyCloseButton", "frames 40", "click EarnButton", "frames 2");
            // The expected sum is 100 plus the earn button video's 200, with no 50 extra added by
            // that later video.
            Assert.Equal(2500 + 100 + 200, Game.Controller<GoldController>().gold);
        }

        [Fact]
        public void WheelDiscountAppliesAndEarnButtonPaysOnlyItsOwnVideo()
        {
            FreePlay();
            GoldController gold = Game.Controller<GoldController>();
            Game.Run("click EarnButton", "frames 2");
            // The earn button video alone pays 200.
            Assert.Equal(2700, gold.gold);
            Game.Run("frames 40", "click GetMoreButton", "frames 2");
            Assert.Equal(2750, gold.gold);

            // Pressing Spin pays nothing. The result is read 320 frames later, once the spin has
            // ended.
            Game.Run("click WheelButton", "frames 70", "click SpinButton", "frames 2");
            Assert.Equal(2750, gold.gold);
            Game.Run("frames 320");
            RewardSpinUIHandler wheel = RewardSpinUIHandler.Instance;
            int won = wheel.curDiscount;
            Assert.Contains(won, RewardSpinScript.instance.spinWheelSetup.rewardsList.Select(r => r.count));
            Assert.True(won > 0 ? Game.Text("WheelWinCount") == won + "%" : wheel.popupLose.activeSelf);
            // The discount is a percentage: a win of 20 gives 1000 − 200 = 800.
            Assert.Equal(1000 - 10 * won, wheel.GetCostWithDiscount(1000));
            // An id past the last slot reads the last slot.
            Assert.Equal(50, RewardSpinScript.instance.spinWheelSetup.GetReward(4));
        }

        // Videos skipped at the earn button and at the wheel leave nothing for later videos.
        [Fact]
        public void SkippedVideosPayAndSpinNothingLater()
        {
            FreePlay();
            RewardSpinUIHandler wheel = RewardSpinUIHandler.Instance;
            // testSkipped makes the shown videos count as skipped. The finally block resets it so
            // later commands and tests see normal videos.
            GMHZ_Show.testSkipped = true;
            try { Game.Run("click EarnButton", "frames 40"); }
            finally { GMHZ_Show.testSkipped = false; }
            Game.Run("click GetMoreButton", "frames 2");
            // The skipped earn video paid nothing. Only Get More's 50 was added.
            Assert.Equal(2550, Game.Controller<GoldController>().gold);

            Game.Run("click DailyCloseButton", "click WheelButton", "frames 70");
            GMHZ_Show.testSkipped = true;
            try { Game.Run("click SpinButton", "frames 70", "click SpinButton", "frames 70", "click SpinButton", "frames 70"); }
            finally { GMHZ_Show.testSkipped = false; }
            // A normal spin after three skipped ones, then the earn video. 2550 + 100 + 200 =
            // 2850, so the skipped videos added nothing.
            Game.Run("click SpinButton", "frames 320", "click CloseWheelButton", "click CloseWheelButton", "click EarnButton", "frames 2");
            Assert.True(wheel.closeButton.interactable);
            Assert.Equal(2850, Game.Controller<GoldController>().gold);
        }

        // The wheel script alone in the scene, its panel not set.
        [Fact]
        public void WheelScriptWithNoPanelSetStartsAndLetsTheEarnButtonPay()
        {
            FreePlay();
            // Captures console output so the test can check that nothing logged contains
            // "Exception".
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                RewardSpinScript spin = RewardSpinScript.instance;
                // Starts a copy of the wheel script with no panel assigned, and destroys the
                // original so only the copy runs.
                UnityEngine.Object.Instantiate(spin).rewardSpinUIHandler = null;
                UnityEngine.Object.Destroy(spin.gameObject);
                Game.Run("click DailyCloseButton", "frames 70", "click EarnButton", "frames 2");
            }
            finally { Console.SetOut(console); }
            Assert.DoesNotContain("Exception", output.ToString());
            // 2500 + 100 + 200, the same total as when the wheel has its panel.
            Assert.Equal(2800, Game.Controller<GoldController>().gold);
        }

        [Fact]
        public void StoreListsCatalogueAndGrantsOnlyPaidPurchases()
        {
            Game.Start();
            Game.Run("click StoreButton", "frames 2");
            Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<InAppElement>().Length);
            Game.Run("click BuyButton");
            // Without an approved payment the purchase grants nothing, and the ad-removal key
            // stays 0.
            Assert.Equal("0 USD", Game.Text("CostText"));
            Assert.Equal(0, PlayerPrefs.GetInt("com.velnetix.farmingsimulator.ads.disable"));

            // The hook approves every payment. It is cleared in finally so later tests see
            // unapproved payments again.
            UnityPurchasing.testPaymentApproved = p => true;
            try { Game.Run("click BuyButton"); }
            finally { UnityPurchasing.testPaymentApproved = null; }
            Assert.Equal("Already bought", Game.Text("CostText"));
            Assert.False(DataController.Instance.isNeedAds);
            Assert.Equal(1, PlayerPrefs.GetInt("com.velnetix.farmingsimulator.ads.disable"));
        }

        [Fact]
        public void StarsLeadToRateOrMailAndRecordRateUs()
        {
            Game.Start();
            // Three stars lead to writing to support rather than rating.
            Game.Run("click RateUsButton", "click Star3");
            RateUsManager rate = UnityEngine.Object.FindObjectOfType<RateUsManager>();
            Assert.True(rate.buttonWriteUs.activeSelf);
            Assert.False(rate.buttonRateUs.activeSelf);
            Game.Run("click Star4", "click ButtonRateUs");
            // Rating from four stars records RateUs = 1 and hides the panel from then on.
            Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
            Assert.False(RateUsManager.RateUsIsVisible());
        }

        [Fact]
        public void RateUsKeepsTheStoreIdAndMailSetOnIt()
        {
            Game.Start();
            // A copy is configured before its first frame runs. One frame later the store URL is
            // built from the Android bundle id, and the email set on it is kept.
            RateUsManager rate = UnityEngine.Object.Instantiate(UnityEngine.Object.FindObjectOfType<RateUsManager>());
            rate.bundleIdAndroid = "com.example.farm";
            rate.email = "help@farm.example";
            Game.Run("frames 1");
            Assert.Equal("https://play.google.com/store/apps/details?id=com.example.farm", rate.URL_STORE);
            Assert.Equal("help@farm.example", rate.email);
        }
    }
}
