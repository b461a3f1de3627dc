/*
 * Main menu behaviour that shows the saved coin total, starts play and grants coins for rewarded
 * ads. Play shows the loading object and then loads the LevelSelection scene after a real-time
 * delay. The coin total is kept in PlayerPrefs under Constants.COINS, and 500 is read when nothing
 * is saved yet.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour {
	public GameObject Loading;
	public GameObject PanelCongrats;
	public GameObject PanelNotAvailable;
	public Text TotalCoins;
	public float LoadingTime=2f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// OnEnable runs every time the menu object is activated, so the coin label is refreshed on
	/// each return to the menu and not only on first load.
	/// </summary>
	void OnEnable(){
		Initialize ();
	}

    public void ButtonClick_Play()
    {
        StartCoroutine(LoadNextScreen());
    }
    /// <summary>
    /// Providers are tried in a fixed order: AdMob, then Unity Ads, then Chartboost. Only the first
    /// available one is shown, with RewardCoins passed as its callback.
    /// </summary>
    public void ButtonClick_EarnCoins()
    {
        if (MyAds.instance.IsAdmobRewardedVideoAvailable())
        {
            MyAds.instance.AdmobRewardedVideoWithCallBack(RewardCoins);
        }
        else if (MyAds.instance.IsUnityRewardedVideoAvailable())
        {
            MyAds.instance.UnityAdsRewardedVideoWithCallBack(RewardCoins);
        }
        else if (MyAds.instance.IsChartboostRewardedAvailable())
        {
            MyAds.instance.ChartboostRewardedVideoWithCallBack(RewardCoins);
        }
        else
        {
            PanelNotAvailable.SetActive(true);
        }
    }
    /// <summary>
    /// Coins are paid only when the view completed. For example, with nothing saved yet, the new
    /// total is 500 + Constants.REWARDCOINS.
    /// </summary>
    void RewardCoins(bool completed)
    {
        if (completed)
        {
            int coins = PlayerPrefs.GetInt(Constants.COINS, 500) + Constants.REWARDCOINS;
            PlayerPrefs.SetInt(Constants.COINS, coins);
            TotalCoins.text = coins.ToString();
            PanelCongrats.SetActive(true);
        }
    }
    public void ButtonClick_RateUs()
    {
        Application.OpenURL("market://details?id=YOUR_TANKS_APP_ID");
    }
    public void ButtonClick_MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID");
    }
    public void ButtonClick_ClosePopups()
	{
        PanelCongrats.SetActive(false);
        PanelNotAvailable.SetActive(false);
    }

    void Initialize(){
		TotalCoins.text = PlayerPrefs.GetInt (Constants.COINS, 500).ToString();
	}

	void CloseAll(){
		gameObject.SetActive (false);
	}

	/// <summary>
	/// WaitForSecondsRealtime ignores Time.timeScale, so the delay still ends while the game is
	/// paused.
	/// </summary>
	IEnumerator LoadNextScreen(){
		Loading.gameObject.SetActive (true);
		yield return new WaitForSecondsRealtime (LoadingTime);
		SceneManager.LoadScene ("LevelSelection");
	}
		
}
