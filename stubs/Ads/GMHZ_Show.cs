// Stand-in for the ads service (GMHZ_Show / MIBEVO_Show): ads print a line; a rewarded video completes
// (a test may have the player skip it: it is then reported incomplete).
using System;
using UnityEngine;

public class GMHZ_Show
{
    private static GMHZ_Show instance;

    public static GMHZ_Show Instance => instance ?? (instance = new GMHZ_Show());

    public static bool IncentivizedAvailable => true;

    public static event Action IncentivizedComplited;
    public static event Action IncentivizedIncomplited;

    public static bool testSkipped;

    public void ShowNow()
    {
        Debug.Log("Ads: interstitial shown");
    }

    public void ShowIncentivized()
    {
        Debug.Log("Ads: rewarded video shown");
        if (testSkipped) IncentivizedIncomplited?.Invoke();
        else IncentivizedComplited?.Invoke();
    }
}

public class MIBEVO_Show : GMHZ_Show { }
