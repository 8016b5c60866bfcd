/*
 * Controls the main menu: scene navigation, the sound toggle, the AdmobAds banner and the no-ads
 * purchase panels. Update polls GameManager.Instance.Sounds every frame to set volume and swap the
 * toggle buttons, so SoundOn and SoundOff only change that value. Yes starts the purchase through
 * IAPManager. IAPManager's callbacks return to PurchasesSuccessfull or PurchasesNotInitialized on
 * the object tagged MainMenu.
 */
using UnityEngine;
using DG.Tweening;
using ChartboostSDK;

public class MainMenu : MonoBehaviour {

	public GameObject buyAds;
	public GameObject yesAds;
	public GameObject noAds;
	public GameObject purchasesButton;
	public GameObject Soundon;
	public GameObject Soundoff;

    /// <summary>
    /// Runs on every enable, so the purchase button follows the ShowAds flag whenever the menu
    /// reappears.
    /// </summary>
    void OnEnable()
    {
        CheckPurchasesButton();
    }

    void CheckPurchasesButton()
    {
        if (PlayerPrefs.GetInt("ShowAds") < 1)
        {
            purchasesButton.SetActive(true);
        }
        else
        {
            purchasesButton.SetActive(false);
        }
    }

	// Use this for initialization
	void Start () {
		
		Time.timeScale = 1f;

		AudioListener.volume = 1f;
        if (PlayerPrefs.GetInt("ShowAds") < 1)
        {
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowBanner();
        }
        else
        {
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().HideBanner();

        }
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{

			Application.Quit();
		}

		if(GameManager.Instance.Sounds ==1)
		{
			AudioListener.volume = 1f;
			// With sound on, the off button is shown, and the reverse in the branch below.
			Soundon.SetActive (false);
			Soundoff.SetActive(true);
		}

		if(GameManager.Instance.Sounds == 0)
		{
			AudioListener.volume = 0f;
			Soundon.SetActive(true);
			Soundoff.SetActive (false);
		}

	}

	public void PlayBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

		Application.LoadLevel("LevelsScene");
	}

	public void RateUs()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.drasara.dinosaur.survival.island.escape.mission");
	}

	public void MoreFun()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Dev+Team");
	}

	public void Exit()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.Quit();
	}

	public void SoundOn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		GameManager.Instance.Sounds = 1;
	}

	public void SoundOff()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		GameManager.Instance.Sounds = 0;
	}

	public void Ok()
	{
		yesAds.SetActive(false);
		noAds.SetActive(false);
		buyAds.SetActive(false);
	}

    public void ShowBuyAds()
    {
        yesAds.SetActive(false);
        noAds.SetActive(false);
        buyAds.SetActive(true);
    }

	public void Yes()
	{
		 // The purchase result is asynchronous; the panels change later when IAPManager calls
		 // back.
		 IAPManager.instance.BuyNoAd();

		yesAds.SetActive(false);
	}


	public void PurchasesNotInitialized()
	{
		yesAds.SetActive(false);
		noAds.SetActive(true);
	}


	public void PurchasesSuccessfull()
	{
        // Called from ProcessPurchase after ShowAds is set to 1, so the banner and purchase button
        // hide at once.
        GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().HideBanner();

        CheckPurchasesButton();

		// yesAds acts as the success panel and noAds as the failure panel.
		yesAds.SetActive(true);
		noAds.SetActive(false);
	}

}
