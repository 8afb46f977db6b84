/*
 * Shows its button only in development builds and hides it in release builds.
 */
using UnityEngine;

public class CheatButton : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(Debug.isDebugBuild);
    }

    private void OnDestroy()
    {
    }
}
