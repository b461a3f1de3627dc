/*
 * Scene-menu behaviour that loads any named scene behind a loading object after a 2-second
 * real-time wait, opens store pages, and grants coins for rewarded ads. On Start, the Xp label
 * shows the coin total from PlayerPrefs, read as 500 when unset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NextScene : MonoBehaviour {
	public GameObject Loading;
    public GameObject NoAd;
    public GameObject Congrats;
    public Text Xp;

    // Use this for initialization
    void Start () {
        Xp.text = PlayerPrefs.GetInt(Constants.COINS,500).ToString();
    }

	/// <summary>
	/// The scene name comes from the caller, so one handler can serve several buttons.
	/// </summary>
	public void OnClick(string scenename){
		StartCoroutine(nextScene(scenename));
	}

		
	IEnumerator nextScene(string scenename){
		Loading.SetActive (true);
		yield return new WaitForSecondsRealtime (2);
		SceneManager.LoadScene (scenename);
	}

	public void RateUs(){
		Application.OpenURL("market://details?id=YOUR_SHOOTING_APP_ID");
	}
	public void MoreApps(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID");
	}

    /// <summary>
    /// Uses the same provider order as the main menu: AdMob, Unity Ads, then Chartboost. NoAd is
    /// shown when none is available.
    /// </summary>
    public void Showads()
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
            NoAd.SetActive(true);
        }
    }
    /// <summary>
    /// A completed view adds Constants.REWARDCOINS to the saved total, saves it and shows the new
    /// total in Xp.
    /// </summary>
    void RewardCoins(bool completed)
    {
        if (completed)
        {
            int coins = PlayerPrefs.GetInt(Constants.COINS, 500) + Constants.REWARDCOINS;
            PlayerPrefs.SetInt(Constants.COINS, coins);
            Xp.text = coins.ToString();
            Congrats.SetActive(true);
        }
    }
}
