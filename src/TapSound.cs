/*
 * Adds a listener to the Button on this object that plays the tap sound on each click.
 */
using UnityEngine;
using UnityEngine.UI;
using Farming;

public class TapSound : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            MainController.instance.GetController<AudioManager>().PlayTapSound();
        });
    }
}
