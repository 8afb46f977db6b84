/*
 * Pairs a car type value with the GameObject that shows it.
 */
using UnityEngine;

public class CarView : MonoBehaviour
{
    public CarType type;
    public GameObject view;
}
