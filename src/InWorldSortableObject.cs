/*
 * Base for marks placed by InWorldMarkSorter. It holds the width a mark takes in a row, plus its
 * starting X scale and half of that, both captured in Awake.
 */
using UnityEngine;

public class InWorldSortableObject : MonoBehaviour
{
    [HideInInspector]
    public Transform transform;
    [HideInInspector]
    public float normalScale;
    [HideInInspector]
    public float smallScale;

    [Header("Sortable Object")]
    public float width = 3f;

    void Awake()
    {
        transform = GetComponent<Transform>();
        normalScale = transform.localScale.x;
        smallScale = normalScale * .5f;
    }
}
