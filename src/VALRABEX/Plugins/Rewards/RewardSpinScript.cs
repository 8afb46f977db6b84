/*
 * Acts as the shared entry point for the wheel: a lazy singleton that exposes the gold balance, ad
 * availability and the reward for the slot last landed on. On Start it registers and initialises
 * the UI handler, then polls every delayCheck seconds until a rewarded ad is ready, and only then
 * makes the wheel buttons interactable. SpinWheel writes itemNumber after each spin, and
 * rewardCount is recomputed from it on every read.
 */
using Farming;
using System.Collections;
using UnityEngine;

namespace VALRABEX.Plugins.Rewards
{
    public class RewardSpinScript : MonoBehaviour
    {
        [Header("Контроллер интерфейса")]
        public RewardSpinUIHandler rewardSpinUIHandler;
        [Header("Настройки колеса")]
        public SpinWheelSetup spinWheelSetup;
        [Header("Реклама")]
        public float delayCheck = 1f;

        internal int itemNumber;

        private static RewardSpinScript _instance;

        public bool AdsAvailable { get { return GMHZ_Show.IncentivizedAvailable; } }


        public int Money
        {
            get
            {
                // Reads go straight to GoldController, but writes call AddGold, so assigning a
                // value adds that amount instead of setting the total.
                return MainController.instance.GetController<GoldController>().gold;
            }
            set
            {
                MainController.instance.GetController<GoldController>().AddGold(value);
            }
        }
        /// <summary>
        /// The value is looked up from the setup asset on every access, so it follows whatever
        /// itemNumber was last written.
        /// </summary>
        internal int rewardCount { get { return spinWheelSetup.GetReward(itemNumber); } }



        public static RewardSpinScript instance
        {
            get
            {
                if (_instance == null)
                {
                    // On first use this falls back to a scene search and then keeps the result.
                    _instance = FindObjectOfType<RewardSpinScript>();
                }
                return _instance;
            }
        }

        void Awake()
        {
        }

        void Start()
        {
            if (rewardSpinUIHandler != null)
            {
                // This makes RewardSpinUIHandler.Instance the inspector-assigned handler instead
                // of whichever one its own scene search would find.
                RewardSpinUIHandler.Instance = rewardSpinUIHandler;
                rewardSpinUIHandler.Init();
            }
            StartCheckAds();
        }

        public void StartCheckAds()
        {
            StartCoroutine(CheckAds());
        }

        IEnumerator CheckAds()
        {
            var wfs = new WaitForSeconds(delayCheck);
            var available = false;
            // The check runs before each wait, so even when an ad is ready at once, the buttons
            // turn on only after one delayCheck interval; this loop only ever enables buttons and
            // never disables them.
            while (!available)
            {
                available = AdsAvailable;
                yield return wfs;
            }

            if (rewardSpinUIHandler != null)
            {
                for (var a = 0; a < rewardSpinUIHandler.spinWheelBtns.Length; a++)
                {
                    rewardSpinUIHandler.spinWheelBtns[a].interactable = available;
                }
                rewardSpinUIHandler.spinBtn.interactable = available;
            }
            else
            {
                Debug.LogError("Не указан контроллер интерфейсом для колеса фортуны!");
            }
            yield return 0;
        }

        public void ApplyReward()
        {
        }
        
        public void AddMoney(int count)
        {
            // The won amount is stored as the handler's current discount, which
            // GetCostWithDiscount later applies to prices; the gold balance is not changed here.
            RewardSpinUIHandler.Instance.curDiscount = count;
            Debug.Log("Добавлено " + count + " монет");
        }
    }
}
