/*
 * Central registry for subsystems. The instance property finds the scene's MainController on first
 * use and caches it. GetController returns the first entry in controllers that is or derives from
 * the requested type, or null if there is none.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Farming
{
    public class MainController : MonoBehaviour
    {
        static MainController _instance;

        public static MainController instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<MainController>();
                }
                return _instance;
            }
        }

        public List<Controller> controllers;

        public void isHaveDepandancies(string[] dependencies)
        {

        }

        public T GetController<T>() where T : Controller
        {
            for (int i = 0; i < controllers.Count; i++)
            {
                // List order decides which controller is returned when several entries match the
                // same base type.
                if (controllers[i] is T)
                {
                    return controllers[i] as T;
                }
            }
            return null;
        }
    }
}
