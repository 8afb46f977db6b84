/*
 * Container for placing tasks; Init enables its attach zone so a hook can pick the container up.
 */
using UnityEngine;

namespace Farming
{
    public class GrabContainer : MonoBehaviour
    {
        public AttachZone attach;
        public Transform hookPosition;

        public void Init()
        {
            attach.gameObject.SetActive(true);
        }
    }
}
