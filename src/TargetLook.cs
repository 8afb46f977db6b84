/*
 * Turns this object to face target every frame.
 */
using UnityEngine;

public class TargetLook : MonoBehaviour {

    public  Transform target;

    void Start () {
        
        
    }
	
	void Update () {
        this.transform.LookAt(target);
    }
}
