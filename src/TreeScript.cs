/*
 * Tracks a tree's health as TreeHealth's x scale, which drops 0.1 per treecut call. Once the scale
 * reaches zero, Update starts the fall sequence once. That sequence shows the fallen tree and
 * TreeCam for three seconds, then reactivates OrgCam and counts one task.
 */
using UnityEngine;
using System.Collections;

public class TreeScript : MonoBehaviour {

	private Transform player;
	public GameObject TreeHealth,TreeCam,OrgCam,Treedown;

	int cutStarted;
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(TreeHealth.transform.localScale.x <= 0)
		{
			TreeHealth.transform.localScale = new Vector3 (0,0,0);
			// cutStarted keeps the coroutine from being restarted on later frames.
			if(cutStarted == 0)
			{
				StartCoroutine(waittocut());
				cutStarted = 1;
			}
		}
	}
	public void treecut()//while hit
	{
		TreeHealth.transform.localScale -= new Vector3 (0.1f,0,0);

	}
	IEnumerator waittocut()
	{
		Treedown.SetActive (true);
		gameObject.GetComponent<BoxCollider>().enabled = false;
		gameObject.GetComponent<Renderer>().enabled = false;
		TreeCam.SetActive (true);
		yield return new WaitForSeconds (3);
		OrgCam.SetActive (true);
		// TreeCam is destroyed rather than deactivated, and OrgCam is never turned off before the
		// tree camera is shown.
		Destroy (TreeCam);
		player.GetComponent<Animator> ().applyRootMotion = true;
		GameObject.Find ("Canvas").GetComponent<TaskCounter> ().CompTask ();

	}
}
