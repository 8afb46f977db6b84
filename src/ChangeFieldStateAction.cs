/*
 * MonoBehaviour whose Start and Update callbacks both have empty bodies.
 */
using UnityEngine;

public class ChangeFieldStateAction : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
