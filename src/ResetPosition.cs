/*
 * Asks for confirmation through the dialog screen. On Yes, it moves the player's current car to
 * the nearest traffic waypoint, faces it toward that waypoint's first neighbour and calls
 * GMHZ_Show.Instance.ShowNow.
 */
using System;
using Farming;
using UnityEngine;

public class ResetPosition : MonoBehaviour
{
    [Header("Dialog Settings")]
    [SerializeField] private string title = string.Empty;
    [SerializeField] private string message = "Are you sure?";
         
    private TraffickWaypoint[] wps;
    static Action ja;
         
    public void Reset() 
    {
        var screenDialog = MainController.instance.GetController<GUIController>().FindScreen<ScreenNewDialog>() as ScreenNewDialog;
        // Yes runs ConcreteReset; No passes an empty callback.
        screenDialog.SetDialog(title, message, ConcreteReset, () => {}, "Yes", "No", InfoManType.Tutorial);
        MainController.instance.GetController<GUIController>().showScreen<ScreenNewDialog>();
    }
    private void ConcreteReset()
    {
        PlayerController pc = MainController.instance.GetController<PlayerController>();
        // Nothing happens when there is no current car.
        if (pc.currentCar != null)
        {
            Transform currentTransform = pc.currentCar.transform;
            TraffickWaypoint wp = GetClosestWayPoint(currentTransform);
            currentTransform.position = wp.transform.position;
            // Faces the first entry of possibleWaypoints.
            currentTransform.LookAt(wp.possibleWaypoints[0].transform);
            GMHZ_Show.Instance.ShowNow();            
        }
    }
    /// <summary>
    /// Рассчитывает близжайший к игроку waypoint за один обход, даже если он в будущем будет выключен.
    /// за основу взят метод из траффика 
    /// </summary>
    private TraffickWaypoint GetClosestWayPoint(Transform curPlayerTransform)
    {
        // Waypoints are collected once and cached, so waypoints created later are not considered.
        if (wps == null)
            wps = FindObjectsOfType<TraffickWaypoint>();

        Vector3 p = curPlayerTransform.position;
        // Compares squared distances. Starting at 1e9 means any waypoint within about 31,600 units
        // can win; if none is closer, index 0 is returned.
        float dist = 1000000000.0f;
        int closestId = 0;
        for (int i = 0; i < wps.Length; i++)
        {
            float tdist = (wps[i].transform.position - p).sqrMagnitude;

            if (tdist < dist)
            {
                dist = tdist;
                closestId = i;
            }
        }

        return wps[closestId];
    }
}
