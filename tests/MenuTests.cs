/*
 * Drives the menu, level selection and showroom scenes by typing click and wait commands into the
 * running example, then checks the returned screen text and the saved preferences. Each test
 * starts in MainMenu with 500 coins, so every coin total below is that balance plus 500 per
 * rewarded video or minus a car price. Scene changes go through a loading delay: a click alone
 * still shows the old scene, and a later wait shows the new one. NoVideos marks every rewarded
 * advertiser unready partway through a test, which reaches the not-available panels.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuShowsCoinsAndPlayLoadsLevelSelection()
    {
        Assert.Contains("TotalCoins: 500", Program.Screen());
        // Play shows a Loading overlay while the scene is still MainMenu, and level selection
        // appears only after a two-second wait.
        string screen = Run("click Menu.ButtonClick_Play");
        Assert.StartsWith("scene MainMenu", screen);
        Assert.Contains("  Loading", screen);
        Assert.StartsWith("scene LevelSelection", Run("wait 2"));
    }

    [Fact]
    public void StoreLinksOpenTheStoreAddresses()
    {
        // Each of the four store buttons writes one OpenURL line to standard output, which the
        // base class captures in Output, so the expected text follows the click order.
        Run("click Menu.ButtonClick_RateUs", "click Menu.ButtonClick_MoreGames", "click NextScene.RateUs", "click NextScene.MoreApps");
        Assert.Equal("OpenURL market://details?id=YOUR_TANKS_APP_ID\nOpenURL https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID\n"
            + "OpenURL market://details?id=YOUR_SHOOTING_APP_ID\nOpenURL https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID\n", Output.ToString());
    }

    [Fact]
    public void AVideoOnTheMenuEarnsCoinsOrShowsNotAvailable()
    {
        // A ready rewarded video pays at once: 500 starting coins plus 500 gives the 1000 shown
        // and saved.
        string screen = Run("click Menu.ButtonClick_EarnCoins");
        Assert.Contains("  PanelCongrats\n  TotalCoins: 1000\n", screen);
        Assert.Equal(1000, PlayerPrefs.GetInt(Constants.COINS, 0));
        // The NextScene reward adds another 500, so its Xp label reads 1500, matching the saved
        // count checked below.
        Assert.Contains("  Congrats\n  Xp: 1500\n", Run("click NextScene.Showads"));
        Assert.DoesNotContain("PanelCongrats", Run("click Menu.ButtonClick_ClosePopups"));

        // With no rewarded video ready, both buttons show not-available panels and the saved coins
        // stay at 1500, while the menu text still reads 1000.
        NoVideos();
        screen = Run("click Menu.ButtonClick_EarnCoins", "click NextScene.Showads");
        Assert.Contains("  PanelNotAvailable\n  TotalCoins: 1000\n", screen);
        Assert.Contains("  NoAd\n", screen);
        Assert.Equal(1500, PlayerPrefs.GetInt(Constants.COINS, 0));
    }

    [Fact]
    public void AVideoInTheShowroomEarnsCoinsOrShowsNotAvailable()
    {
        // The CarSelection load takes two seconds, so 2.1 lands after it.
        Run("click NextScene.OnClick CarSelection", "wait 2.1");
        // The reward popup hides the car turntable while it is open, and closing the popups brings
        // it back.
        string screen = Run("click Cars.BtnClick_WatchVideo");
        Assert.Contains("PanelCongrats", screen);
        Assert.Contains("TotalCoins: 1000", screen);
        Assert.DoesNotContain("PlayerCarsParent", screen);
        Assert.Equal(1000, PlayerPrefs.GetInt(Constants.COINS, 0));
        Assert.Contains("PlayerCarsParent", Run("click Cars.BtnClick_ClosePopups"));

        // Without a ready video the showroom shows its not-available panel and the coins stay at
        // 1000.
        NoVideos();
        screen = Run("click Cars.BtnClick_WatchVideo");
        Assert.Contains("PanelNotAvailable", screen);
        Assert.DoesNotContain("PlayerCarsParent", screen);
        Assert.Equal(1000, PlayerPrefs.GetInt(Constants.COINS, 0));
    }

    [Fact]
    public void NextSceneShowsCoinsAndLoadsTheNamedScene()
    {
        Assert.Contains("Xp: 500", Program.Screen());
        // The load delay lies between 1.9 and 2.1 seconds, because 1.9 still shows MainMenu and
        // 0.2 more shows CarSelection.
        Assert.StartsWith("scene MainMenu", Run("click NextScene.OnClick CarSelection", "wait 1.9"));
        Assert.StartsWith("scene CarSelection", Run("wait 0.2"));
    }

    [Fact]
    public void LevelSelectionOpensUnlockedLevelsSavesTheChosenOneAndGoesBack()
    {
        // With level 3 unlocked, levels up to 3 are interactive and level 4 is off.
        PlayerPrefs.SetInt(Constants.UNLOCKEDLEVELID, 3);
        string screen = Run("click Menu.ButtonClick_Play", "wait 2.1");
        Assert.Contains("Level3 (on)", screen);
        Assert.Contains("Level4 (off)", screen);
        // Back needs only about a second of loading to reach MainMenu.
        Assert.StartsWith("scene MainMenu", Run("click Levels.ButtonClick_Back", "wait 1.1"));
        // Choosing level 2 saves LEVELID at once, and CarSelection follows after the one-second
        // load.
        Run("click Menu.ButtonClick_Play", "wait 2.1", "click Levels.ButtonClick_SelectLevel 2");
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.LEVELID, 1));
        Assert.StartsWith("scene CarSelection", Run("wait 1.1"));
    }

    [Fact]
    public void ShowroomShowsEachCarAndSelectsOwnedOnes()
    {
        // Only car 2 is marked bought, so car 1 opens with its 500 price, the buy panel and Play
        // off, and Previous is off at the first car.
        PlayerPrefs.SetInt(Constants.BUYCAR + 2, 1);
        string screen = Run("click NextScene.OnClick CarSelection", "wait 2.1");
        Assert.Contains("CarPrice: 500", screen);
        Assert.Contains("Spec4 fill 0.4", screen);
        Assert.Contains("PreviousBtn (off)", screen);
        Assert.Contains("PlayBtn (off)", screen);
        Assert.Contains("BuyPanel", screen);

        // Moving to the owned car 2 turns Play on, hides the buy panel and saves 2 as the player's
        // car.
        screen = Run("click Cars.BtnClick_Next");
        Assert.Contains("CarName: Roamer", screen);
        Assert.Contains("CarPrice: 1550", screen);
        Assert.Contains("Spec4 fill 0.7", screen);
        Assert.Contains("PlayBtn (on)", screen);
        Assert.DoesNotContain("BuyPanel", screen);
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.PLAYERCARID, 1));

        // Five more Next clicks reach the seventh and last car, where Next turns off while the
        // Car6 model is still listed.
        screen = Run("click Cars.BtnClick_Next", "click Cars.BtnClick_Next", "click Cars.BtnClick_Next", "click Cars.BtnClick_Next", "click Cars.BtnClick_Next");
        Assert.Contains("CarName: The Hunter", screen);
        Assert.Contains("NextBtn (off)", screen);
        Assert.Contains("Car6", screen);
        Assert.Contains("NextBtn (on)", Run("click Cars.BtnClick_Previous"));

        // Disabling and re-enabling the showroom object resets it to the first car, Viper, with
        // Next available and the Car6 model gone.
        GameObject showroom = Obj("Cars");
        Run("click Cars.BtnClick_Next");
        showroom.SetActive(false);
        showroom.SetActive(true);
        screen = Program.Screen();
        Assert.Contains("NextBtn (on)", screen);
        Assert.Contains("CarName: Viper", screen);
        Assert.DoesNotContain("Car6", screen);
    }

    [Fact]
    public void BuyingTakesThePriceOrShowsLessCoins()
    {
        Run("click NextScene.OnClick CarSelection", "wait 2.1");
        // Car 1 costs 500, so buying it spends all the starting coins, marks it bought and selects
        // it.
        string screen = Run("click Cars.BtnClick_Buy");
        Assert.Contains("TotalCoins: 0", screen);
        Assert.Contains("PlayBtn (on)", screen);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.BUYCAR + 1, 0));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYERCARID, 0));

        // Car 2 costs 1550 against 0 coins, so the less-coins panel replaces the turntable and
        // nothing is bought.
        screen = Run("click Cars.BtnClick_Next", "click Cars.BtnClick_Buy");
        Assert.Contains("PanelLessCoins", screen);
        Assert.DoesNotContain("PlayerCarsParent", screen);
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.BUYCAR + 2, 0));
        screen = Run("click Cars.BtnClick_ClosePopups");
        Assert.DoesNotContain("PanelLessCoins", screen);
        Assert.Contains("PlayerCarsParent", screen);
    }

    [Fact]
    public void ShowroomLeavesForTheRaceOrTheLevels()
    {
        Run("click NextScene.OnClick CarSelection", "wait 2.1");
        Assert.StartsWith("scene GamePlay", Run("click Cars.ButtonClick_Play", "wait 2"));
        // Restarting puts the example back in MainMenu, so the Back path begins from a fresh
        // showroom.
        Program.Start();
        Run("click NextScene.OnClick CarSelection", "wait 2.1");
        Assert.StartsWith("scene LevelSelection", Run("click Cars.ButtonClick_Back", "wait 2"));
    }
}
