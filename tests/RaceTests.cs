/*
 * Plays whole races by typed commands: enter commands send the player's and the AI's cars through
 * named gates, and the tests read the laps, checkpoints, progress, position and clock texts, then
 * the saved status, unlocked level and coins once GameOver loads. Level 1 has three checkpoints
 * and two laps, and a lap counts only when the goal follows all three checkpoints. Results sets
 * the GameOver inputs directly, so a test can check that scene without racing.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    [Fact]
    public void RaceStartsOnTheSavedLevelWithTheSavedCarAtTheSpawnPoint()
    {
        // Play, level 1, buying car 1 with the 500 starting coins and Play again, with each wait
        // covering a scene's load.
        string screen = Run("click Menu.ButtonClick_Play", "wait 2.1", "click Levels.ButtonClick_SelectLevel 1", "wait 1.1",
            "click Cars.BtnClick_Buy", "click Cars.ButtonClick_Play", "wait 2.1");
        Assert.StartsWith("scene GamePlay", screen);
        Assert.Contains("\nLevel1\n", screen);
        Assert.DoesNotContain("Level2", screen);
        Assert.Contains("\nCar1\n", screen);
        Assert.Equal(Obj("SpawnPoint").transform.position, Obj("Car1").transform.position);
        Assert.Contains("TextLaps: 0/2", screen);
        Assert.Contains("TextCheckPoints: 0/3", screen);
        // The clock counts whole seconds, so one second of waiting shows a value from 1 upward.
        Assert.Matches(new Regex("TextTime: 00:00:0[1-9]\n"), Run("wait 1"));
    }

    /// <summary>
    /// Sends each listed car through the gate in order and returns the screen after the last one,
    /// or null when no car is given.
    /// </summary>
    static string Cross(string gate, params string[] cars)
    {
        string screen = null;
        foreach (string car in cars) screen = Program.Run("enter " + gate + " " + car);
        return screen;
    }

    [Fact]
    public void WinningTheRacePassesUnlocksTheNextLevelAndCreditsCoins()
    {
        Race(1, 1);
        // Three seconds pass first, so the finish time later reads at least 3 seconds.
        Run("wait 3");
        // AICar1 crosses first, which puts Car1 second of 4; one of 8 gates (three checkpoints and
        // a goal, twice) gives 12.5%.
        string screen = Cross("CheckPoint1", "AICar1", "Car1");
        Assert.Contains("TextCheckPoints: 1/3", screen);
        Assert.Contains("TextProgress: 12.5%", screen);
        Assert.Contains("TextPosition: 2/4", screen);
        Assert.Contains("TextPosition: 1/4", Cross("CheckPoint2", "Car1"));
        Cross("CheckPoint3", "Car1");
        // The goal after all three checkpoints completes lap 1, resets the checkpoint count and
        // brings progress to 4 of 8, 50%.
        screen = Cross("Goal", "Car1");
        Assert.Contains("TextLaps: 1/2", screen);
        Assert.Contains("TextCheckPoints: 0/3", screen);
        Assert.Contains("TextProgress: 50%", screen);

        Cross("CheckPoint1", "Car1");
        Cross("CheckPoint2", "Car1");
        Cross("CheckPoint3", "Car1");
        // The second goal ends the race and loads GameOver with no wait.
        Assert.StartsWith("scene GameOver", Cross("Goal", "Car1"));
        screen = Run("wait 0.1");
        Assert.Contains("Position1: 1st", screen);
        Assert.Matches("TimeTaken1: 00:00:0[3-9]", screen);
        // Winning level 1 saves PASSED, unlocks level 2 and adds the shown earned coins to the
        // 500; Next then saves level 2 as the chosen one.
        Assert.Equal(Constants.PASSED, PlayerPrefs.GetString(Constants.GAMESTATUS, ""));
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 1));
        Assert.Equal(500 + int.Parse(Obj("EarnedCoins1").GetComponent<UnityEngine.UI.Text>().text), PlayerPrefs.GetInt(Constants.COINS, 0));
        Assert.Contains("Level2 (on)", Run("click GameOver.BtnClick_Next", "wait 2.1"));
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.LEVELID, 1));
    }

    [Fact]
    public void AGoalBeforeEveryCheckPointCountsNoLapAndSecondPlaceFails()
    {
        Race(1, 1);
        Run("wait 3");
        Cross("CheckPoint1", "Car1");
        // A goal after only CheckPoint1 counts no lap.
        Assert.Contains("TextLaps: 0/2", Cross("Goal", "Car1"));
        // AICar1 finishes both laps, all 8 gates, before Car1 continues.
        for (int lap = 0; lap < 2; lap++)
            foreach (string gate in new[] { "CheckPoint1", "CheckPoint2", "CheckPoint3", "Goal" }) Cross(gate, "AICar1");
        // CheckPoint1 still counts from before the ignored goal, so two more checkpoints and the
        // goal make lap 1.
        Cross("CheckPoint2", "Car1");
        Cross("CheckPoint3", "Car1");
        Cross("Goal", "Car1");
        Cross("CheckPoint1", "Car1");
        Cross("CheckPoint2", "Car1");
        Cross("CheckPoint3", "Car1");
        Assert.Contains("TextPosition: 2/4", Program.Screen());
        Cross("Goal", "Car1");
        string screen = Run("wait 0.1");
        // Second place fails, so the next-level panel is absent, FAILED is saved and no level is
        // unlocked.
        Assert.Contains("  Panel_GameOver\n    Position: 2nd\n", screen);
        Assert.DoesNotContain("Panel_NextLevel", screen);
        Assert.Equal(Constants.FAILED, PlayerPrefs.GetString(Constants.GAMESTATUS, ""));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 1));
        Assert.StartsWith("scene GamePlay", Run("click GameOver.BtnClick_Replay", "wait 2.1"));
    }

    [Fact]
    public void NitrousBoostsTheCarForFiveRealSecondsAndHidesThePickupForFiveGameSeconds()
    {
        Race(1, 1);
        RCC_CarControllerV3 car = Obj("Car1").GetComponent<RCC_CarControllerV3>();
        GameObject pickup = Obj("Nitrous");
        // The pickup raises max speed to 800, RPM to 4000 and torque to 6000, and hides and
        // disables the pickup.
        Run("enter Nitrous Car1");
        Assert.Equal(new[] { 800f, 4000f, 6000f }, new[] { car.maxspeed, car.engineRPM, car.engineTorque });
        Assert.False(pickup.GetComponent<Renderer>().enabled || pickup.GetComponent<BoxCollider>().enabled);
        // Pause stops game time, yet after 5 seconds the boost has ended and the values are back
        // at 200, 1000 and 1500, while the pickup stays hidden until 5 more seconds run unpaused.
        Run("click GamePlay.BtnClick_Pause", "wait 5");
        Assert.Equal(new[] { 200f, 1000f, 1500f }, new[] { car.maxspeed, car.engineRPM, car.engineTorque });
        Assert.False(pickup.GetComponent<Renderer>().enabled);
        Run("click GamePlay.BtnClick_Resume", "wait 5");
        Assert.True(pickup.GetComponent<Renderer>().enabled && pickup.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void RaceClockShowsTheWholeSecondsGone()
    {
        Race(1, 1);
        // 59.48 seconds shows 59, so the fraction is dropped rather than rounded.
        Assert.Contains("TextTime: 00:00:59\n", Run("wait 59.48"));
    }

    [Fact]
    public void PauseStopsTheClockAndReplayOrHomeLeaveWithTimeRunning()
    {
        Race(1, 1);
        string screen = Run("click GamePlay.BtnClick_Pause");
        Assert.Contains("PauseScreen", screen);
        Assert.Contains("Unity interstitial shown", Log.ToString());
        // The clock text stays the same during the pause and changes once the race resumes.
        string clock = Regex.Match(screen, "TextTime: .*").Value;
        Assert.Contains(clock, Run("wait 3"));
        Assert.DoesNotContain(clock, Run("click GamePlay.BtnClick_Resume", "wait 1.5"));

        Run("click GamePlay.BtnClick_Pause");
        // Replay and Home both leave the scale of time at 1 after a pause.
        Assert.StartsWith("scene GamePlay", Run("click GamePlay.BtnClick_Replay", "wait 2.1"));
        Assert.Equal(1, Time.timeScale);
        // With no internet the pause shows no interstitial.
        Application.internetReachability = NetworkReachability.NotReachable;
        Log.GetStringBuilder().Clear();
        Run("click GamePlay.BtnClick_Pause");
        Assert.DoesNotContain("interstitial shown", Log.ToString());
        Assert.StartsWith("scene MainMenu", Run("click GamePlay.BtnClick_Home", "wait 2.1"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Fills the scene's GameVariables with fixed results and saves the status, with the chosen and
    /// unlocked level both set to the given level.
    /// </summary>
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
        // Failing still credits the earned coins, 500 plus 215 gives 715, and leaves the unlocked
        // level at 3.
        string screen = Run("click NextScene.OnClick GameOver", "wait 2.1");
        Assert.Contains("  Panel_GameOver\n    Position: 2nd\n    TimeTaken: 00:01:05\n    EarnedCoins: 215\n", screen);
        Assert.DoesNotContain("Panel_NextLevel", screen);
        Assert.Equal(715, PlayerPrefs.GetInt(Constants.COINS, 0));
        Assert.Equal(3, PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 0));
        Assert.StartsWith("scene MainMenu", Run("click GameOver.BtnClick_Home", "wait 2.1"));
    }

    [Fact]
    public void APassOnTheLastLevelUnlocksNothingAndNextStaysThere()
    {
        // Passing level 10 unlocks no further level, and Next keeps 10 as the chosen level.
        Results(Constants.PASSED, 10);
        Run("click NextScene.OnClick GameOver", "wait 2.1", "click GameOver.BtnClick_Next");
        Assert.Equal(10, PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 0));
        Assert.Equal(10, PlayerPrefs.GetInt(Constants.LEVELID, 0));
    }
}
