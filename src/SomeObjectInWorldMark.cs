/*
 * World marker that shows a data object's main sprite and, when asked and available, its
 * concrete-type sprite. Null data, or data without a main sprite, clears the stored data and hides
 * the marker, so IsSetData reports whether a visible mark is set.
 */
using UnityEngine;

public class SomeObjectInWorldMark : InWorldSortableObject
{
    [Header("SomeObjectInWorldMark")]
    public SpriteRenderer mainSpriteRenderer;
    public SpriteRenderer concreteTypeSpriteRenderer;
    private SimpleSomeObjectData data = null;

    public void SetMarkWithData(SimpleSomeObjectData data, bool isNeedConcreteSprite = true)
    {
        if (data != null && data.sprite != null)
        {
            this.data = data;
            gameObject.SetActive(true);
            mainSpriteRenderer.sprite = data.sprite;
            if (isNeedConcreteSprite && data.concreteSprite != null)
            {
                concreteTypeSpriteRenderer.gameObject.SetActive(true);
                concreteTypeSpriteRenderer.sprite = data.concreteSprite;
            }
            else
            {
                concreteTypeSpriteRenderer.gameObject.SetActive(false);
            }
        }
        else
        {
            this.data = null;
            gameObject.SetActive(false);
        }
    }

    public bool IsSetData()
    {
        return data != null;
    }
}
