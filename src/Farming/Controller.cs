/*
 * Base class for the subsystems held by MainController. Init stores the MainController instance
 * for later use.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Farming
{
    public class Controller : MonoBehaviour
    {
        public List<string> dependencies;
        private MainController master;

        public virtual void Init()
        {
            master = MainController.instance;
        }
    }
}
