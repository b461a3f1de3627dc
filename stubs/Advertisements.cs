// Stand-in for the mobile ad system (Advertisements, ScreenWriter): it shows no ads. Initialize
// lists three advertisers, Admob, Unity and Chartboost, each ready unless its flag is cleared;
// showing an ad logs it and calls the given callback at once, a rewarded video as completed.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Advertisements
{
    public static Advertisements Instance { get; } = new Advertisements();

    public bool debug;
    List<Advertiser> advertisers = new List<Advertiser>();

    public void Initialize()
    {
        advertisers = new List<Advertiser>();
        foreach (string name in new[] { "Admob", "Unity", "Chartboost" })
            advertisers.Add(new Advertiser { settings = new AdvertiserSettings { advertiserName = name } });
    }

    public List<Advertiser> GetRewardedAdvertisers() { return advertisers; }
    public List<Advertiser> GetInterstitialAdvertisers() { return advertisers; }
    public List<Advertiser> GetBannerAdvertisers() { return advertisers; }

    public bool IsRewardVideoAvailable() { return advertisers.Exists(a => a.ready); }
    public void ShowRewardedVideo(UnityAction<bool> completeMethod) { advertisers.Find(a => a.ready).ShowRewardVideo(completeMethod); }
    public bool IsInterstitialAvailable() { return advertisers.Exists(a => a.ready); }
    public void ShowInterstitial(UnityAction interstitialClosed) { advertisers.Find(a => a.ready).ShowInterstitial(interstitialClosed); }
}

public class AdvertiserSettings
{
    public string advertiserName;
}

public class Advertiser
{
    public AdvertiserSettings settings;
    public bool ready = true;

    public Advertiser advertiserScript { get { return this; } }

    public bool IsInterstitialAvailable() { return ready; }
    public bool IsRewardVideoAvailable() { return ready; }

    public void ShowInterstitial(UnityAction interstitialClosed)
    {
        Debug.Log(settings.advertiserName + " interstitial shown");
        if (interstitialClosed != null) interstitialClosed();
    }

    public void ShowRewardVideo(UnityAction<bool> completeMethod)
    {
        Debug.Log(settings.advertiserName + " rewarded video shown");
        if (completeMethod != null) completeMethod(true);
    }
}

public static class ScreenWriter
{
    public static void Write(string message) { Debug.Log(message); }
}
