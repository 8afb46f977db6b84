/*
 * When a collider tagged Cargo leaves this trigger, logs its name and shows the lose screen
 * through the GUI controller.
 */
using UnityEngine;

public class LoseCargo : MonoBehaviour
{
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Cargo"))
        {
            Debug.Log("loseCargo");
            Debug.Log(other.gameObject.name);
            Farming.MainController.instance.GetController<Farming.GUIController>().showScreen<Farming.ScreenLose>();
        }
    }
}
