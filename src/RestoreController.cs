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
        Transform carPosition;
        if (MainController.instance.GetController<PlayerController>().currentCar)
        {
            carPosition = MainController.instance.GetController<PlayerController>().currentCar.transform;
        }
        else
        {
            carPosition = MainController.instance.GetController<PlayerController>().player_walking.transform;
        }

        float distance = 9999999f;
        int index = -1;
        for (int i = 0; i < restorePoints.Length; i++)
        {
            float currDistance = (restorePoints[i].position - carPosition.position).sqrMagnitude;
            if (currDistance < distance)
            {
                distance = currDistance;
                index = i;
            }
        }
        carPosition.position = restorePoints[index].position;
        carPosition.rotation = restorePoints[index].rotation;

        carPosition.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
