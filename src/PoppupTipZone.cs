/*
 * Trigger zone that shows a popup tip for the vehicle or item it belongs to. While the player
 * drives a car, only that car's own colliders set it off; on foot, any collider under a Player
 * does.
 */
using Farming;
using UnityEngine;

public class PoppupTipZone : MonoBehaviour {

    private PlayerController playerController;

    void Start()
    {
        playerController = MainController.instance.GetController<PlayerController>();
    }


    private void OnTriggerEnter(Collider other)
    {
        if (playerController && !other.isTrigger)
        {
            if (playerController.currentCar)
            {
                Vehicle vehicle = other.GetComponentInParent<Vehicle>();
                if (vehicle && playerController.currentCar.GetComponent<Vehicle>() == vehicle)
                {
                    ShowMessage();
                }
            }
            else
            {
                Player player = other.GetComponentInParent<Player>();
                if (player)
                {
                    ShowMessage();
                }
            }
        }
    }

    /// <summary>
    /// The tip is chosen from the zone's own parent PlayerObject, not from what entered; a parent
    /// that is neither Vehicle nor Item shows nothing.
    /// </summary>
    private void ShowMessage()
    {
        PlayerObject playerObject = GetComponentInParent<PlayerObject>();
        if (playerObject is Vehicle)
        {
            MainController.instance.GetController<PoppupTipsController>().ShowTipMessageByType((playerObject as Vehicle).carType);
        }
        else if (playerObject is Item)
        {
            MainController.instance.GetController<PoppupTipsController>().ShowTipMessageByType((playerObject as Item).itemType);
        }
    }
}
