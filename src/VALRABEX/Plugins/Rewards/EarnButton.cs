/*
 * Grants a fixed gold reward for watching a rewarded ad. While enabled, the button requests an ad
 * on click and listens for the static ad-completed event. When that event fires, the grant waits
 * one frame and then goes through RewardSpinScript.Money. The same event also drives the spin
 * wheel, so the grant is skipped while the wheel UI is active.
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
            StartCoroutine(GiveRewardCr());
        }

        IEnumerator GiveRewardCr()
        {
            yield return null;
            // This skips the payout when the wheel panel is open, because ActivateSpin is
            // subscribed to the same completed event and that ad pays for a spin instead.
            if (!RewardSpinScript.instance.rewardSpinUIHandler.gameObject.activeInHierarchy)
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
            Subscribe();
        }

        public void Subscribe()
        {
            // Subscribe runs on enable and Unsubscribe on disable, so only active buttons pay out
            // when an ad completes.
            GMHZ_Show.IncentivizedComplited += GiveReward;
        }

        void OnDisable()
        {
            Unsubscribe();
        }

        public void Unsubscribe()
        {
            GMHZ_Show.IncentivizedComplited -= GiveReward;
        }

        public void EarnButtonHandler()
        {
            GMHZ_Show.Instance.ShowIncentivized();
        }
    }
}
