/*
 * Sets its Scrollbar to 1 at start, then flips firstPush whenever the value changes. A change that
 * lands below 0.5 while firstPush is true clears it, and any other change sets it. For example, 1
 * → 0.3 clears it and 0.3 → 0.2 sets it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeverConcrete : MonoBehaviour
{
    [SerializeField]
    private float leverValueCurrent;

    [SerializeField]
    private Scrollbar lever;

    [SerializeField]
    private bool firstPush;

    private void Start()
    {
        lever = GetComponent<Scrollbar>();
        lever.value = 1;
        leverValueCurrent = lever.value;
        firstPush = true;
    }

    private void Update()
    {
        float curLeverValue = lever.value;

        if (curLeverValue == leverValueCurrent)
        {
            return;
        }


        if (lever.value < 0.5f && firstPush)
        {
            firstPush = false;
            leverValueCurrent = curLeverValue;
        }
        else
        {
            firstPush = true;
            leverValueCurrent = curLeverValue;
        }
    }

}
