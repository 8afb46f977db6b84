using System.Collections;
using System.Collections.Generic;
using Farming;
using UnityEngine;

/// <summary>
///  Производительница мяса в разных видах. Требует загрузки еды
/// </summary>
public class PigFarm : CraftPlaceUsageInrementers
{
    protected override IEnumerator cr_Process()
    {
        WaitForSeconds sec = new WaitForSeconds(1);
        // StartCoroutine runs to the first yield: a process that ends before it would clear processCoroutine before it is stored
        yield return null;
        while (CheckDecrementers() && increment.GetStorage().GetProductCountByType(ProductType.Pig) > 0)
        {
            bool isCanIncrementPigs = increment.GetPossibleToMove() && increment.GetStorage().GetProductCountByType(ProductType.Pig) > 1;
            DoDecrementersTick(isCanIncrementPigs);
            if (isCanIncrementPigs && CheckEnoughDecrementers())
            {
                DoRemoveEnoughPart();
                Save();
                increment.Tick(true);
            }
            yield return sec;
        }
        processCoroutine = null;
    }

}
