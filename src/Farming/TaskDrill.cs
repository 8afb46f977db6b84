/*
 * Starts a drilling step: the shared navigation arrow points at the hole, and the hole, its
 * indicator and its drill zone appear.
 */
namespace Farming
{
	public class TaskDrill : Task
	{
		public Hole hole;

		public override void Init()
		{
			NavigationArrow.Instance.targetPos = hole.transform;
			NavigationArrow.Instance.gameObject.SetActive(true);

			repeatAmount = 1;
			
			hole.gameObject.SetActive(true);
			hole.holeIndicator.gameObject.SetActive(true);
			hole.drillZone.gameObject.SetActive(true);
		}
	}
}
