/*
 * Trigger volume that reports when an object tagged Player enters or leaves. On entry it can
 * briefly make the player's Rigidbody kinematic, resets the reward discount, and then raises
 * OnPlayerEnter. On exit it raises only OnPlayerExit.
 */
using System;
using UnityEngine;
using VALRABEX.Plugins.Rewards;

public class EnterZone : MonoBehaviour
{
    #region Fields/Properties Inspector
    public Action OnPlayerEnter;
    public Action OnPlayerExit;
    private Rigidbody tempRB;
    public bool isNeedFrize = true;
    #endregion

    #region Enter/Exit actions
    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (isNeedFrize)
            {
                // GetComponentInParent also searches parents, because the tagged collider can sit
                // on a child of the body.
                SmallFrize(other.GetComponentInParent<Rigidbody>());
            }

            RewardSpinUIHandler.Instance.SetDefaultDiscount();

            if (OnPlayerEnter != null)
            {
                OnPlayerEnter();
            }
        }
    }

    protected virtual void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (OnPlayerExit != null)
            {
                OnPlayerExit();
            }
        }
    }
    #endregion

    #region Frize
    private void SmallFrize(Rigidbody rb)
    {
        rb.isKinematic = true;
        tempRB = rb;
        // After 0.1 seconds EndFrize restores physics on the stored body; a second entry within
        // that time replaces tempRB.
        Invoke("EndFrize", 0.1f);
    }

    private void EndFrize()
    {
        tempRB.isKinematic = false;
    }
    #endregion
}
