/*
 * A checkpoint sphere. When an object tagged Player enters it during a reach task of the current
 * mission, it reports its id to that task and hides itself. GetLongPathFromAToB sets id to the
 * point's position along its route.
 */
using UnityEngine;
using Farming;

[RequireComponent(typeof(SphereCollider))]
public class WayPoint : MonoBehaviour
{
    public SphereCollider collider;
    public int id;

    /// <summary>
    /// Straight-line distance to the current search target, set and cleared by
    /// NavigationController, where zero means not yet computed.
    /// </summary>
    public float weight;

    void Awake()
    {
        collider = GetComponent<SphereCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        MissionController missionController = MainController.instance.GetController<MissionController>();
        if (missionController  && other.CompareTag("Player"))
        {
            if (missionController.currentMission.currentTask is TaskReach)
            {
                (missionController.currentMission.currentTask as TaskReach).NextCheckPoint(id);
                // Hiding the point stops it from firing again.
                gameObject.SetActive(false);
            }
        }
    }
}
