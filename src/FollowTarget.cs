/*
 * Destroys its own GameObject once it is more than 30 units from target; target must be assigned
 * before the first Update.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    public GameObject target;

    private void Start()
    {
    }

    private void Update()
    {
        if (Vector3.Distance(target.transform.position, transform.position) > 30f)
        {
            Destroy(gameObject);
        }
    }
}
