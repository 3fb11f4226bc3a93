using System;
using UnityEngine;
using Xunit;

// The host's scene and clock are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its own scene, as a Unity scene and its inspector would, and runs the host's
/// loop at 60 frames a second.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
    }

    protected static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.tag = tag;
        return go;
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Host.Frame(1f / 60);
        }
    }
}
