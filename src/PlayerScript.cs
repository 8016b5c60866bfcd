/*
 * Handles the player's pickups and trigger zones. Entering a trigger is matched by tag to refill
 * the food or water bar, add stamina or health on the Invector motor, hide or destroy the touched
 * object, play the pickup sound, and show a text image that an invoked method hides again. Several
 * tags also call CompTask on the Canvas TaskCounter, which finishes the level once its count
 * reaches the target. Staying in Water swaps in the swim animator, and leaving restores the
 * original one. Update shows or hides TaskMaterial on some levels from GameManager's haveweapon,
 * which Start resets to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector;

public class PlayerScript : MonoBehaviour {

	public RuntimeAnimatorController SwimController;
	public RuntimeAnimatorController OrgController;
	public Image FoodBar;
	public Image WaterBar;
	public GameObject FoodTextImage, WaterTextImage, HealthTextImage, StaminaTextImage, DummyCam, OrgCam, CampPanel, TaskMaterial;

	// Use this for initialization
	void Start () {
		// Resetting haveweapon on spawn means TaskMaterial starts hidden on the listed levels
		// until something sets it back to 1.
		GameManager.Instance.haveweapon = 0;
	}
	
	// Update is called once per frame
	void Update () {
		print (GameManager.Instance.haveweapon);

		// GetKeyUp fires on release, so holding E adds 20 stamina only once.
		if (Input.GetKeyUp(KeyCode.E))
		{
			print("Energy");
			gameObject.GetComponent<vThirdPersonMotor>().currentStamina += 20;
		}
		// This script only ever sets root motion to true; RockScript and TreeScript also set it to
		// true after their cut sequences.
		if (gameObject.GetComponent<vThirdPersonMotor>().currentStamina <=30)
		{
			gameObject.GetComponent<Animator>().applyRootMotion = true;
			print("Go For Stamina");
		}

		// TaskMaterial is changed only on levels 1, 2, 4 and 7, and only when haveweapon is
		// exactly 1 or 0; any other value leaves it as it was.
		if (GameManager.Instance.haveweapon == 1)
			if (Application.loadedLevel == 1 || Application.loadedLevel == 2 || Application.loadedLevel == 4 || Application.loadedLevel == 7)
				TaskMaterial.SetActive (true);

		if (GameManager.Instance.haveweapon == 0)
			if (Application.loadedLevel == 1 || Application.loadedLevel == 2 || Application.loadedLevel == 4 || Application.loadedLevel == 7)
				TaskMaterial.SetActive (false);
	}

	public void OnTriggerEnter(Collider trig) {

		if(trig.gameObject.tag == "FoodTake")
		{
			print ("Khana Kha");
			GameObject.Find ("InventoryPickSound").GetComponent<AudioSource>().Play();
			FoodTextImage.SetActive(true);
			// Unity clamps fillAmount to 0–1, so a bar at 0.8 ends at 1, not 1.1.
			FoodBar.fillAmount += 0.3f;
			Destroy(trig.gameObject);
			// The image hides one second later; a second pickup within that second queues a second
			// hide call.
			Invoke("DestroyFoodImageText", 1f);
		}
		if (trig.gameObject.tag == "StaminaTake") 
		{
			print ("Honsla Le");
			GameObject.Find ("InventoryPickSound").GetComponent<AudioSource>().Play();
			StaminaTextImage.SetActive(true);
			gameObject.GetComponent<vThirdPersonMotor>().currentStamina += 20;
			Destroy (trig.gameObject);
			Invoke ("DestroyStaminaImageText", 1f);
		}
		if(trig.gameObject.tag == "WaterTake")
		{
			print ("Paani Pee");
			GameObject.Find ("InventoryPickSound").GetComponent<AudioSource>().Play();
			WaterTextImage.SetActive(true);
			WaterBar.fillAmount += 0.3f;
			Destroy(trig.gameObject);
			Invoke("DestroyWaterImageText", 1f);
			// Only on level 3 does drinking water also count as a completed task.
			if(Application.loadedLevel == 3)
			{
				GameObject.Find("Canvas").GetComponent<TaskCounter>().CompTask();
			}
		}
		if (trig.gameObject.tag == "HealthTake") 
		{
			print ("Takat Kha");
			GameObject.Find ("InventoryPickSound").GetComponent<AudioSource>().Play();
			HealthTextImage.SetActive (true);
			gameObject.GetComponent<vThirdPersonMotor>().currentHealth += 20;
			Destroy (trig.gameObject);
			Invoke ("DestroyHealthImageText", 1f);
		}
		// Tree and rock points lose only their collider and map marker so they fire once; the
		// object itself stays in the scene.
		if (trig.gameObject.tag == "TreePoint") {
			trig.gameObject.GetComponent<BoxCollider> ().enabled = false;
			Destroy(trig.gameObject.GetComponent<MapMarker>());
		}
		if (trig.gameObject.tag == "RockPoint") {
			trig.gameObject.GetComponent<SphereCollider> ().enabled = false;
			Destroy(trig.gameObject.GetComponent<MapMarker>());
		}
		if (trig.gameObject.tag == "Cloth") {
			trig.gameObject.GetComponent<Renderer>().enabled = false;
			trig.gameObject.GetComponent<CapsuleCollider>().enabled = false;
			Destroy(trig.gameObject.GetComponent<MapMarker>());
			// Child 0 is destroyed, so a Cloth object must have at least one child or GetChild
			// throws.
			Destroy(trig.gameObject.transform.GetChild(0).gameObject);
			GameObject.Find ("InventoryPickSound").GetComponent<AudioSource>().Play();
			GameObject.Find("Canvas").GetComponent<TaskCounter>().CompTask();
		}
		if (trig.gameObject.tag == "CampPoint") {
			trig.gameObject.GetComponent<Renderer>().enabled = false;
			trig.gameObject.GetComponent<CapsuleCollider>().enabled = false;
			Destroy(trig.gameObject.GetComponent<MapMarker>());
			// The camp panel opens two seconds after entry.
			Invoke("Camp",2f);
		}
		if (trig.gameObject.tag == "CollectMaterial") {
			trig.gameObject.GetComponent<Renderer>().enabled = false;
			trig.gameObject.GetComponent<CapsuleCollider>().enabled = false;
			Destroy(trig.gameObject.GetComponent<MapMarker>());
			Destroy(trig.gameObject.transform.GetChild(0).gameObject);
			GameObject.Find ("InventoryPickSound").GetComponent<AudioSource>().Play();
			GameObject.Find("Canvas").GetComponent<TaskCounter>().CompTask();

		}
	}
	void Camp()
	{
		CampPanel.SetActive (true);
	}
	/// <summary>
	/// OnTriggerStay runs every physics step while overlapping, so the swim controller is
	/// reassigned repeatedly until OnTriggerExit restores OrgController.
	/// </summary>
	public void OnTriggerStay (Collider trig) {
		if (trig.gameObject.tag == "Water") {
			print ("I am In");
			GetComponent<Animator> ().runtimeAnimatorController = SwimController;
		}
	}
	public void OnTriggerExit (Collider trig) {
		if (trig.gameObject.tag == "Water") {
			print ("I am out");
			GetComponent<Animator> ().runtimeAnimatorController = OrgController;
		}
	}
	void DestroyFoodImageText () {
		FoodTextImage.SetActive (false);
	}
	void DestroyWaterImageText () {
		WaterTextImage.SetActive (false);
	}
	void DestroyStaminaImageText () {
		StaminaTextImage.SetActive (false);
	}
	void DestroyHealthImageText () {
		HealthTextImage.SetActive (false);
	}
}
