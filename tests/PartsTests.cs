/*
 * Checks the helper objects that outlive scene loads and the small scene behaviours: one music
 * object that the race mutes, one ads object whose checks each look up their own network by name,
 * ad calls that run their callbacks and write log lines to the captured error stream, the bike
 * switcher and its camera, the checkpoint trigger's single log line, and the per-frame rotators.
 * Races start through the base Race helper on level 1 with car 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
    [Fact]
    public void OneMusicObjectLivesOnAndIsMutedDuringTheRace()
    {
        AudioSource music = Obj("Music").GetComponent<AudioSource>();
        Assert.True(music.enabled);
        // The race disables the music's AudioSource; going home enables that same component again,
        // and reloading MainMenu leaves only one BGSoundScript.
        Race(1, 1);
        Assert.False(music.enabled);
        Run("click GamePlay.BtnClick_Home", "wait 2.1");
        Assert.Single(Object.FindObjectsOfType(typeof(BGSoundScript)));
        Assert.True(BGSoundScript.Instance.GetComponent<AudioSource>() == music);
        Assert.True(music.enabled);
    }

    [Fact]
    public void OneAdsObjectFindsEachNetworkByName()
    {
        MyAds ads = MyAds.Instance;
        // Reloading MainMenu keeps a single MyAds, the same instance as before.
        Run("click NextScene.OnClick MainMenu", "wait 2.1");
        Assert.Single(Object.FindObjectsOfType(typeof(MyAds)));
        Assert.True(MyAds.instance == ads);

        // Only the Unity interstitial is made unready, so just its check turns false and every
        // other network still reports available.
        Advertisements.Instance.GetInterstitialAdvertisers().Find(a => a.settings.advertiserName == "Unity").ready = false;
        Assert.True(ads.IsAdmobInterstitalAvailable());
        Assert.False(ads.IsUnityInterstitalAvailable());
        Assert.True(ads.IsChartBoostInterstitialAvailable());
        Assert.True(ads.IsChartboostRewardedAvailable());
    }

    [Fact]
    public void AdsShowThroughAnyOrAChosenNetworkAndLogWhenNoneIsReady()
    {
        bool closed = false, rewarded = false;
        // Both callbacks have already run when the assert follows; here the generic interstitial
        // goes through Admob.
        MyAds.Instance.ShowInterstitialWithCallBack(() => closed = true);
        MyAds.Instance.ChartboostRewardedVideoWithCallBack(completed => rewarded = completed);
        Assert.True(closed && rewarded);
        Assert.Contains("Admob interstitial shown", Log.ToString());
        Assert.Contains("Chartboost rewarded video shown", Log.ToString());

        NoVideos();
        rewarded = false;
        // With no rewarded video ready the callback never sets rewarded, and the Unity-only call
        // logs that nothing is available.
        MyAds.Instance.ShowRewardedVideoWithCallBack(completed => rewarded = completed);
        MyAds.Instance.UnityAdsRewardedVideo();
        Assert.False(rewarded);
        Assert.Contains("Unity Rewarded Ad Is Currently Not Available", Log.ToString());
    }

    [Fact]
    public void BikeSwitchShowsOneBikeWithTheCameraOnIt()
    {
        Race(1, 1);
        // Index 1 shows Bike2, and the camera's target, its single view and its rider follow that
        // bike while Switch goes back to 0.
        Run("click BikeSwitch.CurrentBikeActive 1");
        Assert.False(Shown("Bike1"));
        Assert.True(Shown("Bike2"));
        BikeCamera camera = Obj("BikeCamera").GetComponent<BikeCamera>();
        Assert.Equal("Bike2", camera.target.name);
        Assert.Equal("View2", camera.cameraSwitchView.Single().name);
        Assert.Equal("Rider2", camera.BikerMan.name);
        Assert.Equal(0, camera.Switch);
        // Index 2 leaves both bikes hidden.
        Run("click BikeSwitch.CurrentBikeActive 2");
        Assert.False(Shown("Bike1") || Shown("Bike2"));
    }

    [Fact]
    public void BikeCheckLogsACarOnce()
    {
        Race(1, 1);
        // Only the object named Car1 logs an entry, once, with PlayerCar appended; the Windmill
        // entering logs nothing.
        Run("enter BikeCheck Car1", "enter BikeCheck Windmill");
        Assert.Single(Log.ToString().Split('\n'), line => line.StartsWith("Entered CheckPoint"));
        Assert.Contains("Entered CheckPointPlayerCar", Log.ToString());
    }

    [Fact]
    public void TurntableTurnsClockwiseAndRotateTurnsAboutXEachFrame()
    {
        Run("click NextScene.OnClick CarSelection", "wait 2.1");
        Transform turntable = Obj("PlayerCarsParent").transform;
        float turned = turntable.rotation.eulerAngles.y;
        Run("wait 1");
        // The turntable turns 5 degrees about y per second of waiting.
        Assert.Equal(turned + 5, turntable.rotation.eulerAngles.y, 3);

        Program.Start();
        Race(1, 1);
        Transform windmill = Obj("Windmill").transform;
        float before = windmill.rotation.eulerAngles.x;
        Run("wait 0.1");
        // A 0.1-second wait runs two frames here, and the windmill gains 5 degrees about x each
        // frame.
        Assert.Equal(before + 5 * 2, windmill.rotation.eulerAngles.x);
    }
}
