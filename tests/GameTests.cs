/*
 * Drives fresh scenes through Scene.Frame and Scene.Touch and checks the bird's effects:
 * transform, Rigidbody, Animator parameters, PlayerPrefs totals, Global state and the console
 * lines that log captures. Game state lives in statics that Scene.Load does not reset, so each
 * test begins by loading a scene. Play also starts a run and zeroes two point totals.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Fresh scenes through the example's code.
public class GameTests {

    StringWriter log = new StringWriter();
    Transform bird => Scene.beo.transform;
    Rigidbody body => Scene.beo.GetComponent<Rigidbody>();
    /// <summary>
    /// The dictionary indexer throws if the controller has not yet set that parameter.
    /// </summary>
    object Parameter(string name) => Scene.beo.GetComponent<Animator>().parameters[name];

    void Play()
    {
        // Redirected before Load so that prints made during Awake and Start land in log.
        Console.SetOut(log);
        Global.score = 0;
        Scene.Load();
        GameManager.instance.StartGame();
        // PlayerPrefs is static and survives Scene.Load, so totals left by an earlier test are
        // cleared here.
        PlayerPrefs.SetInt("TotalPoints", 0);
        PlayerPrefs.SetInt("TotalPoints2", 0);
    }

    [Fact]
    public void FliesForwardAndDownOnlyWhilePlaying()
    {
        Scene.Load();
        Scene.Frame("wait");
        Assert.Equal(Vector3.zero, bird.position);
        GameManager.instance.StartGame();
        Scene.Frame("wait");
        Assert.True(bird.position.z > 0 && bird.position.y < 0);
        object last = Parameter("velocity_y");
        Scene.Frame("Obstacle");
        Scene.Frame("wait");
        Assert.Equal(last, Parameter("velocity_y"));
    }

    [Fact]
    public void FlapsOnTouchOrSpaceOnlyWhilePlayingAndEnabled()
    {
        Play();
        Scene.Frame("tap");
        Assert.Equal(BeoController.instance.maxVelocityY, Parameter("velocity_y"));
        Assert.Contains("audio Flap", log.ToString());
        // Frame has no word for Space, so the key is set directly; Engine.Frame clears it
        // afterwards.
        Input.key = KeyCode.Space;
        Scene.Frame("wait");
        Assert.Equal(BeoController.instance.maxVelocityY, Parameter("velocity_y"));
        BeoController.instance.DisableFlap();
        Scene.Frame("tap");
        Assert.NotEqual(BeoController.instance.maxVelocityY, Parameter("velocity_y"));
        GameManager.instance.GameOver();
        BeoController.instance.EnableFlap();
        float y = body.velocity.y;
        // Flap is enabled again, but the run is over, so velocity must not change.
        BeoController.instance.Flap();
        Assert.Equal(y, body.velocity.y);
    }

    [Fact]
    public void TiltSteersWithinRangeAndRollsOnlyWithAccelerometer()
    {
        Play();
        Scene.Frame("right");
        Assert.True(bird.position.x > 0 && bird.rotation.z < 0);
        // For a turn about z alone, rotation.z is the sine of half the roll angle, so Asin gives
        // that half angle; one idle frame is expected to halve it.
        float roll = MathF.Asin(bird.rotation.z);
        Scene.Frame("wait");
        Assert.Equal(roll / 2, MathF.Asin(bird.rotation.z), 5);
        // From 0.01 inside the edge, a full tilt would carry x past sideRange 3, but the bird must
        // stop at exactly ±3.
        bird.position = new Vector3(-2.99f, 0, 0);
        Scene.Frame("left");
        Assert.Equal(-3f, bird.position.x);
        bird.position = new Vector3(2.99f, 0, 0);
        Scene.Frame("right");
        Assert.Equal(3f, bird.position.x);
        BeoController.instance.Accelerometer = false;
        Scene.Frame("left");
        Assert.Equal(3f, bird.position.x);
    }

    /// <summary>
    /// Rows: 499 becomes 500 and unlocks, 500 becomes 501 and does not, Pickup's 999 becomes 1000
    /// and unlocks, and EdgeL3 at 500 does not.
    /// </summary>
    [Theory]
    [InlineData("Edge", "TotalPoints", 499, true)]
    [InlineData("Edge", "TotalPoints", 500, false)]
    [InlineData("Pickup", "TotalPoints2", 999, true)]
    [InlineData("EdgeL3", "TotalPoints3", 499, false)]
    public void ScoringAddsToItsOwnTotalAndUnlocksOnTheExactOne(string tag, string key, int total, bool unlocked)
    {
        Play();
        PlayerPrefs.SetInt(key, total);
        Scene.Frame(tag);
        Assert.Equal(total + 1, PlayerPrefs.GetInt(key));
        Assert.Equal("1", GameObject.Find("Score Text").GetComponent<TextMesh>().text);
        Assert.Contains("audio score", log.ToString());
        Assert.Equal(unlocked, Scene.unlock.activeSelf);
    }

    [Fact]
    public void CrashStopsTheBirdAndEndsTheRunOnce()
    {
        Play();
        Scene.Frame("tap");
        // Touch is called rather than Frame, so no physics step runs between the crash and the
        // checks.
        Scene.Touch("Obstacle", false);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal(0, BeoController.instance.curSpeed);
        Assert.Equal(1, Parameter("fall_type"));
        Assert.Contains("audio Hit", log.ToString());
        Assert.False(Global.gamePlaying);
        Scene.Touch("World", false);
        Assert.Equal(2, Parameter("fall_type"));
        // Split yields two pieces for one "banner shown", so the second hit must not end the run
        // again.
        Assert.Equal(2, log.ToString().Split("banner shown").Length);

        Play();
        Scene.Frame("tap");
        // As a trigger, World ends the run without stopping the upward flap.
        Scene.Touch("World", true);
        Assert.True(body.velocity.y > 0);
        Assert.False(Global.gamePlaying);
    }

    [Fact]
    public void CrashWhileSwappingGoesToTheSwapController()
    {
        Play();
        Scene.Frame("tap");
        // With swaping set, the World collision is expected to go through HitBeo: fall type 1,
        // swaping cleared, and the flap's upward velocity kept.
        Scene.Frame("swap");
        Scene.Touch("World", false);
        Assert.True(body.velocity.y > 0);
        Assert.Equal(1, Parameter("fall_type"));
        Assert.False(Scene.beo.GetComponent<BeoCollision>().swaping);
    }

    [Fact]
    public void FreezeStopsTheBirdAndUnFreezeLetsItGo()
    {
        Play();
        Scene.Frame("right");
        BeoController.instance.Freeze();
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal(Quaternion.identity, bird.rotation);
        // Freeze is expected to lower gravity to -0.01, and the tap frame that follows must
        // neither move the bird forward nor flap it.
        Assert.Equal(-0.01f, Physics.gravity.y);
        float z = bird.position.z;
        Scene.Frame("tap");
        Assert.Equal(z, bird.position.z);
        Assert.True(body.velocity.y < 0);
        BeoController.instance.UnFreeze();
        Scene.Frame("tap");
        Assert.True(bird.position.z > z && body.velocity.y > 0);
        Assert.Equal(BeoController.instance.gravity, Physics.gravity.y);
    }

    [Fact]
    public void ResetPutsTheBirdBackLevelAndStill()
    {
        Play();
        Scene.Frame("right");
        Scene.Frame("Obstacle");
        // Set by hand, since the scene's physics step never changes angularVelocity, and Reset
        // must zero it.
        body.angularVelocity = Vector3.up;
        BeoController.instance.Reset();
        Assert.Equal(Vector3.zero, bird.position);
        Assert.Equal(Quaternion.identity, bird.rotation);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal(Vector3.zero, body.angularVelocity);
        Assert.Equal(-0.01f, Physics.gravity.y);
        Assert.Equal(0, Parameter("fall_type"));
    }

    [Fact]
    public void SpeakingSetsAndClearsTheAnimatorFlag()
    {
        Play();
        BeoController.instance.Speaking();
        Assert.Equal(true, Parameter("speaking"));
        BeoController.instance.StopSpeaking();
        Assert.Equal(false, Parameter("speaking"));
    }

    [Fact]
    public void MusicAndBannerFollowTheRun()
    {
        // StartGame is not called yet, so the music started in Start and the banner loaded during
        // Load can be checked before the run.
        Console.SetOut(log);
        Scene.Load();
        AudioSource music = BackSound.instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Contains("banner loaded", log.ToString());
        GameManager.instance.StartGame();
        Assert.Contains("banner hidden", log.ToString());
        Scene.Frame("Obstacle");
        Assert.False(music.isPlaying);
        Assert.Contains("banner shown", log.ToString());
        AdManager.instance.DestroyAd();
        Assert.Contains("banner destroyed", log.ToString());
    }
}
