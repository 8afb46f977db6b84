/*
 * Lets the camera it sits on click world markers. Each frame while the left mouse button is held,
 * it casts a ray from the cursor up to distance units. The ray tests only the InWorldMarker layer
 * and calls OnHit on any InWorldFoldingButton it strikes.
 */
using UnityEngine;

public class InWorldFoldingRaycater : MonoBehaviour
{
    private Transform raycastTransform;
    private Camera thisCamera;

    [SerializeField]
    private float distance = 40f;

    private RaycastHit hit;
    private Ray ray;

    void Awake()
    {
        raycastTransform = GetComponent<Transform>();
        thisCamera = GetComponent<Camera>();
    }

    public void Update()
    {
        if (Input.GetMouseButton(0))
        {
            ray = thisCamera.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction * distance, Color.yellow, 1);

            // Shifting 1 by the layer index builds a mask with only that layer's bit set.
            if(Physics.Raycast(ray.origin, ray.direction, out hit, distance, 1 << LayerMask.NameToLayer("InWorldMarker")))
            {
                InWorldFoldingButton inWorldHit = hit.collider.GetComponent<InWorldFoldingButton>();
                if (inWorldHit)
                    inWorldHit.OnHit();
            }
        }
    }
}
