/*
 * Tracks a rock's health as RockHealth's x scale, which each hit shrinks. Once the scale reaches
 * zero, Update starts the break sequence once. The sequence swaps in the broken rock, shows
 * RockCam for three seconds, then restores OrgCam and counts one task.
 */
using UnityEngine;
using System.Collections;

public class RockScript : MonoBehaviour {

	private Transform player;
	public GameObject RockHealth,RockCam,OrgCam,RockBreak;

	int cutStarted;
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(RockHealth.transform.localScale.x <= 0)
		{
			RockHealth.transform.localScale = new Vector3 (0,0,0);
			// cutStarted keeps Update from starting the coroutine again every frame after the
			// scale hits zero.
			if(cutStarted == 0)
			{
				StartCoroutine(waittocut());
				cutStarted = 1;
			}
		}
	}
	public void rockcut()//while hit
	{
		// From an x scale of 1, hits leave 0.6, 0.2 and then -0.2, so the third hit triggers the
		// break.
		RockHealth.transform.localScale -= new Vector3 (0.4f,0,0);

	}
	IEnumerator waittocut()
	{
		RockBreak.SetActive (true);
		gameObject.GetComponent<MeshCollider>().enabled = false;
		gameObject.GetComponent<Renderer>().enabled = false;
		OrgCam.SetActive (false);
		RockCam.SetActive (true);
		yield return new WaitForSeconds (3);
		RockCam.SetActive (false);
		OrgCam.SetActive (true);
		player.GetComponent<Animator> ().applyRootMotion = true;
		GameObject.Find ("Canvas").GetComponent<TaskCounter> ().CompTask ();

	}
}
