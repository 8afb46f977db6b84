/*
 * Declares DrawWp, a MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;

public class DrawWp : MonoBehaviour
{
	
}
