using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and saves into a folder of its own.
/// </summary>
public abstract class SceneTest : IDisposable
{
    // The order of each side's poses in what Scenes returns.
    protected const int Idle = 0, Clash = 1, Win = 2, Death = 3;

    protected readonly string saveFolder = Directory.CreateTempSubdirectory().FullName;

    protected SceneTest()
    {
        Engine.Clear();
        Application.persistentDataPath = saveFolder;
    }

    public void Dispose() => Directory.Delete(saveFolder, true);

    protected static void Frames(float seconds)
    {
        for (float t = 0f; t < seconds; t += 0.01f)
        {
            Engine.RunFrame(0.01f);
        }
    }

    protected static void FramesUntilSignal(DuelManager manager)
    {
        while (manager.state == DuelManager.GameState.BEFORE_ROUND)
        {
            Engine.RunFrame(0.01f);
        }
    }

    protected static void Press(KeyCode key)
    {
        Engine.Press(key);
        Engine.RunFrame(0.01f);
    }
}
