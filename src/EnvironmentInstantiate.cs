/*
 * On Awake, spawns the Environment prefab at this object's position and rotation.
 */
using UnityEngine;

public class EnvironmentInstantiate : MonoBehaviour {
public GameObject Environment;
	void Awake () {
		Instantiate (Environment, transform.position, transform.rotation);

		
	}

}
