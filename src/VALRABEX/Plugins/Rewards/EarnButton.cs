/*
 * Grants a fixed gold reward for watching a rewarded ad. A click requests an ad and listens for
 * the static ad-completed event until it fires once or the ad is skipped. When that event fires,
 * the grant waits one frame and then goes through RewardSpinScript.Money. The same event also
 * drives the spin wheel, so the grant is skipped while the wheel UI is active.
 */
using Farming;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace VALRABEX.Plugins.Rewards
{
    public class EarnButton : TutorialEnabledSettings
    {
        [Header("EarnButton")]
        public Text rewardText;
        public Text moneyText;
        private Button earnButton;

        public int reward;

        protected override void Start()
        {
            base.Start();
            rewardText.text = reward.ToString();
        }

        private void ChangeMoneyText()
        {
            if (RewardSpinScript.instance && moneyText)
            {
                moneyText.text = RewardSpinScript.instance.Money.ToString();
            }
        }

        void GiveReward()
        {
            Unsubscribe();
            StartCoroutine(GiveRewardCr());
        }

        IEnumerator GiveRewardCr()
        {
            yield return null;
            // This skips the payout when the wheel panel is open, because ActivateSpin is
            // subscribed to the same completed event and that ad pays for a spin instead.
            if (!RewardSpinScript.instance.rewardSpinUIHandler || !RewardSpinScript.instance.rewardSpinUIHandler.gameObject.activeInHierarchy)
            {
                // The Money setter adds to the balance instead of replacing it, so with 100 gold
                // and reward 50 the player ends with 150.
                RewardSpinScript.instance.Money = reward;
                ChangeMoneyText();
            }
        }

        void OnEnable()
        {
            earnButton = gameObject.GetComponent<Button>();
            // Clearing the listeners first stops each re-enable from stacking another click
            // handler on the button.
            earnButton.onClick.RemoveAllListeners();
            earnButton.onClick.AddListener(EarnButtonHandler);
        }

        public void Subscribe()
        {
            // Subscribe runs on click and Unsubscribe on the reward, a skipped ad or on disable, so
            // only the button's own ad pays out.
            GMHZ_Show.IncentivizedComplited += GiveReward;
            GMHZ_Show.IncentivizedIncomplited += Unsubscribe;
        }

        void OnDisable()
        {
            Unsubscribe();
        }

        public void Unsubscribe()
        {
            GMHZ_Show.IncentivizedComplited -= GiveReward;
            GMHZ_Show.IncentivizedIncomplited -= Unsubscribe;
        }

        public void EarnButtonHandler()
        {
            Subscribe();
            GMHZ_Show.Instance.ShowIncentivized();
        }
    }
}
