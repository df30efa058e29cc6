using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine stand-in is one per process: each test starts from an empty engine, empty PlayerPrefs
/// in a folder of its own, and no singletons or static event handlers left by an earlier test.
/// </summary>
public abstract class TestBase : IDisposable
{
    protected readonly string dataPath;

    protected TestBase()
    {
        dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        Application.Reset();
        // The stand-ins clear their own state on Application.Reset; the game's statics are cleared here.
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly && (field.FieldType == type || typeof(Delegate).IsAssignableFrom(field.FieldType)))
                {
                    field.SetValue(null, null);
                }
            }
        }
        AppStore.answerPaid = false;
    }

    /// <summary>Steps the engine for the given game time at 30 frames a second.</summary>
    protected static void Wait(float seconds)
    {
        for (int i = 0; i < (int)Math.Round(seconds * 30); i++)
        {
            Application.Step(1f / 30f);
        }
    }

    public void Dispose()
    {
        Application.Reset();
        try
        {
            Directory.Delete(dataPath, true);
        }
        catch (IOException)
        {
        }
    }
}
