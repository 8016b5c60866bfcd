/*
 * Makes an enemy chase and attack the player using a NavMeshAgent and Animator. Within distance it
 * starts running and re-targets the player every frame. Within attackDistance it stops, faces the
 * player and drains the player's health. Once health falls below 1 it plays the dead trigger and
 * untags itself. It then disables its own component, collider and agent, and reports a finished
 * task to the Canvas TaskCounter.
 */
using UnityEngine;
using Invector;

public class LionControlle : MonoBehaviour {

	private GameObject player;
	private Vector3 playerPosition;
	Animator anim;

	public float attackDistance = 2f;
	public string walkORrun;
	private bool caniWalk;
	public int distance;
	
	private NavMeshAgent nav;
	public int health;
	private bool healthCheck;
	private bool animCheck;
    private bool animCheck2;
	/// <summary>
	/// Damage per second: ReducePlayerHealth scales it by Time.deltaTime on each attacking frame,
	/// so 10 removes about 10 health per second of contact.
	/// </summary>
	public float doDamage;
	public bool showObj;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		nav = GetComponent<NavMeshAgent>();
		player = GameObject.FindGameObjectWithTag("Player"); 

		healthCheck = caniWalk = false;
        animCheck2 = animCheck = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		playerPosition = player.transform.position;


        // caniWalk stops this block from re-running while already chasing. After an attack clears
        // it, the lion starts running again if the player is still within distance.
        if (Vector3.Distance(playerPosition, transform.position) < distance && caniWalk == false && animCheck2==false)
        {
             // The first approach opens the objective panel after 1 second. Clearing showObj keeps
             // that to a single time.
             if (showObj)
             {
                showObj = false;
                Invoke("ShowObjective", 1f);
             }


            anim.SetBool("run", true);
            anim.SetBool("attack", false);
            caniWalk = true;
        }
        if (caniWalk)
        {
           
            nav.Resume();
            nav.SetDestination(player.transform.position);

        }
			
		if(Vector3.Distance(playerPosition , transform.position) < attackDistance && animCheck == false)
		{
			 anim.SetBool ("run", false);
			 anim.SetBool ("attack", true);
			 transform.LookAt(player.transform.position);
			 nav.Stop();
			 caniWalk = false;
			ReducePlayerHealth();
		}

		if(health < 1)
		{
			animCheck = true;
            caniWalk = false;
			healthCheck =true;
			anim.SetBool("run", false);
			anim.SetBool ("attack", false);
            anim.SetTrigger("dead");
            gameObject.tag = "Untagged";
			

			// Disabling this component stops Update, so the death branch and CompTask run a single
			// time.
			GetComponent<LionControlle>().enabled = false;
		
			GetComponent<SphereCollider>().enabled = false;
			
				GetComponent<NavMeshAgent>().enabled = false;
                
                GameObject.Find("Canvas").GetComponent<TaskCounter>().CompTask();

		}
	}



    void GameWin()
    {
        gameObject.tag = "Untagged";
    }

    void Method()
    {
        GameObject.Find("Canvas").GetComponent<GameStates>().LevelFail();
    }

    void ShowObjective()
    {
        GameObject.Find("Canvas").GetComponent<GamePlayButtons>().ObjectivePanel.SetActive(true);
    }

	public void ReduceHealth()
	{
		health -=20;
	}

	public void ReducePlayerHealth()
	{
		if(player.GetComponent<vThirdPersonMotor>() != null)
		{
            player.GetComponent<vThirdPersonMotor>().currentHealth -= doDamage * Time.deltaTime;

		}
	}
}
