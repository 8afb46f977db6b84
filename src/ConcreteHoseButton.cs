/*
 * Click forwards to OnHoseButtonClicked on the PumpController of the player's current car, which
 * is reached through the main controller singleton.
 */
using UnityEngine;

public class ConcreteHoseButton : MonoBehaviour {

	public ConcreteHoseButton()
	{
		
	}
	
	
	
	public void Click()
	{
		Farming.MainController.instance.GetController<Farming.PlayerController>().currentCar.GetComponent<PumpController>().OnHoseButtonClicked();
	}
}
