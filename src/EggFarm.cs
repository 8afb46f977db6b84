/*
 * Runs egg production once per second while every decrementer and the output incrementer can still
 * move, turning each reached threshold into one output tick and a save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EggFarm : CraftPlaceUsageInrementers
{

    protected override IEnumerator cr_Process()
    {
        WaitForSeconds sec = new WaitForSeconds(1);
        while (CheckDecrementers() && increment.GetPossibleToMove())
        {
            DoDecrementersTick(true);
            if (CheckEnoughDecrementers())
            {
                DoRemoveEnoughPart();
                Save();
                increment.Tick(true);
            }
            yield return sec;
        }
        // Cleared so that the next storage change can start a new run.
        processCoroutine = null;
    }

}
