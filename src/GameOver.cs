/*
 * Runs the results scene: on start it copies the last race's position, time and coins from the
 * persisting GameVariables object onto two identical sets of labels, banks the coins into the
 * saved total, and then shows either the next-level panel or the game-over panel depending on the
 * saved status. A pass also raises the saved unlock limit before the panel appears. Each button
 * starts a coroutine that shows the loading overlay, waits, offers one interstitial ad when online
 * and then loads the target scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    public GameObject Loading;
    public GameObject Panel_GameOver, Panel_NextLevel;
    public Text Position, TimeTaken, EarnedCoins;
    public Text Position1, TimeTaken1, EarnedCoins1;


    public float LoadingTime = 2;


    // Use this for initialization
    void Start() {
        // Both panels start hidden so that exactly one is turned on below, whichever branch runs.
        Panel_GameOver.SetActive(false);
        Panel_NextLevel.SetActive(false);

        SetResults();

        // A missing status reads as FAILED, so with nothing saved the game-over panel is shown and
        // no level is unlocked.
        if (PlayerPrefs.GetString(Constants.GAMESTATUS, Constants.FAILED).Equals(Constants.PASSED)) {
            UnlockLevel();
            Panel_NextLevel.SetActive(true);
        } else {
            Panel_GameOver.SetActive(true);
        }

    }


    public void BtnClick_Next() {
        int LevelID = PlayerPrefs.GetInt(Constants.LEVELID, 1);
        // On the last level the selection stays there instead of moving past it.
        if ((LevelID + 1) <= Constants.TOTALLEVELS) {
            PlayerPrefs.SetInt(Constants.LEVELID, LevelID + 1);
        }
        // The coroutine loads "LevelSelection", not the race itself, so the player picks the next
        // race from there.
        StartCoroutine(LoadMainAsync());
    }

    public void BtnClick_Replay() {
        StartCoroutine(LoadLevelAsync());
    }

    public void BtnClick_Home() {
        StartCoroutine(LoadMenuAsync());
    }



    /// <summary>
    /// Both label sets get the same values, so whichever panel is shown displays the results.
    /// </summary>
    void SetResults() {
        string position = FindObjectOfType<GameVariables>().Position;
        string timeTaken = FindObjectOfType<GameVariables>().TimeTaken;
        string earnedCoins = FindObjectOfType<GameVariables>().EarnedCoins;

        Position.text = position;
        TimeTaken.text = timeTaken;
        EarnedCoins.text = earnedCoins;
        Position1.text = position;
        TimeTaken1.text = timeTaken;
        EarnedCoins1.text = earnedCoins;

        // The earned coins go through int.Parse, so the text must be a plain integer such as
        // "250"; any other text throws FormatException before the total is saved.
        int coins = int.Parse(EarnedCoins.text);

        // An account with no saved total starts from 500, so a first result of 250 saves 750. The
        // coins are added each time this scene starts.
        int TotalCoins = PlayerPrefs.GetInt(Constants.COINS, 500);
        PlayerPrefs.SetInt(Constants.COINS, TotalCoins + coins);
    }

    private void UnlockLevel() {
        int LevelID = PlayerPrefs.GetInt(Constants.LEVELID, 1);
        int UnLockedLevelID = PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 1);

        // The limit only moves upward and never past the last level. LevelID 3 with limit 3 saves
        // 4; LevelID 2 with limit 5 leaves 5; LevelID 10 leaves the limit unchanged.
        if ((LevelID + 1) > UnLockedLevelID && LevelID < Constants.TOTALLEVELS) {
            LevelID = LevelID + 1;
            PlayerPrefs.SetInt(Constants.UNLOCKEDLEVELID, LevelID);
            print("GameOver: UNLOCKEDLEVELID: " + LevelID);
        }
    }
    private IEnumerator LoadMainAsync() {
        Loading.gameObject.SetActive(true);
        // A realtime wait keeps the delay working even if Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(LoadingTime);
        // At most one ad is shown, the first available in the order Admob, Unity, Chartboost;
        // offline, no ad is tried and the scene still loads.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if (MyAds.instance.IsAdmobInterstitalAvailable()) {
                MyAds.instance.AdmobInterstitial();
            } else if (MyAds.Instance.IsUnityInterstitalAvailable()) {
                MyAds.instance.UnityInterstitial();
            } else if (MyAds.instance.IsChartBoostInterstitialAvailable()) {
                MyAds.instance.ChartboostInterstitial();
            }
        }

        SceneManager.LoadScene("LevelSelection");
    }
    private IEnumerator LoadMenuAsync() {
        Loading.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(LoadingTime);
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if (MyAds.instance.IsAdmobInterstitalAvailable()) {
                MyAds.instance.AdmobInterstitial();
            } else if (MyAds.Instance.IsUnityInterstitalAvailable()) {
                MyAds.instance.UnityInterstitial();
            } else if (MyAds.instance.IsChartBoostInterstitialAvailable()) {
                MyAds.instance.ChartboostInterstitial();
            }
        }

        SceneManager.LoadScene("MainMenu");
    }
    private IEnumerator LoadLevelAsync() {
        Loading.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(LoadingTime);
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if (MyAds.instance.IsAdmobInterstitalAvailable()) {
                MyAds.instance.AdmobInterstitial();
            } else if (MyAds.Instance.IsUnityInterstitalAvailable()) {
                MyAds.instance.UnityInterstitial();
            } else if (MyAds.instance.IsChartBoostInterstitialAvailable()) {
                MyAds.instance.ChartboostInterstitial();
            }
        }

        SceneManager.LoadScene("GamePlay");
    }

}
