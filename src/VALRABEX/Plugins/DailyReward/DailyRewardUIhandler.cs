/*
 * Runs the reward popup: it lights stars, shows the coin text for a streak day, plays a sound on
 * open and pays the default reward on close. While the popup is open, a coroutine polls every half
 * second for a rewarded ad. Once one is available, it subscribes GetMore to the completion event
 * and wires the Get More button to show the ad. GetMore pays the extra amount, shows the combined
 * total and unsubscribes, and closing also unsubscribes. The debug handlers only act in debug
 * builds, where they shift the reward script's date or reset its stored state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace VALRABEX.Plugins.DailyReward
{
	public class DailyRewardUIHandler : MonoBehaviour
	{
		[Header("Главная панель")]
		public GameObject panel;

		[Header("Проверочная панель")]
		public GameObject debugPanel;

		[Header("Звук")]
		public AudioSource audioSource;

		[Header("Звезды")]
		public Image[] stars;

		[Header("Заголовки")]
		public Text SubTitle;

		public Text DailyCount;

		[Header("Get More")]
		public Button GetMoreButton;

		public Text GetMoreText;

		private static DailyRewardUIHandler _instance;

		[Header("")]
		[Tooltip("В {0} подставится цифровое значение")]
		public string subTitleValue = "CONGRATULATIONS, TODAY YOU HAVE WON {0}!";

		[HideInInspector]
		public int countDay = 1;

		/// <summary>
		/// Star index limit used when toggling each star's parent object.
		/// </summary>
		public int countDayMax = 7;

		public static DailyRewardUIHandler instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<DailyRewardUIHandler>();
				}
				return _instance;
			}
			// Lets DailyRewardScript.Awake register the handler assigned in the inspector before
			// any search.
			set => _instance = value;
		}

		private void Start()
		{
			countDay = DailyRewardScript.rewardDaysCount;
			UpdateUI();
		}

		public void UpdateUI()
		{
			UpdateUI(countDay);
		}

		public void UpdateUI(int day)
		{
			SetStars(day);
			// The subtitle and DailyCount are only written when a subtitle is assigned.
			if (SubTitle)
			{
				SetReward(day);
			}
		}

		public void OnClaimClick()
		{
			// Only reopens the panel; the reward is paid when it closes.
			if (DailyRewardScript.instance.CheckDailyReward())
				SetActive(true);
		}

		public void OnCloseClick()
		{
			// Pays the default reward; ApplyReward adds nothing if today is already claimed.
			DailyRewardScript.instance.ApplyReward(DailyRewardValueType.def);
			SetActive(false);
		}


		/// <summary>
		/// Stars with an index below count are lit, so a count of 3 lights stars 0 to 2.
		/// </summary>
		public void SetStars(int count)
		{
			for (int i = 0; i < stars.Length; i++)
			{
				if (i < count)
				{
					stars[i].enabled = true;
					if (i < countDayMax)
					{
						stars[i].transform.parent.gameObject.SetActive(true);
					}
				}
				else
				{
					stars[i].enabled = false;
					if (i > countDayMax)
					{
						stars[i].transform.parent.gameObject.SetActive(false);
					}
				}
			}
		}

		public void SetReward(int day)
		{
			SetRewardText(DailyRewardScript.instance.GetRewardCount(day, DailyRewardValueType.def));
		}

		private void SetRewardText(int rewardCount)
		{
			SubTitle.text = string.Format(subTitleValue, rewardCount.ToString());

			DailyCount.text = rewardCount.ToString();
		}

		public void SetActive(bool active)
		{
			if (active)
			{
				panel.SetActive(true);
				audioSource.Play();
				// Starts polling; the coroutine stops after its first subscription or once the panel is closed.
				StartCoroutine(cr_CheckMoreButton());
				countDay = DailyRewardScript.rewardDaysCount;
				GetMoreText.text = $"{DailyRewardScript.instance.GetRewardCount(countDay, DailyRewardValueType.extra)}";
			}
			else
			{
				// Unsubscribing here means an ad that finishes after closing pays nothing.
				GMHZ_Show.IncentivizedComplited -= GetMore;
				isSubscribe = false;
				panel.SetActive(false);
			}
		}

		private bool isAvailable;
		private bool isSubscribe;

		private IEnumerator cr_CheckMoreButton()
		{
			while (enabled)
			{
				// Availability is read before the wait and applied to the button after it.
				isAvailable = GMHZ_Show.IncentivizedAvailable;
				yield return new WaitForSeconds(0.5f);
				if (!panel.activeSelf) yield break;

				GetMoreButton.interactable = isAvailable;

				// isSubscribe prevents a second subscription and so a double payout.
				if (isAvailable && !isSubscribe)
				{
					isSubscribe = true;
					GMHZ_Show.IncentivizedComplited += GetMore;
					// Clearing first keeps exactly one ad handler on the button when the panel
					// reopens.
					GetMoreButton.onClick.RemoveAllListeners();
					GetMoreButton.onClick.AddListener(() => { GMHZ_Show.Instance.ShowIncentivized(); });

					GetMoreButton.GetComponent<ScaleObject>().DoScale();

					break;
				}
			}
		}

		private void GetMore()
		{
			GetMoreButton.gameObject.SetActive(false);

			// The text shows default plus extra, but only extra is added here, because the default
			// is paid on close.
			var rewardRes = DailyRewardScript.instance.GetRewardCount(countDay, DailyRewardValueType.def) +
			                DailyRewardScript.instance.GetRewardCount(countDay, DailyRewardValueType.extra);

			SetRewardText(rewardRes);
			DailyRewardScript.instance.AddMoney(DailyRewardScript.instance.GetRewardCount(countDay,
				DailyRewardValueType.extra));

			GMHZ_Show.IncentivizedComplited -= GetMore;
			isSubscribe = false;
		}

		public void OnClearPrefs()
		{
			if (Debug.isDebugBuild)
				PlayerPrefs.DeleteAll();
		}

		public void OnResetClick()
		{
			if (Debug.isDebugBuild)
			{
				// Sets the claim date to today and marks it unclaimed, so a zero-day gap makes the
				// reward available again.
				DailyRewardScript.lastDailyReward = System.DateTime.Today;
				DailyRewardScript.isDailyRewardClaimed = false;
				UpdateUI();
			}
		}

		public void OnAddDayClick()
		{
			if (Debug.isDebugBuild)
			{
				// Only the in-memory now moves, so the next CheckDailyReward sees a gap one day
				// larger.
				DailyRewardScript.instance.now = DailyRewardScript.instance.now.AddDays(1);
				UpdateUI();
			}
		}

		public void OnAddHourClick()
		{
			if (Debug.isDebugBuild)
			{
				DailyRewardScript.instance.now = DailyRewardScript.instance.now.AddHours(1);
				UpdateUI();
			}
		}
	}
}
