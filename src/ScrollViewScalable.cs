/*
 * Sizes a scroll view's content along its scroll axis to fit a number of elements laid out in
 * rowCount rows, optionally at start.
 */
using UnityEngine;

public class ScrollViewScalable : MonoBehaviour
{
    public RectTransform contentContainer;
    public ScrollType scrollType;
    [Header("StartSettings")]
    public bool isSetAtStart = false;
    public float elementSize = 400;
    public float spacing = 50;
    public float padding = 50;
    public int rowCount = 1;
    public int startActiveElementsCount = 7;
    
    private void Start()
    {
        if (isSetAtStart)
        {
            SetContainerParameters(startActiveElementsCount);
        }
    }
    public void SetContainerParameters(int activeElementsCount)
    {
        Vector2 direction = new Vector2();

        switch (scrollType)
        {
            case ScrollType.Horizontal:
                direction = Vector2.right;
                break;
            case ScrollType.Vertical:
                direction = Vector2.up;
                break;
        }

        // The line count is ceil(count/rowCount), so with the defaults 7 elements in 2 rows give
        // 4·400 + 3·50 + 2·50 = 1850. The cross-axis size is set to zero.
        contentContainer.sizeDelta = direction * (Mathf.Ceil((float)activeElementsCount / (float)rowCount) * elementSize + (Mathf.Ceil((float)activeElementsCount / (float)rowCount) - 1) * spacing + padding * 2);
    }
}
