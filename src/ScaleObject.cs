/*
 * Pulses a transform's scale with a looping DOTween on unscaled time and remembers the scale to
 * restore when pulsing stops; isScaling keeps it from starting twice or stopping while idle.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleObject : MonoBehaviour
{
	public LoopType type;
    public Transform sclaebleTransform;
    public float endScale;
    public float duration;
    private Tween tween;
    [HideInInspector]
    public bool isScaling;
    public Vector3 origScale;
    public bool isNeedUseKoef;
    public bool isSacleOnStart = true;

    void Start()
    { 
        if (isNeedUseKoef)
        {
            // Converts endScale into local terms: with a local x of 1 and a world x of 2, k is
            // 0.5, so an endScale of 1.2 becomes 0.6.
            float k = sclaebleTransform.localScale.x / sclaebleTransform.lossyScale.x;

            endScale *= k;
        }

        if (isSacleOnStart && !isScaling)
        {
            origScale = sclaebleTransform.localScale;
            tween = sclaebleTransform.DOScale(endScale, duration).SetLoops(-1, type).SetUpdate(true);
            isScaling = true;
        }
    }


    private void OnDestroy()
    {
        StopScale();
    }

    [ContextMenu("DoScale")]
    public void DoScale()
    {
        if (!isScaling)
        {
            // A changed scale is captured as the one to restore; if the scale already matches, the
            // transform is reset to one before the tween starts.
            if (origScale != sclaebleTransform.localScale)
            {
                origScale = sclaebleTransform.localScale;
            }
            else
            {
                sclaebleTransform.localScale = Vector3.one;
            }
            tween = sclaebleTransform.DOScale(endScale, duration).SetLoops(-1, type).SetUpdate(true);
            isScaling = true;
        }
    }
    public void DoScale(float duration)
    {
        DoScale();
        // Hands StopScale and the duration to Invoker.InvokeDelayed after starting the pulse.
        Invoker.InvokeDelayed(StopScale, duration);
    }
    [ContextMenu("StopScale")]
    public void StopScale()
    {
        if (isScaling)
        {
            if (tween != null)
            {
                tween.Kill();
            }
            isScaling = false;
            SetDefaultScale();
        }
    }
    public void SetDefaultScale()
    {
        // A zero origScale counts as never captured, so the transform falls back to scale one.
        if (!origScale.Equals(Vector3.zero))
        {
            sclaebleTransform.localScale = origScale;
        } else
        {
            sclaebleTransform.localScale = Vector3.one;
        }
    }

    public void ResetScale()
    {
        // Assumes a tween already exists; restarts the pulse from scale one and makes one the
        // restore scale.
        tween.Kill();
        sclaebleTransform.localScale = origScale = Vector3.one;
        tween = sclaebleTransform.DOScale(endScale, duration).SetLoops(-1, type).SetUpdate(true);
    }

    public static void CheckSomeMovement(ScaleObject scaleObject, bool isNeedStartMove)
    {
        if (isNeedStartMove && scaleObject)
        {
            scaleObject.DoScale();
        }
        else if (!isNeedStartMove && scaleObject)
        {
            scaleObject.StopScale();
        }
    }
}
