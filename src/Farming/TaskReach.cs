/*
 * Guides the player along a route. Init places the finish marker, builds the waypoint path between
 * two key points, numbers and shows each waypoint, parents the navigation arrow to the active
 * camera and turns the car or the walking player toward the second waypoint. Waypoints then report
 * through NextCheckPoint, which moves the arrow one step ahead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class TaskReach : Task
    {
        public KeyWayPoint pointStart;
        public KeyWayPoint pointFinish;

        public GameObject finishPrefub;
        public List<WayPoint> wayPoints;
        public int currentId;

        public bool isMissionForPlayer;
        public override void Init() {
            finishPrefub.transform.position = pointFinish.transform.position;
            finishPrefub.transform.localRotation = pointFinish.transform.localRotation;
            finishPrefub.SetActive(true);
            MainController.instance.GetController<NavigationController>().TurnOffAllWaypoints();
            wayPoints = MainController.instance.GetController<NavigationController>().GetLongPathFromAToB(pointStart, pointFinish);

            // Ids are rewritten to path order so NextCheckPoint can compare them with currentId.
            for (int i = 0; i < wayPoints.Count; i++)
            {
                wayPoints[i].id = i;
                wayPoints[i].gameObject.SetActive(true);
            }

            currentId = 0;

			NavigationArrow navigationArrow = MainController.instance.GetController<NavigationArrow>();
			PlayerController playerController = MainController.instance.GetController<PlayerController>();

			// The arrow's local offset is saved and restored, so it sits at the same spot relative
			// to whichever camera becomes its parent.
			Vector3 localPosition = navigationArrow.transform.localPosition;
			if (playerController.currentCar != null)
			{
				navigationArrow.transform.parent = playerController.ThirdPersonCamera.transform;
			}
			else
			{
				navigationArrow.transform.parent = playerController.FirstPersonCamera.transform;
			}
			navigationArrow.transform.localPosition = localPosition;
			// The path must hold at least one waypoint, since index 0 is read here.
			navigationArrow.StartArrow(wayPoints[currentId].transform);

            if (MainController.instance.GetController<PlayerController>() && wayPoints.Count > 1)
            {
                if (!isMissionForPlayer)
                {
                    Vehicle vehicle = MainController.instance.GetController<PlayerController>().currentCar;
                    Vector3 localEulers = vehicle.transform.localEulerAngles;
                    vehicle.transform.LookAt(wayPoints[1].transform);
                    // Only the yaw changes: the original x and z local angles are written back,
                    // which keeps the body upright.
                    vehicle.transform.localEulerAngles = new Vector3(localEulers.x, vehicle.transform.localEulerAngles.y, localEulers.z);
                }
                else
                {
                    Player player = MainController.instance.GetController<PlayerController>().player_walking;
                    Vector3 localEulers = player.transform.localEulerAngles;
                    player.transform.LookAt(wayPoints[1].transform);
                    player.transform.localEulerAngles = new Vector3(localEulers.x, player.transform.localEulerAngles.y, localEulers.z);
                }
            }

            repeatAmount = 1;
        }

        public void NextCheckPoint(int id)
        {
            // Example with five waypoints and currentId 2: reporting 2 moves the arrow to waypoint
            // 3, and reporting 1 is ignored as behind. Reporting 4 changes nothing because there
            // is no waypoint 5.
            if(id >= currentId && id + 1 < wayPoints.Count)
            {
                currentId = id + 1;
                NavigationArrow.Instance.targetPos = wayPoints[currentId].transform;
            }

        }

    }
}
