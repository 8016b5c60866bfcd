using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameManager.Instance.Sounds = 1;
		StartCoroutine (wait());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Loads the scene by name, so "MainMenu" must be in the build's scene list.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForSeconds (3);
		Application.LoadLevel ("MainMenu");
	}
}
