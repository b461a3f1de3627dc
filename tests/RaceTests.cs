using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    [Fact]
    public void RaceStartsOnTheSavedLevelWithTheSavedCarAtTheSpawnPoint()
    {
        string screen = Run("click Menu.ButtonClick_Play", "wait 2.1", "click Levels.ButtonClick_SelectLevel 1", "wait 1.1",
            "click Cars.BtnClick_Buy", "click Cars.ButtonClick_Play", "wait 2.1");
        Assert.StartsWith("scene GamePlay", screen);
        Assert.Contains("\nLevel1\n", screen);
        Assert.DoesNotContain("Level2", screen);
        Assert.Contains("\nCar1\n", screen);
        Assert.Equal(Obj("SpawnPoint").transform.position, Obj("Car1").transform.position);
        Assert.Contains("TextLaps: 0/2", screen);
        Assert.Contains("TextCheckPoints: 0/3", screen);
        Assert.Matches(new Regex("TextTime: 00:00:0[1-9]\n"), Run("wait 1"));
    }

    [Fact]
    public void RaceClockShowsTheWholeSecondsGone()
    {
        Race(1, 1);
        Assert.Contains("TextTime: 00:00:59\n", Run("wait 59.48"));
    }

    [Fact]
    public void PauseStopsTheClockAndReplayOrHomeLeaveWithTimeRunning()
    {
        Race(1, 1);
        string screen = Run("click GamePlay.BtnClick_Pause");
        Assert.Contains("PauseScreen", screen);
        Assert.Contains("Unity interstitial shown", Log.ToString());
        string clock = Regex.Match(screen, "TextTime: .*").Value;
        Assert.Contains(clock, Run("wait 3"));
        Assert.DoesNotContain(clock, Run("click GamePlay.BtnClick_Resume", "wait 1.5"));

        Run("click GamePlay.BtnClick_Pause");
        Assert.StartsWith("scene GamePlay", Run("click GamePlay.BtnClick_Replay", "wait 2.1"));
        Assert.Equal(1, Time.timeScale);
        Application.internetReachability = NetworkReachability.NotReachable;
        Log.GetStringBuilder().Clear();
        Run("click GamePlay.BtnClick_Pause");
        Assert.DoesNotContain("interstitial shown", Log.ToString());
        Assert.StartsWith("scene MainMenu", Run("click GamePlay.BtnClick_Home", "wait 2.1"));
        Assert.Equal(1, Time.timeScale);
    }

    static void Results(string status, int level)
    {
        GameVariables results = Object.FindObjectOfType<GameVariables>();
        results.Position = "2nd";
        results.TimeTaken = "00:01:05";
        results.EarnedCoins = "215";
        PlayerPrefs.SetString(Constants.GAMESTATUS, status);
        PlayerPrefs.SetInt(Constants.LEVELID, level);
        PlayerPrefs.SetInt(Constants.UNLOCKEDLEVELID, level);
    }

    [Fact]
    public void ResultsCreditCoinsAndAFailShowsTheGameOverPanel()
    {
        Results(Constants.FAILED, 3);
        string screen = Run("click NextScene.OnClick GameOver", "wait 2.1");
        Assert.Contains("  Panel_GameOver\n    Position: 2nd\n    TimeTaken: 00:01:05\n    EarnedCoins: 215\n", screen);
        Assert.DoesNotContain("Panel_NextLevel", screen);
        Assert.Equal(715, PlayerPrefs.GetInt(Constants.COINS, 0));
        Assert.Equal(3, PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 0));
        Assert.StartsWith("scene MainMenu", Run("click GameOver.BtnClick_Home", "wait 2.1"));
    }

    [Fact]
    public void APassUnlocksAndNextMovesOnButNotPastLevelTen()
    {
        Results(Constants.PASSED, 9);
        string screen = Run("click NextScene.OnClick GameOver", "wait 2.1");
        Assert.Contains("  Panel_NextLevel\n    Position1: 2nd\n    TimeTaken1: 00:01:05\n    EarnedCoins1: 215\n", screen);
        Assert.Equal(10, PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 0));
        Assert.StartsWith("scene LevelSelection", Run("click GameOver.BtnClick_Next", "wait 2.1"));
        Assert.Equal(10, PlayerPrefs.GetInt(Constants.LEVELID, 0));

        Program.Start();
        Results(Constants.PASSED, 10);
        Run("click NextScene.OnClick GameOver", "wait 2.1", "click GameOver.BtnClick_Next");
        Assert.Equal(10, PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 0));
        Assert.Equal(10, PlayerPrefs.GetInt(Constants.LEVELID, 0));
    }
}
