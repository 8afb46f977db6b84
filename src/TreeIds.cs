/*
 * Component holding an integer Id set in the inspector.
 */
using UnityEngine;

public class TreeIds : MonoBehaviour
{
    public int Id;
}
