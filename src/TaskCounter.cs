using UnityEngine;

public class TaskCounter : MonoBehaviour {

	public int TasksToBe;
	public int TasksCompleted;
	public GameObject SecondTask;
	public GameObject ThirdTask;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once reached, Complete is queued once and the counter turns itself off.
		if(TasksCompleted >= TasksToBe)
		{
			Invoke("Complete",1f);
			enabled = false;
		}
		// Tasks are revealed when the count is exactly 1, or 2 in level 9. Nothing here hides them
		// again.
		if(Application.loadedLevel == 4 || Application.loadedLevel == 5 || Application.loadedLevel == 9)
		{
			if(TasksCompleted == 1)
			{
				SecondTask.SetActive(true);
			}
		}
		if (Application.loadedLevel == 9) {
			if(TasksCompleted == 2)
			{
				ThirdTask.SetActive(true);
			}

		}
	}
	void Complete()
	{
		GameObject.Find ("Canvas").GetComponent<GameStates> ().LevelComplete ();
	}
	/// <summary>
	/// Called by pickups, rocks and trees; each call counts one task.
	/// </summary>
	public void CompTask()
	{
		TasksCompleted++;
	}
}
