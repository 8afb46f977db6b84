/*
 * Each frame it reads one local Euler angle of TrackPart. While that angle is within 0.01 degrees
 * of allowedAngle, it enables the attached Button at full opacity. Otherwise it disables the
 * Button and lowers the Image alpha to 0.4.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckChangeRegimeButton : MonoBehaviour {

	public enum axies{Axies_x, Axies_y, Axies_z};
	public Transform TrackPart; 
	public float allowedAngle;
	public axies checkAxies;

	private float currentAngle;

	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update()
	{
		switch (checkAxies) {
		case axies.Axies_x:
			currentAngle = TrackPart.localEulerAngles.x;
			break;
		case axies.Axies_y:
			currentAngle = TrackPart.localEulerAngles.y;
			break;
		case axies.Axies_z:
			currentAngle = TrackPart.localEulerAngles.z;
			break;
		}
			
		// DeltaAngle handles wraparound. For example, 359.995 against an allowedAngle of 0 gives a
		// difference of 0.005, so the button is enabled.
		if (Mathf.Abs(Mathf.DeltaAngle(currentAngle, allowedAngle)) < 0.01f) 
		{
			GetComponent<Button>().interactable = true;
			// Only alpha changes. The r, g and b values are copied from the current color.
			GetComponent<Image> ().color = new Color (GetComponent<Image> ().color.r, GetComponent<Image> ().color.g, GetComponent<Image> ().color.b, 1f);
		}
		else
		{
			GetComponent<Button>().interactable = false;
			GetComponent<Image> ().color = new Color (GetComponent<Image> ().color.r, GetComponent<Image> ().color.g, GetComponent<Image> ().color.b, 0.4f);
		}
	}
}
