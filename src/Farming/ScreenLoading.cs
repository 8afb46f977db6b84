/*
 * A Screen subclass with no members; all of its behaviour comes from Screen.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
	public class ScreenLoading : Screen
	{
	}
}
