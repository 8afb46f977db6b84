/*
 * Turns every renderer under the object off or on. The isHide flag makes repeated Hide or Show
 * calls do nothing, so the renderers are touched only when the state actually flips.
 */
using UnityEngine;

public class TrafficHidenObject : MonoBehaviour
{
    [SerializeField]
    private bool isHide;
    private Renderer[] renderers;

    public void Hide()
    {
        if (!isHide)
        {
            isHide = true;
            FadeDown();
        }
    }

    public void Show()
    {
        if (isHide)
        {
            isHide = false;
            FadeUp();
        }
    }

    private void Awake()
    {
        // Cached once in Awake, so renderers added as children later are never toggled.
        renderers = GetComponentsInChildren<Renderer>();
    }

    private void FadeDown()
    {
        SetEnabledRenderers(false);
    }

    private void FadeUp()
    {
        SetEnabledRenderers(true);
    }

    private void SetEnabledRenderers(bool value)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = value;
        }
    }
}
