/*
 * Empty component whose only effect is to require an RCCCarControllerV2 on the same GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(RCCCarControllerV2))]
public class Modifications : MonoBehaviour 
{
}
