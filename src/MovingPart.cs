/*
 * A serializable setting that turns one Transform about a single local axis from an input value,
 * and can pin it at a minimum or maximum angle. UpdatePart reads a named CnControls axis and
 * passes it to AutoUpdatePart. AutoUpdatePart ignores input weaker than 0.5 in either direction.
 * When limits are on and the part is within limitCondition degrees of the limit it is moving
 * toward, it snaps to that limit, stores true (max) or false (min) in
 * VehicleController.movingPartStates under PartName, and raises OnAngleMax or OnAngleMin. In every
 * other case it rotates by speedAngle times the input times deltaTime.
 */
using UnityEngine.Events;
using System;
using UnityEngine;

[System.Serializable]
public class MovingPart {
	/// <summary>
	/// Axis choices that the other part classes reuse as well.
	/// </summary>
	public enum axisOfRotation
	{
		axis_x,
		axis_y,
		axis_z
	}
	[Header("Part Options")]
	public Transform part;

	/// <summary>
	/// Degrees per second at an input of 1.
	/// </summary>
	public float speedAngle;
	public axisOfRotation current_axis = axisOfRotation.axis_x;

	[Header("Limit options")]
	public bool isLimited = false;
	public float minAngle;
	public float maxAngle;
	/// <summary>
	/// The distance in degrees around a limit within which the part snaps onto that limit instead
	/// of rotating further.
	/// </summary>
	public float limitCondition;

	[Header("Input options")]
	public string InputAxesName;

	[Header("Action options")]
	public string PartName;

	private float axisValue;

