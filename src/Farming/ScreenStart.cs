/*
 * A Screen subclass that adds nothing to the Screen base class.
 */
using Farming;
using UnityEngine;

namespace Farming
{
	public class ScreenStart : Screen
	{
	}
}
