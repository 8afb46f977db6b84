/*
 * Points an arrow at targetPos every frame. Instance finds the scene's arrow on first use and
 * caches it, and StartArrow and OffArrow set the target and the visibility together.
 */
using Farming;
using UnityEngine;

public class NavigationArrow : Controller
{
    # region Singleton
    private static NavigationArrow _instance;
    public Transform targetPos;
    public static NavigationArrow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = MainController.instance.GetController<NavigationArrow>();
            }
            return _instance;
        }
    }
    #endregion


    public void StartArrow(Transform target)
    {
        targetPos = target;
        gameObject.SetActive(true);
    }

    public void OffArrow()
    {
        targetPos = null;
        gameObject.SetActive(false);
    }
    void Update()
    {
		if (targetPos!=null)
        {
			transform.LookAt(targetPos);
            // The rotation keeps only the yaw toward the target, with a fixed -25 degree pitch and
            // no roll.
            transform.rotation = Quaternion.Euler(-25, transform.eulerAngles.y, 0);
        }
    }
}
