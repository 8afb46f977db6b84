/*
 * Attaches cargo to the crane hook by spawning a copy of a given template under the hook; the
 * template itself is not moved. Grabb places the copy below the hook, makes it a solid body under
 * gravity, parents it to the hook, and then turns and shifts it by the template's cargo type. A
 * FixedJoint binds it to the hook's rigidbody, and a FollowTarget destroys it if it drifts more
 * than 30 units from the hook.
 */
using UnityEngine;

public class HookController : MonoBehaviour
{
    public bool correctZone;
    public GameObject objectAttached;
    public GameObject objectToGrabb;
    [SerializeField]
    private GameObject hook;
    [SerializeField]
    private Material materialWhenGrabb;
    [SerializeField]
    private Material materialWhenGrabbFloor;
    [SerializeField]
    private string cargoLayer;
    private void Start()
    {
        correctZone = false;
    }

    /// <summary>
    /// objectAttached allows only one load at a time. Once FollowTarget destroys the copy, Unity's
    /// overloaded null comparison makes it read as null again, which allows the next grab.
    /// </summary>
    public void Grabb(GameObject objectToGrabb)
    {
        if (objectToGrabb != null)
        { 
        if (objectAttached == null)
            {
                // Spawned 0.9 units below the hook with identity rotation, so each cargo case
                // below starts its turn from a known orientation.
                objectAttached = Instantiate(objectToGrabb, (hook.transform.position - 0.9f * Vector3.up), Quaternion.identity);
                objectAttached.layer = 25;
                // Requires a Collider on the template; the copy is made solid so it collides while
                // hanging.
                objectAttached.GetComponent<Collider>().isTrigger = false;


                var itemRigidBody = objectAttached.GetComponent<Rigidbody>();
                // Reuses the template's Rigidbody if it has one and otherwise adds one; either way
                // it becomes dynamic under gravity.
                if (itemRigidBody == null)
                {
                    itemRigidBody = objectAttached.AddComponent<Rigidbody>();
                }
                itemRigidBody.useGravity = true;
                itemRigidBody.isKinematic = false;
                objectAttached.transform.SetParent(hook.transform);

                Debug.Log(objectToGrabb.ToString());
                // Requires CargoSettings on the template, and Pile and PanelVertical also need a
                // MeshRenderer. Rotations and shifts use world axes, so they ignore the copy's own
                // orientation. For example, a Pile turns 90 degrees about world X and then moves 2
                // units along world X and -0.18 along world Z. Unlisted types keep identity
                // rotation.
                switch (objectToGrabb.GetComponent<CargoSettings>().cargoType)
                {
                    case CargoSettings.CargoType.Pile:
                        objectAttached.GetComponent<MeshRenderer>().material = materialWhenGrabb;
                        objectAttached.transform.Rotate(90.0f, 0.0f, 0.0f, Space.World);
                        objectAttached.transform.Translate(2.0f, 0.0f, -0.18f, Space.World);
                        break;
                    case CargoSettings.CargoType.Panel:
                        objectAttached.transform.rotation = objectToGrabb.transform.rotation;
                        break;
                    case CargoSettings.CargoType.PanelVertical:
                        objectAttached.GetComponent<MeshRenderer>().material = materialWhenGrabb;
                        objectAttached.transform.rotation = objectToGrabb.transform.rotation;
                        objectAttached.transform.Translate(0.0f, 0.3f, -2f, Space.World);
                        break;
                    case CargoSettings.CargoType.Floor:
                        objectAttached.transform.Rotate(270.0f, 90.0f, 0.0f, Space.World);
                        objectAttached.transform.Translate(1.7f, -2f, 0f, Space.World);
                        break;
                    case CargoSettings.CargoType.Tube:
                        objectAttached.transform.Rotate(270.0f, 0, 0f, Space.World);
                        objectAttached.transform.Translate(0.0f, 0.0f, -0.5f, Space.World);
                        break;
                    case CargoSettings.CargoType.TubeSmall:
                        objectAttached.transform.Rotate(270.0f, 0.0f, 0.0f, Space.World);
                        objectAttached.transform.Translate(0.0f, 0.0f, 0.0f, Space.World);
                        break;
                    case CargoSettings.CargoType.Beam:
                        objectAttached.transform.Rotate(270.0f, 0.0f, 0.0f, Space.World);
                        objectAttached.transform.Translate(0.0f, 0.0f, -1.6f, Space.World);
                        break;
                    case CargoSettings.CargoType.Road:
                        objectAttached.transform.Rotate(270.0f, 0.0f, 0.0f, Space.World);
                        objectAttached.transform.Translate(0.0f, 0.0f, -0.3f, Space.World);
                        break;
                    case CargoSettings.CargoType.RoadPerpendicular:
                        objectAttached.transform.Rotate(270.0f, 90f, 0.0f, Space.World);
                        objectAttached.transform.Translate(0.0f, 0.0f, -0.3f, Space.World);
                        break;
                    case CargoSettings.CargoType.BeamPerpendicular:
                        objectAttached.transform.Rotate(270.0f, 90f, 0.0f, Space.World);
                        objectAttached.transform.Translate(0.0f, 0.0f, -1.6f, Space.World);
                        break;
                    default:
                        break;
                }

                    // Added after the pose is set. The joint connects to the hook's Rigidbody, so
                    // the hook needs one.
                    FollowTarget follow = objectAttached.AddComponent<FollowTarget>();
                    follow.target = hook;
                    var joint = objectAttached.AddComponent<FixedJoint>();
                    joint.connectedBody = hook.GetComponent<Rigidbody>();

                }
            }
        else
        {
            Debug.Log("No cargo to lift");
        }

    }

}
