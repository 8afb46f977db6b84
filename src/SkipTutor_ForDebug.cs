/*
 * Sets free play mode, then loads the Farm scene, skipping the tutorial.
 */
using UnityEngine;

public class SkipTutor_ForDebug : MonoBehaviour
{
    public void Skip()
    {
        Farming.DataController.Instance.mode = Farming.DataController.GameMode.FREEPLAY;

        LoadController.LoadScene("Farm");
    }
}
