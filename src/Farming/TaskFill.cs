/*
 * Starts a fill step by initialising the assigned fill container.
 */
using UnityEngine;

namespace Farming
{
    public class TaskFill : Task
    {

        public FillContainer container;
        public override void Init()
        {
			container.Init ();
            repeatAmount = 1;
        }
    }
}
