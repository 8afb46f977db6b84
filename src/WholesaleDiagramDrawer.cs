/*
 * Draws one price series as a LineRenderer inside a unit square, removing earlier lines when
 * asked.
 */
using UnityEngine;
using Farming;
using System.Collections.Generic;

public class WholesaleDiagramDrawer : MonoBehaviour
{
    [SerializeField] private GameObject linePrefab;
    [SerializeField] private Transform lineContainer;

    [Header("Line Settings")]
    [SerializeField] private Material lineMaterial;
    [SerializeField] private Color costUpColor;
    [SerializeField] private Color costDownColor;

    public void DrawDiagram(List<WholesaleKeyframe> keys, int maxValue, int minValue, bool isNeedDeleteOther, bool isCostUp)
    {
        if (isNeedDeleteOther)
        {
            DeleteOtherGraphs();
        }

        // Colours the serialized material object itself, so anything that shares that material
        // changes too.
        lineMaterial.color = (isCostUp) ? costUpColor : costDownColor;

        var line = Instantiate(linePrefab, lineContainer);
        var lineTransform = line.GetComponent<Transform>();
        lineTransform.localPosition = Vector3.zero;
        lineTransform.localEulerAngles = Vector3.zero;
        var lineRenderer = line.GetComponent<LineRenderer>();

        // Only the first half of the keys is drawn, up to but not including the middle current
        // price; x still divides by the full count, so the line runs from x 0 to just under 0.5.
        int keysCount = keys.Count / 2;
        lineRenderer.positionCount = keysCount;
        Vector3[] positions = new Vector3[keysCount];

        for (int i = 0; i < keysCount; i++)
        {
            float value = keys[i].value;

            if(value > maxValue)
            {
                value = maxValue;
            }
            else if(value < minValue)
            {
                value = minValue;
            }

            // Values are clamped to the bounds and scaled; e.g. min 100, max 200, value 150 at
            // index 10 of 100 keys gives x 0.1 and z 0.5.
            positions[i] = (Vector3.right * ((float)i / keys.Count)) + (Vector3.forward * ((value - minValue) / (maxValue - minValue)));
        }

        lineRenderer.SetPositions(positions);
    }

    private void DeleteOtherGraphs()
    {
        for (int i = lineContainer.childCount - 1; i >= 0; i--)
        {
            Destroy(lineContainer.GetChild(i).gameObject);
        }
    }
}
