/*
 * Shows a pick-up button while a collider whose root is tagged Player is inside this trigger.
 * Pressing the button sets GameManager.Instance.haveweapon to 1 and deactivates this object.
 */
using UnityEngine;

public class PickWeapon : MonoBehaviour {
	public GameObject WeaponPickBtn;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider trig)
	{
		if(trig.gameObject.transform.root.tag == "Player")
		{
            
			print("Utha Le");
			WeaponPickBtn.SetActive(true);
		}
	}

	public void OnTriggerExit(Collider trig)
	{
		if(trig.gameObject.transform.root.tag == "Player")
		{
            
			print("Chal Bhaag Ja");
			WeaponPickBtn.SetActive(false);
		}
	}

	public void PickBtn()
	{
		GameManager.Instance.haveweapon = 1;
		WeaponPickBtn.SetActive(false);
		gameObject.SetActive(false);
	}
}
