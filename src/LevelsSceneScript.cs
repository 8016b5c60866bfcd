/*
 * Runs the level-select screen. Start sets the AdmobAds banner by ShowAds, resets time and volume,
 * and unlocks buttons up to the saved opl progress. Each LevelN button stores its number in lev
 * and shows the loading panel. Five seconds later, Levels loads the build index equal to lev. Back
 * uses the same delay before returning to the main menu, first showing a rotating interstitial.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using ChartboostSDK;
using Object = UnityEngine.Object;


public class LevelsSceneScript : MonoBehaviour {

	public GameObject[] levels;
	public GameObject Loading;
    /// <summary>
    /// Static, so its rotation position lasts across scene loads. It is separate from
    /// GamePlayButtons.Counter, so the two screens rotate independently.
    /// </summary>
    public static int Counter=0;
    /// <summary>
    /// Read only when the delayed Invoke fires, so a later press within the 5 seconds changes which
    /// scene a pending call loads.
    /// </summary>
    int lev;
	// Use this for initialization
	void Start () {

        if (PlayerPrefs.GetInt("ShowAds") < 1)
        {
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowBanner();
        }
        else
        {
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().HideBanner();

        }

        Time.timeScale = 1f;

		AudioListener.volume = 1f;

		int passed = PlayerPrefs.GetInt("opl");
		// Unlocks elements 0 through opl inclusive. With opl = 3, elements 0 to 3 open; a fresh
		// install reads 0 and opens only element 0.
		for(int i = 0; i<=passed; i++)
		{
			levels[i].GetComponent<Button>().interactable = true;
		    // Each level button needs a child named Lock with an Image, and hiding that image
		    // marks the button as open.
		    levels[i].transform.FindChild("Lock").GetComponent<Image>().enabled = false;

		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.R))
		{
			// Clears every saved preference, including opl progress and the ShowAds flag.
			PlayerPrefs.DeleteAll ();
		}

		if(GameManager.Instance.Sounds ==1)
		{
			AudioListener.volume = 1f;
		}
		if(GameManager.Instance.Sounds == 0)
		{
			AudioListener.volume = 0f;
		}


		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
	}

	public void Level1()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
        lev = 1;
        Loading.SetActive(true);

        Invoke("Levels", 5f);
	}

	public void Level2()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		lev = 2;
        Loading.SetActive(true);

        Invoke("Levels", 5f);

	}

	public void Level3()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		lev = 3;
        Loading.SetActive(true);

        Invoke("Levels", 5f);
	}

	public void Level4()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		lev = 4;
        Loading.SetActive(true);

        Invoke("Levels", 5f);

	}

	public void Level5()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		lev = 5;
        Loading.SetActive(true);

        Invoke("Levels", 5f);

	}

	public void Level6()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		lev = 6;
        Loading.SetActive(true);

        Invoke("Levels", 5f);

	}

	public void Level7()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		lev = 7;
        Loading.SetActive(true);

        Invoke("Levels", 5f);

	}

	public void Level8()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		lev = 8;
        Loading.SetActive(true);

        Invoke("Levels", 5f);

	}

	public void Level9()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		lev = 9;
        Loading.SetActive(true);

        Invoke("Levels", 5f);

	}
	public void Level10()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		lev = 10;
        Loading.SetActive(true);

        Invoke("Levels", 5f);

	}

	void Levels()
	{
		// Only the branch matching lev runs, and values outside 1–10 load nothing.
		if(lev==1)
		{
			Application.LoadLevel(1);
		}
		if(lev==2)
		{
			Application.LoadLevel(2);
		}
		if(lev==3)
		{
			Application.LoadLevel(3);
		}
		if(lev==4)
		{
			Application.LoadLevel(4);
		}
		if(lev==5)
		{
			Application.LoadLevel(5);
		}
		if(lev==6)
		{
			Application.LoadLevel(6);
		}
		if(lev==7)
		{
			Application.LoadLevel(7);
		}
		if(lev==8)
		{
			Application.LoadLevel(8);
		}
		if(lev==9)
		{
			Application.LoadLevel(9);
		}
		if(lev==10)
		{
			Application.LoadLevel(10);
		}
	}
	

	public void Back()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Loading.SetActive(true);

        Invoke("BackFunction", 5f);
	}

    void BackFunction()
    {
        // The ad decision is made when the delayed call fires, not at the button press.
        if (PlayerPrefs.GetInt("ShowAds") < 1)
        {
            AdsCall();
        }

        Application.LoadLevel("MainMenu");
    }

    void AdsCall()
    {

        // Same rotation as the in-level buttons: Unity Ads when ready, then AdmobAds, then
        // Chartboost, either showing or caching an interstitial.
        if (Counter == 0)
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
