using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: a temporary persistent data folder, no saved progress, and
/// the startup scene loaded by the host's scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        File.Delete(SavePath);
        Play.Boot();
    }

    protected static string SavePath
    {
        get { return Path.Combine(Application.streamingAssetsPath, "Runtime.dll"); }
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        File.Delete(SavePath);
    }
}
