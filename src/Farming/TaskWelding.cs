/*
 * Starts a welding step by activating the assigned welding zone.
 */
using UnityEngine;
namespace Farming
{
	public class TaskWelding : Task
	{
		public WeldingZone zone;

		public override void Init ()
		{
			zone.gameObject.SetActive (true);
			repeatAmount = 1;
		}
	}
}
