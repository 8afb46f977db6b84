/*
 * Moves each transform in parts back and forth along one local axis between minPos and maxPos
 * while the input is at 0.5 or more. Each part has its own direction flag in isUps, so Init must
 * run before AutoUpdatePart to size that array to parts. Reaching maxPos turns a part back and
 * raises OnPositionMax with movingPartStates[PartName] set to false. Reaching minPos turns it
 * forward again and raises OnPositionMin with the state set to true. Both happen only when
 * PartName is not empty.
 */
using System;
using UnityEngine;

[Serializable]
public class PinpongMovingPart
{
	public enum axisOfMove
	{
		axis_x,
		axis_y,
		axis_z
	}
	[Header("Part Options")]
	public Transform[] parts;

	/// <summary>
	/// Units per second along the chosen axis.
	/// </summary>
	public float speed;
	public axisOfMove current_axis = axisOfMove.axis_x;

	[Header("Limit options")]
	public float minPos = 0;

	public float maxPos;

	[Header("Input options")]
	public string InputAxesName;


	[Header("Action options")]
	public string PartName;

	private float axisValue;
	/// <summary>
	/// The parts isUp flags.
	/// </summary>
	private bool[] isUps;

	/// <summary>
	/// Init parts.
	/// </summary>
	public void Init()
	{
		// A new array is all false, so every part starts moving toward maxPos; calling Init again
		// resets every direction.
		this.isUps = new bool[this.parts.Length];
	}
	/// <summary>
	/// Process input each update.
	/// </summary>
	/// <param name="virtualInputValue">Virtual input value.</param>
	public void AutoUpdatePart(float virtualInputValue)
	{
		this.axisValue = virtualInputValue;
		float axisFactor = 0.5f;
		// Only input of 0.5 or more moves the parts. Negative input is ignored, so it cannot
		// reverse a part's direction.
		if (this.axisValue >= 0) {
			if ((this.axisValue >= axisFactor) || (this.axisValue <= -axisFactor)) {
				for (int i = 0; i < this.parts.Length;i++) {
					Vector3 partPosition = this.parts [i].localPosition;
					float axisPosition = 0f;
				
					switch (this.current_axis) {
					case axisOfMove.axis_x:
						axisPosition = partPosition.x;
						break;
					case axisOfMove.axis_y:
						axisPosition = partPosition.y;
						break;
					case axisOfMove.axis_z:
						axisPosition = partPosition.z;
						break;
					}
					// A true flag means the part is moving toward minPos.
					if (this.isUps [i]) {
						// The position is not clamped. Example: with minPos 0, a part at 0.01 and
						// a step of 0.05 ends at -0.04, its flag flips, and on the next frame it
						// moves back up.
						axisPosition -= this.speed * Time.deltaTime;
						if (axisPosition <= this.minPos) {
							this.isUps [i] = false;
							if(!PartName.Equals(string.Empty))
							{
								VehicleController.movingPartStates[PartName] = true;
								VehicleController.OnPositionMin.Invoke(PartName, this.parts[i]);
							}
						}

					} else {
						axisPosition += this.speed * Time.deltaTime;
						if (axisPosition >= this.maxPos) {
							this.isUps [i] = true;
							if(!PartName.Equals(string.Empty))
							{
								VehicleController.movingPartStates[PartName] = false;
								VehicleController.OnPositionMax.Invoke(PartName, this.parts[i]);
							}
						}
					}

					switch (this.current_axis) {
					case axisOfMove.axis_x:
						partPosition.x = axisPosition;
						break;
					case axisOfMove.axis_y:
						partPosition.y = axisPosition;
						break;
					case axisOfMove.axis_z:
						partPosition.z = axisPosition;
						break;
					}
					// localPosition returns a copy, so the edited vector has to be written back.
					this.parts [i].localPosition = partPosition;
				}
			}
		}
	}

	public void UpdatePart(){
		if (this.InputAxesName == string.Empty) {
			return;
		}
		this.AutoUpdatePart (CnControls.CnInputManager.GetAxis (this.InputAxesName));
	}
}
