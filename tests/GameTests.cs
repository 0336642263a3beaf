using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test loads a fresh scene through the example's code; the engine's state is static, so they run one at a time.
public class GameTests {

    StringWriter log = new StringWriter();

    void Play()
    {
        Console.SetOut(log);
        Scene.Load();
        GameManager.instance.StartGame();
    }

    [Fact]
    public void RunScoresThenCrashes()
    {
        Play();
        Scene.Frame("tap");
        Scene.Frame("Edge");
        Assert.EndsWith("score 2, playing", Scene.Frame("Pickup"));
        Assert.EndsWith("score 2, over", Scene.Frame("Obstacle"));
    }
}
