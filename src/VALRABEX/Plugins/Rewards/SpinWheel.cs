/*
 * Animates the wheel and picks its result. StartSpin draws a duration and a weighted slot from the
 * setup asset and works out a target angle made of whole turns plus the slot's offset. It then
 * runs a coroutine that turns the RectTransform along an animation curve while the sound pitch
 * follows a second curve. At the end the wheel snaps to the target and hands the slot back to
 * RewardSpinScript and the UI handler. Each accepted spin also sends an analytics event carrying a
 * per-session counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace VALRABEX.Plugins.Rewards
{
    public class SpinWheel : MonoBehaviour
    {
        bool spinning;
        float anglePerItem;
        int randomTime;
        int itemNumber;

        [Header("Звук вращения")]
        public AudioSource soundWheel;

        [Header("Кривая анимации")]
        public bool useRandom;
        public AnimationCurve animationCurveSound;
        public AnimationCurve animationCurve;
        public List<AnimationCurve> animationCurves;

        /// <summary>
        /// This hides the inherited transform with the wheel's RectTransform, which is assigned in
        /// Start.
        /// </summary>
        [Header("Объект который вращаем")]
        new private RectTransform transform;
        private static SpinWheel _instance;
        private int countInThisSession;

        public static SpinWheel instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<SpinWheel>();
                }
                return _instance;
            }
        }

        void Start()
        {
            transform = GetComponent<RectTransform>();
            _instance = this;
            SetupWheel();
        }

        void SetupWheel()
        {
            spinning = false;
            // Integer division is used here, so 8 slots give 45 degrees, but 7 slots give 51
            // instead of 51.43.
            anglePerItem = 360 / RewardSpinScript.instance.spinWheelSetup.rewardsList.Length;
        }

        public void StartSpin()
        {
            if (!spinning)
            {
                countInThisSession++;
                // The integer Range excludes its maximum, so min 2 and max 5 yield 2, 3 or 4.
                randomTime = UnityEngine.Random.Range(RewardSpinScript.instance.spinWheelSetup.spinDurationMin, RewardSpinScript.instance.spinWheelSetup.spinDurationMax);
                itemNumber = RewardSpinScript.instance.spinWheelSetup.GetRandItem();
                // For example, speed 2, randomTime 3 and slot 2 at 45 degrees give 2*360*3 + 90 =
                // 2250 degrees.
                float maxAngle = RewardSpinScript.instance.spinWheelSetup.speed * 360 * randomTime + itemNumber * anglePerItem;
                // The timer advances by fixedDeltaTime once per frame, so with 0.02 a duration of
                // 15 takes 750 frames, however long those frames really last.
                StartCoroutine(SpinTheWheel(5 * randomTime, maxAngle));

                const string myCustomEventName = "spin discount";
                Analytics.CustomEvent(myCustomEventName, new Dictionary<string, object>
  {
    { "count in this session", countInThisSession }
  });
            }
        }

        IEnumerator SpinTheWheel(float time, float maxAngle)
        {
            spinning = true;
            var timer = 0.0f;
            var startAngle = transform.eulerAngles.z;
            // Subtracting the resting angle makes the absolute end angle equal the target, so the
            // slot lands in the same place no matter where the last spin stopped.
            maxAngle = maxAngle - startAngle;
            // The list must be non-empty whenever useRandom is set, because this index is used to
            // select a curve.
            var animationCurveNumber = UnityEngine.Random.Range(0, animationCurves.Count);
            if (useRandom)
{
                Debug.Log("Animation Curve №" + animationCurveNumber);
            }
            AnimationCurve animCurve = useRandom ? animationCurves[animationCurveNumber] : animationCurve;
            if (soundWheel)
            {
                soundWheel.loop = true;
                soundWheel.Play();
            }
            Vector3 tempEulerAngles = Vector3.zero;
            while (timer < time)
            {
                //to calculate rotation
                tempEulerAngles.z = maxAngle * animCurve.Evaluate(timer / time) + startAngle;
                transform.eulerAngles = tempEulerAngles;
                timer += Time.fixedDeltaTime;
                if (soundWheel)
                {
                    soundWheel.pitch = animationCurveSound.Evaluate(timer / time);
                }

                yield return 0;
            }

            // The final frame of the loop may stop short of the curve's end, so the angle is set
            // exactly here.
            tempEulerAngles.z = maxAngle + startAngle;
            transform.eulerAngles = tempEulerAngles;
            // The flag is cleared before RewardPlayer so that completion handlers can start
            // another spin.
            spinning = false;
            if (soundWheel)
            {
                soundWheel.Stop();
            }
            RewardPlayer();
        }

        void RewardPlayer()
        {
            // This must be written before SpinCompleted and rewardCount read it.
            RewardSpinScript.instance.itemNumber = itemNumber;
            Debug.Log(string.Format("Вы выйграли приз №{0}: {1}"+(RewardSpinUIHandler.Instance.isPercents ? "%" : string.Empty), itemNumber, RewardSpinScript.instance.rewardCount));
            RewardSpinUIHandler.Instance.SpinCompleted();
            RewardSpinUIHandler.Instance.AddMoney(RewardSpinScript.instance.rewardCount);
        }
    }
}
