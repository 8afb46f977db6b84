/*
 * Draws the cable each frame as a two-point LineRenderer line from the tross transform to the
 * hook.
 */
using UnityEngine;

public class TrosController : MonoBehaviour
{
    [SerializeField]
    private Transform hook;

    [SerializeField]
    private Transform tross;

    [SerializeField]
    private LineRenderer trossRenderer;

    void Start()
    {
        
    }

    void Update()
    {
        Vector3[] positions = {tross.transform.position, hook.transform.position};


        trossRenderer.SetPositions(positions);
    }
}
