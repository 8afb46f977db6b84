/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;
using Farming;

public class SelectObjectsFromStage : MonoBehaviour
{
}
