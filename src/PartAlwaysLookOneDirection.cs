/*
 * Each UpdatePart moves objectToLook so that every axis flagged copy_pos_* matches part's world
 * position, then turns part to face it. This flattens the look direction: copying y, for example,
 * keeps the part level. With fixedRotation on, one Euler component is then overwritten with
 * rotation, in world space for x and y and in local space for z.
 */
using System;
using UnityEngine;

[Serializable]
public class PartAlwaysLookOneDirection
{
	public Transform part;
	public Transform objectToLook;
	public bool copy_pos_x;
	public bool copy_pos_y;
	public bool copy_pos_z;
	[Header("Fixed rotation")]
	public bool fixedRotation;
	[Range(0,360)]
	public float rotation;
	public MovingPart.axisOfRotation axis;

	public void UpdatePart()
	{
		float x;
		float y;
		float z = 0;
		if (copy_pos_x) {
			x = part.position.x;
		} else {
			// An unflagged axis keeps the target's own coordinate.
			x = objectToLook.position.x;
		}
		if (copy_pos_y) {
			y = part.position.y;
		} else {
			y = objectToLook.position.y;
		}
		if (copy_pos_z) {
			z = part.position.z;
		} else {
			z = objectToLook.position.z;
		}
		// The target object itself is moved, not a copy of its position, so any other code that
		// uses objectToLook sees the flattened position.
		objectToLook.position = new Vector3(x, y, z);
		part.LookAt (objectToLook);
		if (fixedRotation) {
			switch (axis) {
			case MovingPart.axisOfRotation.axis_x:
				part.eulerAngles = new Vector3 (rotation, part.eulerAngles.y, part.eulerAngles.z);
				break;
			case MovingPart.axisOfRotation.axis_y:
				part.eulerAngles = new Vector3 (part.eulerAngles.x, rotation, part.eulerAngles.z);
				break;
			case MovingPart.axisOfRotation.axis_z:
				Debug.Log (part.localEulerAngles);
				// The z override is applied to local angles, unlike the x and y cases, which set
				// world angles.
				part.localEulerAngles = new Vector3 (part.localEulerAngles.x, part.localEulerAngles.y, rotation);
				break;
			}
		}
	}
}
