/*
 * A screen that owns a separate map camera; Init turns the camera off, and switchCameraState flips
 * it on or off.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
	public class ScreenMap : Screen
	{
		public Camera mapCamera;
		
		public override void Init(GUIController controller) 
		{
			base.Init(controller);
			mapCamera.gameObject.SetActive(false);
		}

		public void switchCameraState()
		{
			mapCamera.gameObject.SetActive(!mapCamera.gameObject.activeSelf);
		}
	}
}
