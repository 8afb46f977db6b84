/*
 * Runs the prize-wheel panel and its popups. Init wires the buttons. A spin press subscribes to
 * the ad events and shows a rewarded ad. A completed ad triggers ActivateSpin, which starts
 * SpinWheel, and a skipped ad calls InitSpin, which drops both subscriptions, keeps the panel open
 * and restarts ad polling.
 * When the wheel stops, SpinCompleted shows a win or lose popup and drops both subscriptions, and
 * AddMoney stores the prize as curDiscount for GetCostWithDiscount to apply to prices.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace VALRABEX.Plugins.Rewards
{
    public class RewardSpinUIHandler : MonoBehaviour
    {
        [Header("Settings")]
        public bool isPercents;
        /// <summary>
        /// This is a percentage taken off prices by GetCostWithDiscount, where 0 means no discount;
        /// it is overwritten by each spin result.
        /// </summary>
        public int curDiscount;

        [Header("Кнопка колеса фортуны")]
        public Button[] spinWheelBtns;
        [Header("Деньги")]
        public Text moneyText;
        [Header("Кнопка вращения")]
        public Button spinBtn;
        [Header("Главная панель")]
        public GameObject panel;

        [Header("Окно выигрыша")]
        public GameObject popupWin;
        public Button closeWinButton;
        public Text textTitle;
        public Text textCount;
        /// <summary>
        /// Index 0 is used for slot 0 or an out-of-range slot and index 1 for any other slot, so
        /// the array needs two entries, each with a {0} placeholder for the amount.
        /// </summary>
        public string[] formatTitle;

        [Header("Окно проигрыша")]
        public GameObject popupLose;
        public Button closeLoseButton;

        [Header("Звук монет")]
        public AudioSource soundCoins;

        [Header("Кнопка закрыть")]
        public Button closeButton;

        private static RewardSpinUIHandler _instance;

        public static RewardSpinUIHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<RewardSpinUIHandler>();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        public void Init()
        {            
            moneyText.text = RewardSpinScript.instance.Money.ToString();
            if (spinBtn)
            {
                for (var a = 0; a < spinWheelBtns.Length; a++)
                {
                    spinWheelBtns[a].onClick.AddListener(InitSpin);
                    // The buttons start out matching current ad availability, and CheckAds enables
                    // them later once an ad arrives.
                    spinWheelBtns[a].interactable = RewardSpinScript.instance.AdsAvailable;
                }
            }
            if (spinBtn)
            {                
                spinBtn.onClick.AddListener(OnClickSpin);
                spinBtn.interactable = RewardSpinScript.instance.AdsAvailable;
            }
            // Listeners are added without clearing, so a second Init call would register every
            // handler twice.
            closeWinButton.onClick.AddListener(() => { popupWin.SetActive(false); });
            closeLoseButton.onClick.AddListener(() => { popupLose.SetActive(false); });
        }

        private void OnDestroy()
        {
            // The static events would otherwise keep pointing at this destroyed handler.
            GMHZ_Show.IncentivizedComplited -= ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited -= InitSpin;
        }

        /// <summary>
        /// This is also the ad-incomplete callback, so a skipped ad ends its spin cycle, leaves the
        /// panel open, resets the slot to 0 and waits for the next ad to load.
        /// </summary>
        void InitSpin()
        {
            GMHZ_Show.IncentivizedComplited -= ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited -= InitSpin;
            SetActive(true);
            RewardSpinScript.instance.StartCheckAds();
            RewardSpinScript.instance.itemNumber = 0;
        }

        public void OnClickSpin()
        {
            // The button stays off until CheckAds sees the next ad, so a second ad request cannot
            // start while this one plays.
            spinBtn.interactable = false;
            // These subscriptions last for one spin cycle and are removed in SpinCompleted, InitSpin
            // (a skipped ad) or OnCloseClick.
            GMHZ_Show.IncentivizedComplited += ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited += InitSpin;
            GMHZ_Show.Instance.ShowIncentivized();
        }

        public void OnCloseClick()
        {
            SetActive(false);
            GMHZ_Show.IncentivizedComplited -= ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited -= InitSpin;
            var shopUi = FindObjectOfType<ShopUI>();
            if (shopUi)
            {
                shopUi.Refresh();
            }
        }

        [ContextMenu("Spin")]
        public void ActivateSpin()
        {
            // Closing is blocked until SpinCompleted so the panel cannot be hidden mid-spin.
            closeButton.interactable = false;
            SpinWheel.instance.StartSpin();
        }

        public void SpinCompleted()
        {
            closeButton.interactable = true;
            RewardSpinScript.instance.StartCheckAds();
            // This reads the itemNumber that SpinWheel.RewardPlayer wrote just before calling in.
            SetReward(RewardSpinScript.instance.itemNumber, RewardSpinScript.instance.rewardCount);
            GMHZ_Show.IncentivizedComplited -= ActivateSpin;
            GMHZ_Show.IncentivizedIncomplited -= InitSpin;
        }

        void OnEnable()
        {
            moneyText.text = RewardSpinScript.instance.Money.ToString();
        }

        public void SetDefaultDiscount()
        {
            curDiscount = 0;
        }

        public void AddMoney(int count)
        {
            RewardSpinScript.instance.AddMoney(count);
            moneyText.text = RewardSpinScript.instance.Money.ToString();
        }
        public void SetReward(int idItem, int count)
        {
            // A slot worth 0 counts as a loss and shows the lose popup instead of a prize.
            if (count == 0)
            {
                popupWin.SetActive(false);
                popupLose.SetActive(true);
            }
            else
            {
                int titleIndex = 0;
                // With 5 slots, idItem 3 picks formatTitle[1], while idItem 0 or 7 picks
                // formatTitle[0].
                if (idItem > 0 && idItem < RewardSpinScript.instance.spinWheelSetup.rewardsList.Length)
                {
                    titleIndex = 1;
                }
                textTitle.text = string.Format(formatTitle[titleIndex], count.ToString() + (isPercents ? "%" : string.Empty));
                textCount.text = count.ToString() + (isPercents ? "%" : string.Empty);
                popupWin.SetActive(true);
                popupLose.SetActive(false);
                soundCoins.Play();
            }           
        }
        
        public void SetActive(bool active)
        {
            if (active)
            {
                panel.SetActive(active);
            }
            else
            {
                // When a popup is open, the first close press only hides the popup and a second
                // press hides the panel.
                if (popupWin.activeSelf || popupLose.activeSelf)
                {
                    popupWin.SetActive(false);
                    popupLose.SetActive(false);
                }
                else
                {
                    panel.SetActive(active);
                }
            }
        }

        public int GetCostWithDiscount(int cost)
        {
            var result = cost;
            if (curDiscount > 0)
            {
                // The discount is truncated toward zero, so cost 250 at 15% gives 37.5, which
                // becomes 37, and the price is 213.
                result -= (int)((cost * curDiscount) * 0.01f);
            }
            return result;
        }
    }
}
