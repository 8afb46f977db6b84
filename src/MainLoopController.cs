/*
 * Runs two per-frame visual effects. Every transform in transformsToRotate spins around local Y at
 * rotateSpeed degrees per second. InWorldMarker colliders near the player turn to face the camera.
 * That nearby set is refreshed every checkDelay seconds by a coroutine started in OnEnable, and
 * Update uses the cached array between refreshes. The player and camera transforms are replaced
 * whenever PlayerController reports a car change, so the sphere follows the current vehicle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Farming;
using OneLine;

[System.Serializable]
public class SimpleSomeObjectData
{
    [Weight(1)]
    public Sprite originalSprite, sprite, concreteSprite;
}

public class RotatorController : Controller
{
    [Header("For Rotate")]
    public Transform[] transformsToRotate;
    Vector3 tempEuler;

    public Transform playerTransform;
    public Transform mainCameraTransform;
    Vector3 tempPos;

    public float rotateSpeed = 100f;

    [Header("For Look At Camera Objects")]

    public float raduisToRotate = 30f;
    public float checkDelay = 1f;

    /// <summary>
    /// Starts empty so Update has nothing to turn before the first overlap check.
    /// </summary>
    private Collider[] tempColliders = new Collider[0];

    void Update()
    {
        for (int i = 0; i < tempColliders.Length; i++)
        {
            tempColliders[i].transform.LookAt(mainCameraTransform);
        }

        for (int i = 0; i < transformsToRotate.Length; i++)
        {
            tempEuler = transformsToRotate[i].localEulerAngles;
            tempEuler.y += rotateSpeed * Time.deltaTime;
            transformsToRotate[i].localEulerAngles = tempEuler;
        }
    }  

    IEnumerator OverlapSphere()
    {
        var delay = new WaitForSeconds(checkDelay);
        while (enabled)
        {
            tempPos = playerTransform.position;
            // The sphere is centred on the player transform, and only colliders on the
            // InWorldMarker layer are collected.
            tempColliders = Physics.OverlapSphere(tempPos, raduisToRotate, 1 << LayerMask.NameToLayer("InWorldMarker"));
            yield return delay;
        }
    }

    void OnEnable()
    {
        MainController.instance.GetController<PlayerController>().OnChangeCurrentCar_Full += OnChangePlayerTransform;
        StartCoroutine(OverlapSphere());
    }

    void OnDisable()
    {
        if(MainController.instance != null)
            MainController.instance.GetController<PlayerController>().OnChangeCurrentCar_Full -= OnChangePlayerTransform;
    }

    void OnChangePlayerTransform(Transform playerT, Transform cameraT)
    {
        playerTransform = playerT;
        mainCameraTransform = cameraT;
    }
}
