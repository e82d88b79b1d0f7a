using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state (Tool, PlayerPrefs, the scene): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty store and drives the example's scene with its commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected Scene scene;

    protected GameTest()
    {
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "bumper-test-" + Guid.NewGuid());
        Tool.skinCode = Tool.proSkin = Skin.Red;
    }

    public void Dispose()
    {
        Engine.Clear();
        File.Delete(PlayerPrefs.file);
    }

    protected Scene Open()
    {
        // A static that a real run starts with once.
        MapControl.mapList.Clear();
        scene = new Scene();
        Do("wait 0.1");
        return scene;
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            scene.Command(command, Console.Out);
        }
    }

    protected GameObject Get(GameObject parent, string path)
    {
        foreach (string name in path.Split('/'))
        {
            parent = parent.transform.Find(name).gameObject;
        }
        return parent;
    }

    protected static string SpriteOf(GameObject go)
    {
        return (go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>().sprite)?.name;
    }

    protected static void RunUntil(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; !done(); t += Engine.fixedDeltaTime)
        {
            Assert.True(t < seconds, "timed out");
            Engine.Frame();
        }
    }

    /// <summary>
    /// Play, the loading and the countdown, up to the frame the round starts.
    /// </summary>
    protected PlayerCntroller StartRound()
    {
        Do("tap Play");
        RunUntil(() => Tool.isStart);
        return scene.player.GetComponent<PlayerCntroller>();
    }

    // Leaves the player with the first opponent alone, the others off the stage's scene.
    protected AIController OneOpponent()
    {
        scene.opponents.Skip(1).ToList().ForEach(o => o.SetActive(false));
        return scene.opponents[0].GetComponent<AIController>();
    }
}
