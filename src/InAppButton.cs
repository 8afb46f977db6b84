/*
 * Makes the Button on the same GameObject open ScreenInApp, adding the click listener in Awake.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class InAppButton : MonoBehaviour {

	void Awake()
	{
		this.GetComponent<Button>().onClick.AddListener(OnClick);
	}

	public void OnClick () {
		MainController.instance.GetController<GUIController>().showScreen<ScreenInApp>();
	}
}
