/*
 * Interface exposing a button's text, image and lock image as settable properties.
 */
using UnityEngine.UI;

namespace Farming
{
    public interface ButtonVariables
    {
        Text buttonTextUI { get; set; }
        Image image { get; set; }
        Image lockImage { get; set; }
    }
}
