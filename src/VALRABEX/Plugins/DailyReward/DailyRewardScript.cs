/*
 * Keeps the daily reward streak in persistent prefs: the last claim date, the current streak day
 * from 1 to 7, and whether today's reward is claimed. CheckDailyReward compares the instance's now
 * with the last claim date, then decides if a reward is available or the streak restarts.
 * ApplyReward pays that day's coins through the gold controller and moves the streak forward.
 * CheckAndShow opens the popup through the UI handler when a reward is available, either at Start
 * or once AddUpdateCount reaches its target.
 */
using Farming;
using VALRABEX.Utils;
using UnityEngine;

namespace VALRABEX.Plugins.DailyReward
{
	public class DailyRewardScript : MonoBehaviour
	{
		/// <summary>
		/// Written on every CheckDailyReward call, so it only holds the latest result.
		/// </summary>
		public static bool isDailyRewardAvaliable;

		public bool showAtStart = true;

		public bool showDebugPanel;

		public DailyRewardUIHandler dailyRewardUIHandler;

		/// <summary>
		/// One entry per streak day, read by GetRewardCount.
		/// </summary>
		public DailyRewardElement[] dailyRewardWeek = new DailyRewardElement[7];


		public int money
		{
			get => MainController.instance.GetController<GoldController>().gold;
			set => MainController.instance.GetController<GoldController>().SetGold(value);
		}

		public static System.DateTime lastDailyReward
		{
			// With nothing stored, this defaults to today, so the first check sees a zero-day gap.
			get => PlayerPrefsEx.GetDateTime("CheckDailyReward", System.DateTime.Today);
			set => PlayerPrefsEx.SetDateTime("CheckDailyReward", value);
		}

		public static System.DateTime nextDailyReward => lastDailyReward.AddDays(1);

		public static System.DateTime nextCountdownStart
		{
			get => PlayerPrefsEx.GetDateTime("nextCountdownStart", System.DateTime.Now);
			set => PlayerPrefsEx.SetDateTime("nextCountdownStart", value);
		}

		public static int rewardDaysCount
		{
			get
			{
				var val = PlayerPrefsEx.GetInt("CheckDailyRewardDays", 1);

				// Claiming day 7 stores 8, and that reads back as 1, so the streak wraps.
				if (val > 7) val = 1;

				return val;
			}
			set => PlayerPrefsEx.SetInt("CheckDailyRewardDays", value);
		}

		public static bool isDailyRewardClaimed
		{
			get => PlayerPrefsEx.GetBool("IsDailyRewardClaimed", false);
			set => PlayerPrefsEx.SetBool("IsDailyRewardClaimed", value);
		}

		/// <summary>
		/// Number of AddUpdateCount calls before the popup is checked again.
		/// </summary>
		public int targetUpdateCellCount = 50;

		public static DailyRewardScript instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<DailyRewardScript>();
				}
				return _instance;
			}
		}

		private static DailyRewardScript _instance;

		public static int updateCellCount
		{
			get => PlayerPrefsEx.GetInt("DailyReward_UpdateCellCount", 0);
			set => PlayerPrefsEx.SetInt("DailyReward_UpdateCellCount", value);
		}

		/// <summary>
		/// Set to today's date in Awake, so the time of day is dropped. The debug buttons shift it
		/// to simulate later days.
		/// </summary>
		public System.DateTime now;
		private System.DateTime NextClaimDay;


		private void Awake()
		{
			now = System.DateTime.Today;

			if (dailyRewardUIHandler != null)
				DailyRewardUIHandler.instance = dailyRewardUIHandler;
		}

		private void Start()
		{
			if (showAtStart)
				CheckAndShow();
			if (Debug.isDebugBuild && showDebugPanel)
				DailyRewardUIHandler.instance.debugPanel.SetActive(true);
		}

		public void CheckAndShow()
		{
			if (CheckDailyReward())
			{
				// Restarts the counter that AddUpdateCount builds toward its next check.
				updateCellCount = 0;
				DailyRewardUIHandler.instance.SetActive(true);
				DailyRewardUIHandler.instance.UpdateUI(rewardDaysCount);
			}
		}

		public void AddUpdateCount()
		{
			// Once the target is reached, counting stops until CheckAndShow resets the counter
			// after a reward is shown.
			if (updateCellCount < targetUpdateCellCount)
			{
				updateCellCount++;
				if (updateCellCount >= targetUpdateCellCount)
					CheckAndShow();
			}
		}

		public bool CheckDailyReward()
		{
			var gap = now - lastDailyReward;

			// A gap of exactly one day (the last claim was yesterday) keeps the streak and clears the
			// claimed flag. A gap of zero or less just reports whether today is still unclaimed.
			if (gap.TotalDays == 1)
			{
				isDailyRewardAvaliable = true;
				isDailyRewardClaimed = false;
			}
			else if (gap.TotalDays <= 0)
			{
				//для одного дня
				isDailyRewardAvaliable = !isDailyRewardClaimed;
			}
			else
			{
				// A gap of two or more days restarts the streak at day 1.
				rewardDaysCount = 1;
				isDailyRewardAvaliable = true;
			}

			return isDailyRewardAvaliable;
		}

		public void ApplyReward(DailyRewardValueType rewardType)
		{
			var day = rewardDaysCount;

			// Claiming twice on the same day pays nothing, because after the first claim the flag
			// is set and the gap is zero.
			if (CheckDailyReward())
			{
				AddMoney(GetRewardCount(day, rewardType));

				day++;

				// Stores the instance's now rather than the real clock, so a debug-shifted date
				// becomes the claim date.
				lastDailyReward = now;

				rewardDaysCount = day;
				isDailyRewardClaimed = true;
			}
		}

		public void AddMoney(int count)
		{
			money += count;
			Debug.Log("Добавлено " + count + " монет");
		}

		public int GetRewardCount(int day, DailyRewardValueType rewardType)
		{
			// Day 3 reads element 2. Day 0 clamps to the first entry and day 9 to the last.
			return dailyRewardWeek[Mathf.Clamp(day - 1, 0, dailyRewardWeek.Length - 1)]
				.GetValueByType(rewardType).value;
		}

		public static bool IsRewardAvailable()
		{
			// These timers use the real clock, not the instance's now.
			return GetTimeToReward().TotalSeconds <= 0;
		}

		public static bool IsCountingDown()
		{
			return GetTimeToReward().TotalSeconds > 0 && GetTimeToCountdown().TotalSeconds <= 0;
		}

		public static System.TimeSpan GetTimeToReward()
		{
			return nextDailyReward.Subtract(System.DateTime.Now);
		}

		public static System.TimeSpan GetTimeToCountdown()
		{
			return nextCountdownStart.Subtract(System.DateTime.Now);
		}
	}
}
