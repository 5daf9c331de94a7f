using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One start of the program as the example joins it: a data folder, the server stand-in, TitleScene.
public sealed class GameRun : IDisposable
{
    public readonly string DataDir;

    public GameRun(string dataDir = null, Action<string> operatorFiles = null)
    {
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(DataDir, "Server"));
        if (operatorFiles != null)
            operatorFiles(Path.Combine(DataDir, "Server"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "7");
        UnityHost.Reset();
        // The game's statics that a start fills up; one process runs many starts here.
        UserMgr._MaxCharLv = 0;
        UserMgr._AllWeaponList.Clear();
        UserMgr._AllShieldList.Clear();
        UserMgr._AllAccessoriList.Clear();
        ExampleHost.Start();
    }

    public void Run(params string[] commands)
    {
        foreach (string c in commands)
            ExampleHost.Run(c);
    }

    public bool Shows(string nameOrPath)
    {
        return UnityHost.Find(nameOrPath) != null;
    }

    public void Dispose()
    {
        ExampleHost.Stop();
        UnityHost.Reset();
    }
}
