/*
 * Holds a scoop's collider and open state; FillContainer keeps a reference to one.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Scoop : MonoBehaviour
{
    public new Collider collider;
    public bool isOpen;
}
