/*
 * Editor context-menu tool that fills a grid of count rows by countLines columns with copies of
 * zone, each parented to this object.
 */
using UnityEngine;

public class AsphaltZoneSpawner : MonoBehaviour
{
    public GameObject zone;
    public Vector3 deltaPos;
    public int count;
    public int countLines = 1;

    [ContextMenu("Spawn")]
    public void Spawn()
    {
        GameObject tempGO;
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < countLines; j++)
            {
                tempGO = Instantiate(zone, transform.position, transform.rotation, transform);
                // Offsets are local: column j moves by deltaPos.x times j and row i by deltaPos.z
                // times i. With deltaPos (2, 0, 3), the copy at i 1, j 2 lands at (4, 0, 3).
                tempGO.transform.localPosition += new Vector3(deltaPos.x * j, 0, deltaPos.z * i);
                // Every copy gets a local rotation of 90 degrees about x, replacing the rotation
                // it was created with.
                tempGO.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
            }
        }
    }
}
