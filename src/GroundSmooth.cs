/*
 * Polls the ground mesh every half second. When the three checked vertices of its shared mesh all
 * lie below local y 0 during a TaskSmooth task that lists this ground, it progresses the task,
 * removes itself from the list, hides correctZone and stops polling.
 */
using System.Collections;
using UnityEngine;

public class GroundSmooth : MonoBehaviour
{
    private MeshFilter m_mesh;
    private bool isSmooth;
    public Transform correctZone;

    void Start()
    {
        m_mesh = GetComponent<MeshFilter>();
        StartCoroutine(CheckSmooth());
    }

    private IEnumerator CheckSmooth()
    {
        // A single wait object is created once and reused for every loop iteration.
        var time = new WaitForSeconds(0.5f);

        while (true)
        {
            yield return time;
            // The ground counts as smooth only while all three listed vertices are below zero.
            // Otherwise it is reset to not smooth.
            if (m_mesh.sharedMesh.vertices[45].y < 0
                && m_mesh.sharedMesh.vertices[60].y < 0
                && m_mesh.sharedMesh.vertices[85].y < 0)
            {
                isSmooth = true;
            }
            else
            {
                isSmooth = false;
            }

            var currerntTask = Farming.MainController.instance.GetController<Farming.MissionController>().currentMission.currentTask;
            if (isSmooth && currerntTask is Farming.TaskSmooth && ((Farming.TaskSmooth)currerntTask).groundToSmooth.Contains(this))
            {
                currerntTask.Progress();
                ((Farming.TaskSmooth)currerntTask).groundToSmooth.Remove(this);
                correctZone.gameObject.SetActive(false);
                // Polling ends after the ground has been counted.
                yield break;
            }
        }
    }

}
