/*
 * Starts and ends a run through shared state: StartGame zeroes Global.score, sets gamePlaying,
 * hides the banner and starts flapping; GameOver clears gamePlaying, stops the music and shows the
 * banner.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager instance;

    void Awake () { instance = this; }

    void Start () {
        BackSound.instance.PlaySound();
    }

    // Called by the scene's play button.
    public void StartGame()
    {
        Global.score = 0;
        Global.gamePlaying = true;
        AdManager.instance.HideAd();
        BeoController.instance.StartFlapping();
    }

    public void GameOver()
    {
        Global.gamePlaying = false;
        BackSound.instance.StopSound();
        AdManager.instance.ShowAd();
    }
}
