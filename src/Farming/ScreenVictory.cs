/*
 * A Screen subclass that only exposes a NextButton reference and wires no behaviour itself.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
	public class ScreenVictory : Screen
	{
		public Button NextButton;
	}
}
