/*
 * Shows the win or fail panel once per scene. Progress is saved as the highest completed build
 * index in the opl preference, which the level-select screen reads.
 */
using UnityEngine;
using System.Collections;

public class GameStates : MonoBehaviour {

	public GameObject LevelCompPanel;
	public GameObject LevelFailPanel;
	int completed = 0;
	int failed = 0;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void LevelComplete()
	{
		StartCoroutine(Waittocomplete());
	}

	public void LevelFail()
	{
		// failed stays 1 after the first call, so repeated fail events show the panel and vibrate
		// only once.
		if(failed==0)
		{
		LevelFailPanel.SetActive(true);
		Handheld.Vibrate();
		AudioListener.volume = 0f;
		}
		failed = 1;
	}

	/// <summary>
	/// The panel appears on every call, but the opl update runs once. For example, build index 3
	/// with opl 2 stores 3.
	/// </summary>
	IEnumerator Waittocomplete()
	{
		yield return new WaitForSeconds(2f);
		GameObject.FindWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
		LevelCompPanel.SetActive(true);
		AudioListener.volume = 0f;
		if(completed==0)
		{
			Handheld.Vibrate();
			if((Application.loadedLevelName != "Level10") && (PlayerPrefs.GetInt("opl")<Application.loadedLevel))
			{
				PlayerPrefs.SetInt("opl",Application.loadedLevel);
			}
			completed = 1;
		}
	}
}
