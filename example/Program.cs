// Plays the engine's part: loads the scene, presses play, then runs one frame for each word.
using System;
using UnityEngine;

// Must run before StartGame, because GameManager.instance and the other instance fields are set
// only when Load sends Awake.
Scene.Load();
GameManager.instance.StartGame();
// Each command-line argument is played as one frame, and the summary of that frame is printed.
foreach (string word in args)
    Console.WriteLine(Scene.Frame(word));

public static class Scene {

    public static GameObject beo, unlock;

    // Builds the objects as the scene holds them, then sends Awake and Start.
    public static void Load()
    {
        // Clears only the object and coroutine lists, so statics such as Global, PlayerPrefs,
        // Input and Physics.gravity keep their values across loads.
        Engine.NewScene();
        new GameObject("Score Text").AddComponent<TextMesh>();

        beo = new GameObject("Beo");
        beo.AddComponent<Rigidbody>();
        beo.AddComponent<Animator>();
        BeoController controller = beo.AddComponent<BeoController>();
        controller.speed = 5;
        controller.sideSpeed = 4;
        controller.sideRange = 3;
        controller.rotSpeed = 30;
        controller.gravity = -20;
        controller.jumpForce = 300;
        controller.maxVelocityY = 5;
        controller.Accelerometer = true;
        // Created inactive, so the summary's "stage unlocked" appears only once something sets it
        // active.
        unlock = new GameObject("Unlock Stage");
        unlock.SetActive(false);
        beo.AddComponent<BeoCollision>().UnlockStageGame = unlock;
        beo.AddComponent<BeoSwapController>();

        GameObject sound = new GameObject("Sound Manager");
        sound.AddComponent<AudioSource>();
        // SoundManager.PlayingSound matches these names exactly, so "score" must stay lower-case.
        sound.AddComponent<SoundManager>().clips = new[] { new AudioClip { name = "Flap" }, new AudioClip { name = "score" }, new AudioClip { name = "Hit" } };
        GameObject music = new GameObject("Back Sound");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "Music" };
        music.AddComponent<BackSound>();
        new GameObject("Ad Manager").AddComponent<AdManager>();
        new GameObject("Game Manager").AddComponent<GameManager>();

        // Every object gets Awake before any gets Start, so a Start such as GameManager's can use
        // instance fields set in other objects' Awake.
        Engine.Send("Awake");
        Engine.Send("Start");
    }

    // An object of that tag reaching the bird.
    public static void Touch(string tag, bool trigger)
    {
        // The new object registers itself in the scene and stays there until the next Load.
        GameObject other = new GameObject(tag) { tag = tag };
        if (trigger)
            beo.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
        else
            beo.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
    }

    public static string Frame(string word)
    {
        switch (word)
        {
            case "tap": Input.touch = true; break;
            case "left": Input.acceleration = new Vector3(-1, 0, 0); break;
            case "right": Input.acceleration = new Vector3(1, 0, 0); break;
            case "swap": beo.GetComponent<BeoCollision>().swaping = true; break;
            case "wait": break;
            // Any other word, such as Edge or Pickup, arrives as a trigger with that tag.
            case "Obstacle": case "World": Touch(word, false); break;
            default: Touch(word, true); break;
        }
        // Runs after the input is set, and Engine.Frame then clears it, so each word's input lasts
        // this frame only.
        Engine.Frame();
        return $"{word}: position {beo.transform.position}, velocity y {beo.GetComponent<Rigidbody>().velocity.y:F2}, score {GameObject.Find("Score Text").GetComponent<TextMesh>().text}, "
            + (Global.gamePlaying ? "playing" : "over") + (unlock.activeSelf ? ", stage unlocked" : "");
    }
}
