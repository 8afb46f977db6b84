/*
 * Shows or hides the in-world markers on an object and on every PlayerObject below it.
 */
using UnityEngine;
using Farming;
using System;

public class PlayerObject : MonoBehaviour
{

    public MultyInWorldMark multyInWorldMark;

    public bool isUse;

    #region single item methods
    public void SetMarkActive(bool value)
    {
        // GetComponentsInChildren includes this object itself.
        PlayerObject[] poList = GetComponentsInChildren<PlayerObject>();

        foreach (PlayerObject po in poList)
        {
            if (po.multyInWorldMark)
            {

                if(po.multyInWorldMark.someObjectInWorldMarker.IsSetData())
                    po.multyInWorldMark.someObjectInWorldMarker.gameObject.SetActive(value);
            
                // isUse is set to the inverse of value even when the marker is left alone because
                // it has no data; the marks are then re-sorted.
                po.isUse = !value;

                po.multyInWorldMark.Sort();
            }

        }
    }
    #endregion
}
