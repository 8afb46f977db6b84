/*
 * Holds the tutorial parts set in the inspector and returns one by index, or null when the index
 * is past the end.
 */
using Farming;
using UnityEngine;

public class TutorialController : Controller
{
    [SerializeField]
    private TutorialPart[] tutorialParts;

    public TutorialPart GetPartBuyId(int id)
    {
        if (id < tutorialParts.Length)
        {
            return tutorialParts[id];
        }
        return null;
    }
}
