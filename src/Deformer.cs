/*
 * Lowers ground mesh vertices in a circle around a tool point, every frame while canDeform is set,
 * or once for each ScoopDeform call. Deform gathers the colliders within radius of the tool, or of
 * this object when no tool is set. It keeps those tagged Ground or Terrain that have a MeshFilter
 * with a shared mesh, and passes each one to LowerVertices.
 */
using UnityEngine;

public class Deformer : MonoBehaviour
{
    public bool canDeform;

    [SerializeField]
    private Transform tool;
    [SerializeField]
    private float radius = 2f;

    private void Update()
    {
        if (canDeform)
        {
            Deform();
        }
    }

    public void ScoopDeform()
    {
        Deform();
    }

    private void Deform()
    {
        Vector3 toolPoint = tool ? tool.position : transform.position;

        foreach (Collider ground in Physics.OverlapSphere(toolPoint, radius, Physics.DefaultRaycastLayers))
        {
            if (!ground.CompareTag("Ground") && !ground.CompareTag("Terrain"))
            {
                continue;
            }

            MeshFilter meshFilter = ground.GetComponent<MeshFilter>();
            if (!meshFilter || !meshFilter.sharedMesh)
            {
                continue;
            }

            LowerVertices(meshFilter, toolPoint);
        }
    }

    private void LowerVertices(MeshFilter meshFilter, Vector3 toolPoint)
    {
        // Reading meshFilter.mesh gives this filter its own mesh instance, so the edit does not
        // change other objects that share the asset.
        Mesh mesh = meshFilter.mesh;
        Vector3[] vertices = mesh.vertices;
        bool changed = false;

        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 vertex = meshFilter.transform.TransformPoint(vertices[i]);
            // Distance is measured in the horizontal XZ plane only. A vertex above the tool has
            // its height over the tool scaled by distance / radius. With radius 2, a vertex 0.5 m
            // out and 1 m up ends 0.25 m up.
            float distance = new Vector2(vertex.x - toolPoint.x, vertex.z - toolPoint.z).magnitude;

            if (distance < radius && vertex.y > toolPoint.y)
            {
                vertex.y = toolPoint.y + (vertex.y - toolPoint.y) * distance / radius;
                vertices[i] = meshFilter.transform.InverseTransformPoint(vertex);
                changed = true;
            }
        }

        // The mesh is written back, and its normals and bounds recalculated, only when some vertex
        // moved.
        if (changed)
        {
            mesh.vertices = vertices;
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }
    }
}
