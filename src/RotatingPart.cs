/*
 * Spins a transform about one local axis while isRotating is true, which TurnOnBlade and
 * TurnOffBlade switch. UpdateBlade turns the part by speed degrees on every call, not scaled by
 * deltaTime, so the spin rate follows how often it is called. CounterClockWise uses the negated
 * axis.
 */
using UnityEngine;

[System.Serializable]
public class RotatingPart
{
	public string bladeName;
	[Header("Blade options")]
	public Transform part;
	public Direction turnDirection = Direction.ClockWise;
	public MovingPart.axisOfRotation axisOfRotation = MovingPart.axisOfRotation.axis_x;
	/// <summary>
	/// Degrees per UpdateBlade call.
	/// </summary>
	public float speed;

	[Header("Blade logic")]
	public bool isRotating;
	public Transform bladeParent;
	public enum Direction{
		ClockWise,
		CounterClockWise
	}

	public void UpdateBlade(){
		if (this.isRotating) {
			switch (this.axisOfRotation) {
			case MovingPart.axisOfRotation.axis_x:
				if (this.turnDirection == Direction.ClockWise) {
					// Example: a speed of 5 called 60 times a second spins the part at 300 degrees
					// per second.
					this.part.Rotate (Vector3.right, this.speed);
				} else {
					this.part.Rotate (Vector3.left, this.speed);
				}
				break;
			case MovingPart.axisOfRotation.axis_y:
				if (this.turnDirection == Direction.ClockWise) {
					this.part.Rotate (Vector3.up, this.speed);
				} else {
					this.part.Rotate (Vector3.down, this.speed);
				}
				break;
			case MovingPart.axisOfRotation.axis_z:
				if (this.turnDirection == Direction.ClockWise) {
					this.part.Rotate (Vector3.forward, this.speed);
				} else {
					this.part.Rotate (Vector3.back, this.speed);
				}
				break;
			}
		}
	}

	public void TurnOnBlade(){
		this.isRotating = true;
	}
	public void TurnOffBlade(){
		this.isRotating = false;
	}
}
