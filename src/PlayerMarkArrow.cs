/*
 * Keeps a marker arrow attached above whatever the player currently controls, re-parenting it on
 * every currentCar change; unsubscribing is skipped once MainController no longer exists.
 */
using Farming;
using UnityEngine;

public class PlayerMarkArrow : MonoBehaviour
{
    void OnEnable()
    {
        MainController.instance.GetController<PlayerController>().OnChangeCurrentCar += OnChangePlayerTransform;
    }

    private void OnDisable()
    {
        if (MainController.instance != null)
            MainController.instance.GetController<PlayerController>().OnChangeCurrentCar -= OnChangePlayerTransform;
    }

    void OnChangePlayerTransform(Transform playerT)
    {
        transform.SetParent(playerT);
        // Local offsets, so the arrow follows and turns with its new parent.
        transform.localPosition = Vector3.up * 150f;
        transform.localEulerAngles = new Vector3(90f , 90f, 0.0f);
    }
}
