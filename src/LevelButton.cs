/*
 * On click, asks the scene's MenuManager to load mission missionId.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public int missionId = 0;
    public void Click()
    {
        GameObject.FindObjectOfType<MenuManager>().LoadGame(missionId);
    }
}
