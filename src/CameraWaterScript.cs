using UnityEngine;

public class CameraWaterScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// rotation.x is the quaternion x component, not an angle; this logs every frame while it
		// stays at or below zero.
		if (gameObject.transform.rotation.x <= 0) {
			print ("Neeli Screen");
		} 
	}
}
