/*
 * Stretches a piston part between two anchors. When part, pos1 and pos2 are all assigned,
 * UpdatePiston can scale the part along local X to the anchors' X distance and center it between
 * them. It then aims the part at pos2 and redraws each ActivePistonPart line. If any transform is
 * missing, it logs an error and does nothing else.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[System.Serializable]
public class Piston {
	public string pistonName;

	public Transform part;
	public Transform pos1;
	public Transform pos2;
	public bool updatePistonSize;
	public MovingPart.axisOfRotation axisToRotate;
	public List<ActivePistonPart> activePistonParts;

	public void Init()
	{
		part.LookAt (pos2);
	}
	public void UpdatePiston()
	{
		if (part && pos1 && pos2) 
		{
			LineRenderer lineRenderer = part.GetComponent<LineRenderer> ();
			if (updatePistonSize) {
				// Only the X gap counts. Example: pos1.x = 1 and pos2.x = 4 give an X scale of 3,
				// centered at the midpoint of the anchors.
				float pistonSize = Mathf.Abs (pos1.position.x - pos2.position.x);
				part.localScale = new Vector3 (pistonSize, part.localScale.y, part.localScale.z);
				part.position = (pos1.position + pos2.position) / 2;
			}
			// Each axis value leads to the same LookAt toward pos2.
			switch (axisToRotate) {
			case MovingPart.axisOfRotation.axis_x:
				part.LookAt (pos2);
				break;
			case MovingPart.axisOfRotation.axis_y:
				part.LookAt (pos2);
				break;
			case MovingPart.axisOfRotation.axis_z:
				part.LookAt (pos2);
				break;
			}
			if (activePistonParts.Count > 0) {
				foreach (var activePart in activePistonParts) {
					activePart.UpdatePart ();
				}
			}
		} else
			Debug.LogError (pistonName + " not setuped correctly!!!");
	}
}

/// <summary>
/// A two-point LineRenderer drawn from pos1 to pos2 in world positions. It is silently skipped
/// while any of the three references is missing.
/// </summary>
[System.Serializable]
public class ActivePistonPart{
	public LineRenderer line;
	public Transform pos1;
	public Transform pos2;
	public void UpdatePart(){
		if(line && pos1 && pos2)
		{
			// A new array is filled on every call with the anchors' current world positions.
			Vector3[] newPosition = new Vector3[2];
			newPosition[0] = pos1.position;
			newPosition[1] = pos2.position;
			line.SetPositions (newPosition);
		}
	}
}
