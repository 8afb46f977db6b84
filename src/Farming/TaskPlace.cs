/*
 * Shows the container's attach object on Init. SetHookAsParent snaps the container onto a hook and
 * parents it there.
 */
using UnityEngine;

namespace Farming
{
    public class TaskPlace : Task
    {
        public PlaceZone zone;
        public GrabContainer container;
       
        public override void Init()
        {
            container.attach.gameObject.SetActive(true);
            Debug.Log("Activate TaskPlace for " + container.name);
            repeatAmount = 1;
        }

        public void SetHookAsParent(Transform hook)
        {
            container.transform.position = hook.GetComponent<Hook>().hookAnchor.transform.position;
            Debug.Log(container.transform.position - container.hookPosition.position);
            // When hookPosition moves with the container, this shift puts hookPosition exactly on
            // the hook anchor. For example, a hook point 1 unit above the pivot leaves the pivot 1
            // unit below the anchor.
            container.transform.position += container.transform.position - container.hookPosition.position;
            container.transform.parent = hook.GetComponent<Hook>().transform;

        }
    }
}
