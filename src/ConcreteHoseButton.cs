using UnityEngine;

public class ConcreteHoseButton : MonoBehaviour {

	public ConcreteHoseButton()
	{
		
	}
	
	
	
	public void Click()
	{
	}
}