	public void AutoUpdatePart(float virtualInputValue){
		axisValue = virtualInputValue;
		float deltaAngleMin = 0;
		float deltaAngleMAX = 0;
		// Input weaker than 0.5 either way does nothing. Example: 0.3 leaves the part still, and
		// 0.6 turns it at 0.6 × speedAngle degrees per second.
		float axisFactor = 0.5f;
		float deltaAngle = Mathf.DeltaAngle (maxAngle, minAngle);
		if (axisValue != 0) {
			if ((axisValue >= axisFactor) || (axisValue <= -axisFactor)) {
				switch (current_axis) {
				case axisOfRotation.axis_x:
					// DeltaAngle gives the signed shortest difference, so the 0/360 wrap is
					// handled. Example: a current angle of 350 and a minAngle of 10 give 20.
					deltaAngleMin = Mathf.DeltaAngle (part.localRotation.eulerAngles.x, minAngle);
					deltaAngleMAX = Mathf.DeltaAngle (part.localRotation.eulerAngles.x, maxAngle);
					// Only the limit the part is moving toward is tested, so input pointing away
					// from a limit always rotates freely.
					if ((axisValue > 0) && isLimited && (deltaAngleMAX < limitCondition) && (deltaAngleMAX > -limitCondition))
					{	
						// A part that already reads exactly maxAngle is not reassigned or
						// announced again.
						if (part.localEulerAngles.x != maxAngle)
						{
							// Only the x component is replaced; y and z keep their current values.
							part.localEulerAngles = new Vector3 (maxAngle, part.localRotation.eulerAngles.y, part.localRotation.eulerAngles.z);
							if(!PartName.Equals(string.Empty))
							{
								// true marks this part as resting at its maximum.
								VehicleController.movingPartStates[PartName] = true;
								VehicleController.OnAngleMax.Invoke(PartName, part);
							}
						}
					}
					else if ((axisValue < 0) && isLimited && (deltaAngleMin < limitCondition) && (deltaAngleMin > -limitCondition)) 
					{
						if (part.localEulerAngles.x != minAngle)
						{
							part.localEulerAngles = new Vector3 (minAngle, part.localRotation.eulerAngles.y, part.localRotation.eulerAngles.z); 
							if(!PartName.Equals(string.Empty))
							{
								// false marks this part as resting at its minimum.
								VehicleController.movingPartStates[PartName] = false;
								VehicleController.OnAngleMin.Invoke(PartName, part);
							}
						}
					}
					else if (axisValue != 0)
					{
						// Rotate works in local space by default. Example: speedAngle 90, input 1
						// and deltaTime 0.02 turn the part 1.8 degrees.
						part.Rotate (new Vector3 (1, 0, 0), speedAngle * axisValue * Time.deltaTime);
					}
					break;
				case axisOfRotation.axis_y:
					// Same limit-then-rotate steps as the x case, applied to the y component.
					deltaAngleMin = Mathf.DeltaAngle (part.localRotation.eulerAngles.y, minAngle);
					deltaAngleMAX = Mathf.DeltaAngle (part.localRotation.eulerAngles.y, maxAngle);
					if ((axisValue > 0) && isLimited && (deltaAngleMAX < limitCondition) && (deltaAngleMAX > -limitCondition))
					{	
						if (part.localEulerAngles.y != maxAngle)
						{
							part.localEulerAngles = new Vector3 (part.localRotation.eulerAngles.x, maxAngle, part.localRotation.eulerAngles.z);
							if(!PartName.Equals(string.Empty))
							{
								VehicleController.movingPartStates[PartName] = true;
								VehicleController.OnAngleMax.Invoke(PartName, part);
							}
						}
					}
					else if ((axisValue < 0) && isLimited && (deltaAngleMin < limitCondition) && (deltaAngleMin > -limitCondition)) 
					{
						if(part.localEulerAngles.y != minAngle)
						{
							part.localEulerAngles = new Vector3 (part.localRotation.eulerAngles.x, minAngle, part.localRotation.eulerAngles.z); 
							if(!PartName.Equals(string.Empty))
							{
								VehicleController.movingPartStates[PartName] = false;
								VehicleController.OnAngleMin.Invoke(PartName, part);
							}
						}
					}
					else
					{
						part.Rotate (new Vector3 (0, 1, 0), speedAngle  * axisValue * Time.deltaTime);
					}
					break;
				case axisOfRotation.axis_z:
					if (part.localRotation.eulerAngles.z == 0)
					{
						// The z case runs the same limit-then-rotate steps whether or not z
						// currently reads exactly 0.
						deltaAngleMin = Mathf.DeltaAngle (part.localRotation.eulerAngles.z, minAngle);
						deltaAngleMAX = Mathf.DeltaAngle (part.localRotation.eulerAngles.z, maxAngle);
						if ((axisValue > 0) && isLimited && (deltaAngleMAX < limitCondition) && (deltaAngleMAX > -limitCondition))
						{	
							if (part.localEulerAngles.z != maxAngle)
							{
								part.localEulerAngles = new Vector3 (part.localRotation.eulerAngles.x, part.localRotation.eulerAngles.y, maxAngle);
								if(!PartName.Equals(string.Empty))
								{
									VehicleController.movingPartStates[PartName] = true;
									VehicleController.OnAngleMax.Invoke(PartName, part);
								}
							}
						}
						else if ((axisValue < 0) && isLimited && (deltaAngleMin < limitCondition) && (deltaAngleMin > -limitCondition)) 
						{
							if (part.localEulerAngles.z != minAngle)
							{
								part.localEulerAngles = new Vector3 (part.localRotation.eulerAngles.x, part.localRotation.eulerAngles.y, minAngle); 
								if(!PartName.Equals(string.Empty))
								{
									VehicleController.movingPartStates[PartName] = false;
									VehicleController.OnAngleMin.Invoke(PartName, part);
								}
							}
						}
						else
						{
							part.Rotate (new Vector3 (0, 0, 1), speedAngle  * axisValue * Time.deltaTime);
						}
					}
					else
					{
						deltaAngleMin = Mathf.DeltaAngle (part.localRotation.eulerAngles.z, minAngle);
						deltaAngleMAX = Mathf.DeltaAngle (part.localRotation.eulerAngles.z, maxAngle);
						if ((axisValue > 0) && isLimited && (deltaAngleMAX < limitCondition) && (deltaAngleMAX > -limitCondition))
						{	
							if (part.localEulerAngles.z != maxAngle)
							{
								part.localEulerAngles = new Vector3 (part.localRotation.eulerAngles.x, part.localRotation.eulerAngles.y, maxAngle);
								if(!PartName.Equals(string.Empty))
								{
									VehicleController.movingPartStates[PartName] = true;
									VehicleController.OnAngleMax.Invoke(PartName, part);
								}
							}
						}
						else if ((axisValue < 0) && isLimited && (deltaAngleMin < limitCondition) && (deltaAngleMin > -limitCondition)) 
						{
							if (part.localEulerAngles.z != minAngle)
							{
								part.localEulerAngles = new Vector3 (part.localRotation.eulerAngles.x, part.localRotation.eulerAngles.y, minAngle); 
								if(!PartName.Equals(string.Empty))
								{
									VehicleController.movingPartStates[PartName] = false;
									VehicleController.OnAngleMin.Invoke(PartName, part);
								}
							}
						}
						else
						{
							part.Rotate (new Vector3 (0, 0, 1), speedAngle * axisValue * Time.deltaTime);
						}
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Reads the named input axis once per call and passes it on; call it once per frame so the
	/// deltaTime scaling holds.
	/// </summary>
	public void UpdatePart(){
		if (this.InputAxesName == string.Empty) {
			return;
		}

		this.AutoUpdatePart (CnControls.CnInputManager.GetAxis (this.InputAxesName));
	}
}
