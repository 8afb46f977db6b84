/*
 * Destroys its own GameObject a set number of seconds after the component wakes, optionally
 * detaching the children first so that they survive.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class TimedObjectDestructor : MonoBehaviour
	{
		[SerializeField] private bool m_DetachChildren; // Determines whether child objects will be detached before destruction
		[SerializeField] private float m_TimeOut = 1.0f; // The time to wait until the GameObject is destroyed

		private void Awake()
		{
			// Invoke finds the method by its name string, so renaming DestroyNow would silently
			// stop the timer.
			Invoke("DestroyNow", m_TimeOut);
		}

		private void DestroyNow()
		{
			if (m_DetachChildren)
			{
				transform.DetachChildren();
			}

			UnityEngine.Object.DestroyObject(gameObject);
		}
	}
}
