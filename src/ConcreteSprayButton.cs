/*
 * Click forwards to OnConcreteButtonClicked on the PumpController of the player's current car,
 * which is reached through the main controller singleton.
 */
using UnityEngine;

public class ConcreteSprayButton : MonoBehaviour {

	

	public ConcreteSprayButton () {
	
	}


    public void Click()
	{
		Farming.MainController.instance.GetController<Farming.PlayerController>().currentCar.GetComponent<PumpController>().OnConcreteButtonClicked();
	}
}
