/*
 * Routes scene loads through the Loading scene, storing the target name and resetting the time
 * scale first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Farming;

public class LoadController
{
    public static void LoadScene( string name )
    {
        DataController.Instance.targetSceneName = name;
        Time.timeScale = 1f;
        SceneManager.LoadScene("Loading");
    }
}
