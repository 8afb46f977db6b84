/*
 * When useThis is set, keeps this object active only in development builds.
 */
using UnityEngine;

public class EnabledAtDebug : MonoBehaviour
{
    [SerializeField]
    bool useThis = true;

    void Awake()
    {
        if (useThis)
        {
            gameObject.SetActive(Debug.isDebugBuild);
        }
    }
}
