/*
 * Adds a count label to a storage UI element; SetCountText only hides that label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarnItemStorageUIElement : ItemStorageUIElement
{
    public Text countText;

    public void SetCountText(int count)
    {
        countText.gameObject.SetActive(false);
    }
}
