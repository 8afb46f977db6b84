/*
 * Holds the text and icon that one rank-info block fills in.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class ElementInfo : MonoBehaviour
    {
        public Text textInfo;
        public Image iconInfo;
    }
}
