/*
 * Singleton Unity behaviour that fronts the Advertisements manager for the game. Awake keeps one
 * instance alive across scene loads, Start initializes the manager, and each Update rescans the
 * rewarded and interstitial advertiser lists to record which list index belongs to Admob, Unity
 * and Chartboost. The Show methods either let the manager pick any available ad or address one
 * network by its recorded index, checking availability first. Callers may pass their own
 * completion or close action; the variants without one fall back to private handlers that only log
 * when the manager's debug flag is on.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class MyAds : MonoBehaviour {
    /// <summary>
    /// Shared reference, set by the first MyAds whose Awake finds it null, and read through
    /// Instance.
    /// </summary>
    public static MyAds instance = null;
    private bool showDetails;
    /// <summary>
    /// The six index fields hold positions in the manager's advertiser lists and are written by
    /// Update. Each starts at 0, so until a name matches, that network's methods address whatever
    /// advertiser sits first in its list.
    /// </summary>
    private int admobInterstitalID;
    private int admobRewardedId;
    private int unityAdsInterstitalID;
    private int unityadsRewardedID;
    private int chartboostInterstitialID;
    private int chartboostRewardedID;
    /// <summary>
    /// Set in Awake, as the screen may not be read from a behaviour's constructor. Screen.width / 4
    /// is integer division, done before the result becomes a float; for example, 1080 gives 270,
    /// and a height of 1920 / 13 gives 147, not 147.69.
    /// </summary>
    float buttonWidth;
    float buttonHeight;
    int nrOfButtons = 4;

    public void Awake()
    {
        buttonWidth = Screen.width / 4;
        buttonHeight = Screen.height / 13;
        // Marked to survive scene loads before the duplicate check, so a copy placed in a later
        // scene is counted alongside the surviving one.
        DontDestroyOnLoad(this);

        // Counts every active MyAds, and with more than one, this object is destroyed. Unity
        // carries out Destroy at the end of the frame, so the rest of Awake still runs on the
        // duplicate.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        // Only the first instance to get here claims the slot, and a later duplicate leaves it
        // unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        // Runs in Start, after the Awake calls of the objects loaded with the scene, so the
        // singleton check has already run when the manager is initialized.
        Advertisements.Instance.Initialize();
    }

    public static MyAds Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Rebuilds the network indexes every frame, so they follow any change in the lists. Matching
    /// is a case-sensitive substring test, and a later match overwrites an earlier one: with
    /// rewarded names "Admob", "Unity" and "Admob2", admobRewardedId ends at 2 and
    /// unityadsRewardedID at 1, while chartboostRewardedID keeps its previous value, which is 0 if
    /// it never matched.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < Advertisements.Instance.GetRewardedAdvertisers().Count; i++)
        {
            print("Rewarded Advertisers" + Advertisements.Instance.GetRewardedAdvertisers()[i].settings.advertiserName);
            if (Advertisements.Instance.GetRewardedAdvertisers()[i].settings.advertiserName.Contains("Admob"))
            {
                admobRewardedId = i;
                print("admobRewardedId ID is: " + admobRewardedId);
            }
            if (Advertisements.Instance.GetRewardedAdvertisers()[i].settings.advertiserName.Contains("Unity"))
            {
                unityadsRewardedID = i;
                print("UnityRewardedId ID is: " + unityadsRewardedID);
            }
            if (Advertisements.Instance.GetRewardedAdvertisers()[i].settings.advertiserName.Contains("Chartboost"))
            {
                chartboostRewardedID = i;
                print("chartboostRewardedID ID is: " + chartboostRewardedID);
            }
        }

        for (int i = 0; i < Advertisements.Instance.GetInterstitialAdvertisers().Count; i++)
        {
            print("Inter Advertisers" + Advertisements.Instance.GetInterstitialAdvertisers()[i].settings.advertiserName);
            if (Advertisements.Instance.GetInterstitialAdvertisers()[i].settings.advertiserName.Contains("Admob"))
            {
                admobInterstitalID = i;
                print("admobInterstitalID ID is: " + admobInterstitalID);
            }
            if (Advertisements.Instance.GetInterstitialAdvertisers()[i].settings.advertiserName.Contains("Unity"))
            {
                unityAdsInterstitalID = i;
                print("unityAdsInterstitalID ID is: " + unityAdsInterstitalID);
            }
            if (Advertisements.Instance.GetInterstitialAdvertisers()[i].settings.advertiserName.Contains("Chartboost"))
            {
                chartboostInterstitialID = i;
                print("chartboostInterstitialID ID is: " + chartboostInterstitialID);
            }
        }

        for (int i = 0; i < Advertisements.Instance.GetBannerAdvertisers().Count; i++)
        {
        }
    }

    /// <summary>
    /// Lets the manager choose among its advertisers. When no rewarded video is available, it
    /// returns without a call or a log, unlike the per-network methods below.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (Advertisements.Instance.IsRewardVideoAvailable())
            Advertisements.Instance.ShowRewardedVideo(CompleteMethod);
    }

    /// <summary>
    /// The parameter shadows the private CompleteMethod, so the caller's action, not the logging
    /// handler, receives the completion flag.
    /// </summary>
    public void ShowRewardedVideoWithCallBack(UnityAction<bool> CompleteMethod)
    {
        if (Advertisements.Instance.IsRewardVideoAvailable())
            Advertisements.Instance.ShowRewardedVideo(CompleteMethod);
    }

    public void ShowInterstitial()
    {
        if (Advertisements.Instance.IsInterstitialAvailable())
            Advertisements.Instance.ShowInterstitial(InterstitialClosed);
    }

    /// <summary>
    /// The caller's action takes the place of the private InterstitialClosed handler, and with the
    /// default argument the manager is handed null.
    /// </summary>
    public void ShowInterstitialWithCallBack(UnityAction InterstitialClosed = null)
    {
        if (Advertisements.Instance.IsInterstitialAvailable())
            Advertisements.Instance.ShowInterstitial(InterstitialClosed);
    }

    /// <summary>
    /// Asks the advertiser script at the recorded Admob index directly, bypassing the manager's own
    /// availability check.
    /// </summary>
    public bool IsAdmobInterstitalAvailable()
    {
        if (Advertisements.Instance.GetInterstitialAdvertisers()[admobInterstitalID].advertiserScript.IsInterstitialAvailable())
            return true;
        return false;
    }

    /// <summary>
    /// Shows the ad through the Admob advertiser's own script, with the private handler as the
    /// close callback, and prints a notice when it has nothing to show.
    /// </summary>
    public void AdmobInterstitial()
    {
        if (Advertisements.Instance.GetInterstitialAdvertisers()[admobInterstitalID].advertiserScript.IsInterstitialAvailable())
            Advertisements.Instance.GetInterstitialAdvertisers()[admobInterstitalID].advertiserScript.ShowInterstitial(InterstitialClosed);
        else
            print("******Hello Dev ADMOB Ad Is Currently Not Available******");

    }

    public void AdmobInterstitialWithCallBack(UnityAction InterstitialClosed = null)
    {
        if (Advertisements.Instance.GetInterstitialAdvertisers()[admobInterstitalID].advertiserScript.IsInterstitialAvailable())
            Advertisements.Instance.GetInterstitialAdvertisers()[admobInterstitalID].advertiserScript.ShowInterstitial(InterstitialClosed);
        else
            print("******Hello Dev ADMOB Ad Is Currently Not Available******");
    }

    public bool IsUnityInterstitalAvailable()
    {
        if (Advertisements.Instance.GetInterstitialAdvertisers()[unityAdsInterstitalID].advertiserScript.IsInterstitialAvailable())
            return true;
        return false;
    }

    public void UnityInterstitial()
    {
        if (Advertisements.Instance.GetInterstitialAdvertisers()[unityAdsInterstitalID].advertiserScript.IsInterstitialAvailable())
            Advertisements.Instance.GetInterstitialAdvertisers()[unityAdsInterstitalID].advertiserScript.ShowInterstitial(InterstitialClosed);
        else
            print("******Hello Dev UNITY Ad Is Currently Not Available******");

    }

    /// <summary>
    /// Overload of the method above. A call with no argument binds to the parameterless version,
    /// because C# prefers a candidate that needs no default filled in, so this one runs only when
    /// an action or an explicit null is passed.
    /// </summary>
    public void UnityInterstitial(UnityAction InterstitialClosed = null)
    {
        if (Advertisements.Instance.GetInterstitialAdvertisers()[unityAdsInterstitalID].advertiserScript.IsInterstitialAvailable())
            Advertisements.Instance.GetInterstitialAdvertisers()[unityAdsInterstitalID].advertiserScript.ShowInterstitial(InterstitialClosed);
        else
            print("******Hello Dev UNITY Ad Is Currently Not Available******");
    }

    public bool IsChartBoostInterstitialAvailable()
    {
        if (Advertisements.Instance.GetInterstitialAdvertisers()[chartboostInterstitialID].advertiserScript.IsInterstitialAvailable())
            return true;
        return false;
    }

    public void ChartboostInterstitial()
    {
        if (Advertisements.Instance.GetInterstitialAdvertisers()[chartboostInterstitialID].advertiserScript.IsInterstitialAvailable())
            Advertisements.Instance.GetInterstitialAdvertisers()[chartboostInterstitialID].advertiserScript.ShowInterstitial(InterstitialClosed);
        else
            print("******Hello Dev Chartboost Ad Is Currently Not Available******");
    }

    public void ChartboostInterstitialWithCallBack(UnityAction InterstitialClosed = null)
    {
        if (Advertisements.Instance.GetInterstitialAdvertisers()[chartboostInterstitialID].advertiserScript.IsInterstitialAvailable())
            Advertisements.Instance.GetInterstitialAdvertisers()[chartboostInterstitialID].advertiserScript.ShowInterstitial(InterstitialClosed);
        else
            print("******Hello Dev Chartboost Ad Is Currently Not Available******");
    }

    /// <summary>
    /// The rewarded checks mirror the interstitial ones but use the separate rewarded indexes,
    /// since a network can hold different positions in the two lists.
    /// </summary>
    public bool IsAdmobRewardedVideoAvailable()
    {
        if (Advertisements.Instance.GetRewardedAdvertisers()[admobRewardedId].advertiserScript.IsRewardVideoAvailable())
            return true;
        return false;
    }

    /// <summary>
    /// Falls back to the private CompleteMethod, so the reward result is only logged, and only in
    /// debug mode.
    /// </summary>
    public void AdmobRewardedVideo()
    {
        if (Advertisements.Instance.GetRewardedAdvertisers()[admobRewardedId].advertiserScript.IsRewardVideoAvailable()) 
            Advertisements.Instance.GetRewardedAdvertisers()[admobRewardedId].advertiserScript.ShowRewardVideo(CompleteMethod);

        else
            print("******Hello Dev Admob Rewarded Ad Is Currently Not Available******");
    }

    public void AdmobRewardedVideoWithCallBack(UnityAction<bool> CompleteMethod)
    {
        if (Advertisements.Instance.GetRewardedAdvertisers()[admobRewardedId].advertiserScript.IsRewardVideoAvailable())
            Advertisements.Instance.GetRewardedAdvertisers()[admobRewardedId].advertiserScript.ShowRewardVideo(CompleteMethod);
        else
            print("******Hello Dev Admob Rewarded Ad Is Currently Not Available******");
    }

    public bool IsUnityRewardedVideoAvailable()
    {
        if (Advertisements.Instance.GetRewardedAdvertisers()[unityadsRewardedID].advertiserScript.IsRewardVideoAvailable())
            return true;
        return false;
    }

    public void UnityAdsRewardedVideo()
    {
        if (Advertisements.Instance.GetRewardedAdvertisers()[unityadsRewardedID].advertiserScript.IsRewardVideoAvailable())
            Advertisements.Instance.GetRewardedAdvertisers()[unityadsRewardedID].advertiserScript.ShowRewardVideo(CompleteMethod);
        else
            print("******Hello Dev Unity Rewarded Ad Is Currently Not Available******");
    }

    public void UnityAdsRewardedVideoWithCallBack(UnityAction<bool> CompleteMethod)
    {
        if (Advertisements.Instance.GetRewardedAdvertisers()[unityadsRewardedID].advertiserScript.IsRewardVideoAvailable())
            Advertisements.Instance.GetRewardedAdvertisers()[unityadsRewardedID].advertiserScript.ShowRewardVideo(CompleteMethod);
        else
            print("******Hello Dev Unity Rewarded Ad Is Currently Not Available******");
    }

    public bool IsChartboostRewardedAvailable()
    {
        if (Advertisements.Instance.GetRewardedAdvertisers()[chartboostRewardedID].advertiserScript.IsRewardVideoAvailable())
            return true;
        return false;
    }

    public void ChartboostRewardedVideo()
    {
        if (Advertisements.Instance.GetRewardedAdvertisers()[chartboostRewardedID].advertiserScript.IsRewardVideoAvailable())
            Advertisements.Instance.GetRewardedAdvertisers()[chartboostRewardedID].advertiserScript.ShowRewardVideo(CompleteMethod);
        else
            print("******Hello Dev Chartboost Rewarded Ad Is Currently Not Available******");
    }

    /// <summary>
    /// Same lookup as ChartboostRewardedVideo, but the caller's action receives the completion
    /// flag.
    /// </summary>
    public void ChartboostRewardedVideoWithCallBack(UnityAction<bool> CompleteMethod)
    {
        if (Advertisements.Instance.GetRewardedAdvertisers()[chartboostRewardedID].advertiserScript.IsRewardVideoAvailable())
            Advertisements.Instance.GetRewardedAdvertisers()[chartboostRewardedID].advertiserScript.ShowRewardVideo(CompleteMethod);
        else
            print("******Hello Dev Chartboost Rewarded Ad Is Currently Not Available******");
    }

    /// <summary>
    /// Default close callback for interstitials shown without a caller's action. It does nothing
    /// unless the manager's debug flag is set, and then it writes both to the console and on
    /// screen.
    /// </summary>
    private void InterstitialClosed()
    {
        if (Advertisements.Instance.debug)
        {
            Debug.Log("Interstitial closed -> Resume Game ");
            ScreenWriter.Write("Interstitial closed -> Resume Game ");
        }
    }

    /// <summary>
    /// Default rewarded callback, where completed is the flag the advertiser passes back. In debug
    /// mode, the bool converts to text as "Completed True" or "Completed False".
    /// </summary>
    private void CompleteMethod(bool completed)
    {
        if (Advertisements.Instance.debug)
        {
            Debug.Log("Completed " + completed);
            ScreenWriter.Write("Completed " + completed);
        }
    }
}
