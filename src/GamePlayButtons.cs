/*
 * Drives the in-level objective, pause and exit buttons through Time.timeScale, the global
 * AudioListener volume and the player's vThirdPersonController. Start freezes time behind the
 * objective panel, and OKBtn releases it. In scenes 6 and 10 that freeze waits for a five-second
 * camera delay. Pausing disables the controller and mutes audio, and resuming restores both from
 * GameManager.Instance.Sounds. Leaving a level shows one interstitial while the ShowAds preference
 * is below 1, rotating through three ad networks via the static Counter.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using DG.Tweening;
using ChartboostSDK;
using Invector.CharacterController;

public class GamePlayButtons : MonoBehaviour {


	public GameObject ObjectivePanel;
	public GameObject PausePanel;
	public GameObject CamDummy;
	public GameObject CampPointTen;
    /// <summary>
    /// Static, so the rotation position survives scene loads. 0 shows Unity Ads, 1 AdmobAds and 2
    /// Chartboost, then it wraps back to 0.
    /// </summary>
    static int Counter = 0;
	// Use this for initialization
	void Awake () {
		// Volume starts on, and only Sounds values 0 and 1 change it.
		AudioListener.volume = 1f;
		if(GameManager.Instance.Sounds == 0)
		{
			AudioListener.volume = 0f;
		}
		if(GameManager.Instance.Sounds == 1)
		{
			AudioListener.volume = 1f;
		}
	}

	void Start()
	{
		// These scenes open with a camera intro first. CamDel hides it, then freezes time and
		// opens the objective 5 seconds later.
		if(Application.loadedLevel==6 || Application.loadedLevel==10)
		{
			Invoke("CamDel",5f);
		}
		else
		{
			Time.timeScale = 0f;
			ObjectivePanel.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PauseBtn()
	{
		StartCoroutine(waitpause());
	}

	public void ResumeBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Time.timeScale = 1f;
		GameObject.FindGameObjectWithTag("Player").GetComponent<vThirdPersonController>().enabled = true;
		// Reading Sounds here undoes the mute that waitpause applied.
		if(GameManager.Instance.Sounds == 0)
		{
			AudioListener.volume = 0f;
		}
		if(GameManager.Instance.Sounds == 1)
		{
			AudioListener.volume = 1f;
		}
		PausePanel.SetActive(false);
	}

	public void NextBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Time.timeScale = 1f;

        // ShowAds becomes 1 after the no-ads purchase. An unset key reads as 0, so ads show by
        // default.
        if (PlayerPrefs.GetInt("ShowAds") < 1)
        {
            AdsCall();
        }

		Application.LoadLevel("LevelsScene");
	}

	public void ReplayBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        if (PlayerPrefs.GetInt("ShowAds") < 1)
        {
            AdsCall();
        }


		Application.LoadLevel("LevelsScene");
		Time.timeScale = 1f;
	}

	public void MainMenuBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

        if (PlayerPrefs.GetInt("ShowAds") < 1)
        {
            AdsCall();
        }
        Time.timeScale = 1f;
		
		Application.LoadLevel("MainMenu");
	}

	public void OKBtn()
	{
		Time.timeScale = 1f;

        ObjectivePanel.SetActive(false);

        if (Application.loadedLevel == 10)
        {
            CampPointTen.SetActive(false);
        }

        // Gameplay music starts only once the objective is dismissed.
        GameObject.Find("GameplaySound").GetComponent<AudioSource>().Play();
	}


	IEnumerator waitpause()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		// The 0.2 s wait runs in scaled time, before time is stopped, so the button sound can play
		// before volume drops to 0.
		yield return new WaitForSeconds(0.2f);
		GameObject.FindGameObjectWithTag("Player").GetComponent<vThirdPersonController>().enabled = false;
		AudioListener.volume = 0f;
		PausePanel.SetActive(true);
	}

	void CamDel()
	{
		CamDummy.SetActive(false);
		Time.timeScale = 0f;
		ObjectivePanel.SetActive(true);
	}

    void AdsCall()
    {

        // Each call moves the rotation on even when nothing is shown. Unity Ads is skipped if not
        // ready, and a missing Chartboost interstitial is only cached for a later turn.
        if(Counter==0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            Counter++;
        }

        else if (Counter == 1)
        {
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
            Counter++;
        }

        else if (Counter == 2)
        {
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
            }
            else
            {
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
            Counter = 0;
        }


    }

}
