/*
 * Holds a reference to one field for other components to reach.
 */
using UnityEngine;

public class GrassField : MonoBehaviour
{
    public Farming.Field field;
}
