using UnityEngine;

/// <summary>
/// Purpose : A class to maintain all the gaem related status 
/// whether user on camera 1 or 2, user have win or not,
/// music enable or disable , sound , control are keypad or accelerometer
/// etc.
/// It follows singleton design pattern
/// </summary>
public class GameManager
{

    //Level wise unlock status storage
    public int Level = 1;
    public int LevelUnlock = 1;
    public int haveweapon;
    public int Sounds;
    public int Controls;
    public int Mode;
    public int Vehicle;
    public string collisionObj = "random";
    public bool race;
    public bool SoundOnIdle;
    public bool Gamewin;
    public bool isSeatBeltOn;
    public bool isEngineOn;
    public int currentCamera;
    public Camera camera;
    public float steerAngle;
    public int timerTime;
    public int mainMenuAdsCounter; //level counter ad counter use for banner ad display checking.. for main menu
    public int finalSceneAdsCounter; //level counter ad counter use for banner ad display checking.. for Congratulations/gameover manager
    public int currentLevel = 1;
    public int numBoxes;


    public int SelSceneAdsCounter; //level counter ad counter use for banner ad display checking.. for level selector
    public int MainSceneAdsCounter; //level counter ad counter use for banner ad display checking.. for main manu
    public bool isNextLevelLoaded;
    public bool IsFirstTime = false;
    public int selectedTrack = 1;
    public bool IsFirstTimeADMob = false;
    public bool isTheifCaught = false;
    public int selectedMode = 2;
    public int selectedCar = 1;
    public bool isReqProduct = false;
    public int chartboostCounter;
    public bool isChartBoostEnable;
    public int score;
    public bool isbreakenable = true;
    public bool helpEnable = true;
    GameObject gameSound;
    public GameObject SpeedText;
    public bool donate;
    public int addCounter;
    public bool restoreButtonClicked;
    public bool pauseStatus;
    public string Addstatus;
    public bool gameoverStatus;
    public bool startTimer;
    public bool countingStatus;
    public bool DialogEnable;
    //singleton start
    private static GameManager instance;

    /// <summary>
    /// Private so Instance is the only way to get the shared object.
    /// </summary>
    private GameManager() { }

    public static GameManager Instance
    {
        get
        {
            // Created on first access and held in a static field, so values outlive scene loads
            // and reset only when the app restarts.
            if (instance == null)
            {

                instance = new GameManager();

            }
            return instance;
        }
    }

    public void remove_ads()
    {
    }


}
