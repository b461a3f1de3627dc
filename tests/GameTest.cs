using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example afresh, in MainMenu, with the log and standard output caught.</summary>
public abstract class GameTest
{
    protected readonly StringWriter Log = new StringWriter(), Output = new StringWriter();

    protected GameTest()
    {
        Console.SetError(Log);
        Console.SetOut(Output);
        Program.Start();
    }

    /// <summary>Types the commands into the example and returns the last screen.</summary>
    protected static string Run(params string[] commands)
    {
        string screen = Program.Screen();
        foreach (string command in commands) screen = Program.Run(command);
        return screen;
    }

    protected static GameObject Obj(string name)
    {
        return Engine.Objects().First(g => g.name == name);
    }

    protected static bool Shown(string name)
    {
        return Engine.Objects().Any(g => g.name == name);
    }

    /// <summary>Clears every rewarded advertiser's ready flag in the ad stand-in.</summary>
    protected static void NoVideos()
    {
        Advertisements.Instance.GetRewardedAdvertisers().ForEach(a => a.ready = false);
    }

    /// <summary>Starts a race on the saved level with the saved car, as NextScene.OnClick does.</summary>
    protected static string Race(int level, int car)
    {
        PlayerPrefs.SetInt(Constants.LEVELID, level);
        PlayerPrefs.SetInt(Constants.PLAYERCARID, car);
        return Run("click NextScene.OnClick GamePlay", "wait 2.1");
    }
}
