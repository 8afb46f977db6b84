using UnityEngine;

public class ConcreteSprayButton : MonoBehaviour {

	

	public ConcreteSprayButton () {
	
	}


    public void Click()
	{
	}
}
