/*
 * Moves the player, whether driving or on foot, to the nearest configured restore point and stops
 * its motion.
 */
using UnityEngine;
using Farming;

public class RestoreController : Farming.Controller {

    public Transform[] restorePoints;
    public void Restore()
    {
        ConcreteRestore();
    }

    void ConcreteRestore()
    {
        Transform playerTransform;
        if (MainController.instance.GetController<PlayerController>().currentCar)
        {
            playerTransform = MainController.instance.GetController<PlayerController>().currentCar.transform;
        }
        else
        {
            playerTransform = MainController.instance.GetController<PlayerController>().player_walking.transform;
        }

        float distance = 9999999f;
        int index = -1;
        for (int i = 0; i < restorePoints.Length; i++)
        {
            // Squared distance ranks points the same as true distance without a square root;
            // because the comparison is strict, a tie keeps the earlier point.
            float currDistance = (restorePoints[i].position - playerTransform.position).sqrMagnitude;
            if (currDistance < distance)
            {
                distance = currDistance;
                index = i;
            }
        }
        playerTransform.position = restorePoints[index].position;
        playerTransform.rotation = restorePoints[index].rotation;

        // Zeroing velocity stops the body from carrying its old momentum away from the point; the
        // transform needs a Rigidbody.
        playerTransform.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
