/*
 * Plays a three-two-one countdown at one-second steps, shows success, then swaps the logs for the
 * camp and reveals OK. Pressing OK hides the panel, enables the dummy camera and completes the
 * level two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CampScript : MonoBehaviour {
	public GameObject Three,Two,One,Success;
	public GameObject OK;
	public GameObject ThisPanel;
	public GameObject DummyCam;
	public GameObject Logs,Camp;
	void Start () {
		StartCoroutine (camp ());
	}
	IEnumerator camp(){
		yield return new WaitForSeconds (1f);
		Three.SetActive (true);
		yield return new WaitForSeconds (1f);
		Three.SetActive (false);
		Two.SetActive (true);
		yield return new WaitForSeconds (1f);
		Two.SetActive (false);
		One.SetActive (true);
		yield return new WaitForSeconds (1f);
		One.SetActive (false);
		Success.SetActive (true);
		yield return new WaitForSeconds (1f);
	
		Logs.SetActive (false);
		Camp.SetActive (true);
		OK.SetActive (true);

	}
	public void OKBtn(){
		ThisPanel.SetActive (false);
		DummyCam.SetActive (true);
		Invoke ("Complete", 2f);
	}
	void Complete(){
		// Looks up the object named Canvas on each call, so it must exist and carry GameStates.
		GameObject.Find ("Canvas").GetComponent<GameStates> ().LevelComplete ();
	}
}
