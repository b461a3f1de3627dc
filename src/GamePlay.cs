/*
 * Builds and runs one race. Start resets the HUD, reads the chosen level and car from PlayerPrefs,
 * switches on the matching level object, and places the chosen car on the object tagged
 * "SpawnPoint" before handing it to RacingTrack. Every frame advances the HH:MM:SS race clock.
 * Other code fills the HUD through the internal setters and ends the race through GameIsOver.
 * Pausing sets Time.timeScale to 0, which also stops the clock, and every exit restores it to 1
 * before leaving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GamePlay : MonoBehaviour {
    public GameObject Loading;
    public GameObject PauseScreen;
    public GameObject[] Levels;
    public GameObject[] PlayerCarsPrefabs;
    private GameObject CarClone;


    public Text TextTime;
    public Text TextLaps;
    public Text TextCheckPoints;
    public Text TextPosition;
    public Text TextProgress;


    private int UnLockedLevelID;

    public float LoadingTime = 2;
    public int LevelID = 1;
    public string TimeString = string.Empty;

    /// <summary>
    /// Minutes and Hours only ever hold whole numbers; Seconds keeps the fraction of the current
    /// minute.
    /// </summary>
    private float Seconds, Minutes, Hours;


    /// <summary>
    /// 1-based car number, used as index CurrentCar - 1 into PlayerCarsPrefabs.
    /// </summary>
    private int CurrentCar = 1;


    // Use this for initialization
    void Start() {
        TextTime.text = "00:00:00";
        TextLaps.text = "0/4";
        TextCheckPoints.text = string.Empty;
        TextPosition.text = "1/6";
        TextProgress.text = "0%";

        UnLockedLevelID = PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 1);
        LevelID = PlayerPrefs.GetInt(Constants.LEVELID, 1);
        CurrentCar = PlayerPrefs.GetInt(Constants.PLAYERCARID, 1);
        print("LEVEL, UnLockedLevelID, Theme, CurrentCar  " + LevelID + ", " + UnLockedLevelID + ", " + CurrentCar);

        SpawnLevel();

    }

    // Update is called once per frame
    void Update() {
        TimerController();


    }

    public void BtnClick_Pause() {
        // With timeScale at 0, Time.deltaTime is 0, so the race clock and scaled movement stop
        // until Resume.
        Time.timeScale = 0;
        PauseScreen.SetActive(true);

        // The ad order here is Unity, Admob, Chartboost; only the first available one is shown.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if (MyAds.Instance.IsUnityInterstitalAvailable()) {
                MyAds.instance.UnityInterstitial();
            } else if (MyAds.instance.IsAdmobInterstitalAvailable()) {
                MyAds.instance.AdmobInterstitial();
            } else if (MyAds.instance.IsChartBoostInterstitialAvailable()) {
                MyAds.instance.ChartboostInterstitial();
            }
        }

    }
    public void BtnClick_Resume() {
        Time.timeScale = 1;
        PauseScreen.SetActive(false);
    }
    public void BtnClick_Replay() {
        // Time.timeScale stays in force across scene loads, so leaving from the pause screen
        // without this reset would start the next scene frozen.
        Time.timeScale = 1;
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if (MyAds.instance.IsChartBoostInterstitialAvailable()) {
                MyAds.instance.ChartboostInterstitial();
            } else if (MyAds.instance.IsAdmobInterstitalAvailable()) {
                MyAds.instance.AdmobInterstitial();
            } else if (MyAds.Instance.IsUnityInterstitalAvailable()) {
                MyAds.instance.UnityInterstitial();
            }
        }

        // LoadMainAsync reloads the "GamePlay" scene, restarting the same level with the same car.
        StartCoroutine(LoadMainAsync());
    }
    public void BtnClick_Home() {
        Time.timeScale = 1;
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if (MyAds.instance.IsAdmobInterstitalAvailable()) {
                MyAds.instance.AdmobInterstitial();
            } else if (MyAds.Instance.IsUnityInterstitalAvailable()) {
                MyAds.instance.UnityInterstitial();
            } else if (MyAds.instance.IsChartBoostInterstitialAvailable()) {
                MyAds.instance.ChartboostInterstitial();
            }
        }

        StartCoroutine(LoadHomeAsync());
    }

    void SpawnLevel() {
        int LevelID = PlayerPrefs.GetInt(Constants.LEVELID, 1);
        // LEVELID is 1-based, so level 1 turns on Levels[0]; the value must lie between 1 and
        // Levels.Length or indexing throws.
        this.Levels[LevelID - 1].gameObject.SetActive(true);

        SpawnCar();

    }

    void SpawnCar() {
        // The array element itself is moved and switched on; no copy is instantiated.
        CarClone = PlayerCarsPrefabs[CurrentCar - 1];
        GameObject SpawnPoint = GameObject.FindGameObjectWithTag("SpawnPoint");
        CarClone.transform.position = SpawnPoint.transform.position;
        CarClone.transform.rotation = SpawnPoint.transform.rotation;
        // RacingTrack receives the car before it is activated.
        FindObjectOfType<RacingTrack>().SetPlayerCar(CarClone);
        CarClone.SetActive(true);
    }

    /// <summary>
    /// Results are read in the GameOver scene from the GameVariables object, so they have to be set
    /// there before this call.
    /// </summary>
    internal void GameIsOver() {
        SceneManager.LoadScene("GameOver");
    }

    internal void SetCheckPoint(string value) {
        TextCheckPoints.text = value;
    }
    internal void SetLaps(string value) {
        TextLaps.text = value;
    }

    internal void SetPosition(string value) {
        TextPosition.text = value;
    }

    internal void SetProgress(string value) {
        TextProgress.text = value;
    }

    private void TimerController() {
        // Time.deltaTime is scaled, so the clock counts only unpaused time.
        Seconds += Time.deltaTime;
        // On rollover Seconds is set to 0 rather than reduced by 60, so a frame that jumps to 60.3
        // drops the extra 0.3 seconds.
        if (Seconds >= 60) {
            Minutes++;
            Seconds = 0;
        }
        if (Minutes >= 60) {
            Hours++;
            Minutes = 0;
        }


        string time = string.Empty;

        // Each part is padded to two digits: 1 hour, 5 minutes and 7.8 seconds shows "01:05:07".
        // Hours of 100 or more show three digits.
        int H = Mathf.RoundToInt(Hours);
        int M = Mathf.RoundToInt(Minutes);
        int S = Mathf.FloorToInt(Seconds);
        if (H < 10) time += "0";
        time += H.ToString();
        time += ":";
        if (M < 10) time += "0";
        time += M.ToString();
        time += ":";
        if (S < 10) time += "0";
        time += S.ToString();

        TimeString = time;
        TextTime.text = TimeString;
    }
    /// <summary>
    /// No ad is shown here; the Home button has already offered one before starting this coroutine.
    /// </summary>
    private IEnumerator LoadHomeAsync() {
        Loading.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(LoadingTime);
        
        SceneManager.LoadScene("MainMenu");
    }
    private IEnumerator LoadMainAsync() {
        Loading.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(LoadingTime);
        
        SceneManager.LoadScene("GamePlay");
    }
}
