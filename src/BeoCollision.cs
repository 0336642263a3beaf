/*
 * Turns the player's physics contacts into game events. Touching an obstacle or the world stops
 * the bird, plays the hit sound and ends a running game. Passing a scoring trigger raises
 * Global.score, shows it on the score text, adds one to a saved total for that trigger kind and
 * may activate the unlock object.
 */
using UnityEngine;

public class BeoCollision : MonoBehaviour {

    int fallType = 0;
    
    /// <summary>
    /// Set by other code; when true, hits go to BeoSwapController and the BeoController velocity is
    /// left unchanged.
    /// </summary>
    public bool swaping = false;
    
    TextMesh score;

    public GameObject UnlockStageGame;

    void Awake()
    {
        score = GameObject.Find("Score Text").GetComponent<TextMesh>();
    }

    void Start()
    {
        score.text = Global.score.ToString();
    }
    
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Obstacle" || other.gameObject.tag == "World")
        {
            if (!swaping)
                BeoController.instance.rigidbody.velocity = Vector3.zero;

            // fallType is 1 for obstacles and 2 for the world, and BeoController.Hit passes it to
            // the animator as fall_type.
            if (other.gameObject.tag == "Obstacle")
                fallType = 1;
            else if (other.gameObject.tag == "World")
                fallType = 2;

            if (swaping)
                BeoSwapController.instance.HitBeo();
            else
                BeoController.instance.Hit(fallType);

            SoundManager.instance.PlayingSound("Hit");
            
            if (Global.gamePlaying)
                GameManager.instance.GameOver();
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Pickup")
        {
            // Pickup triggers add to TotalPoints2, Edge triggers to TotalPoints and EdgeL3
            // triggers to TotalPoints3; each also adds one to Global.score.
            Global.score++;
            IncreaseTotalPoints2();
            score.text = Global.score.ToString();
            SoundManager.instance.PlayingSound("score");
            UnlockStage();
        }
        else if (other.gameObject.tag == "Edge")
        {
            Global.score++;
            IncreaseTotalPoints1();
            score.text = Global.score.ToString();
            SoundManager.instance.PlayingSound("score");
            UnlockStage();
        }
        else if (other.gameObject.tag == "EdgeL3")
        {
            Global.score++;
            IncreaseTotalPoints3();
            score.text = Global.score.ToString();
            SoundManager.instance.PlayingSound("score");
            UnlockStage();
        }
        else if (other.gameObject.tag == "World")
        {
            fallType = 2;
            BeoController.instance.Hit(fallType);
            SoundManager.instance.PlayingSound("Hit");
            
            if (Global.gamePlaying)
                GameManager.instance.GameOver();
        }
    }

    void IncreaseTotalPoints1()
    {
        // The stored count defaults to 0, so the first point saved makes it 1.
        PlayerPrefs.SetInt("TotalPoints", PlayerPrefs.GetInt("TotalPoints", 0) + 1);
    }

    void IncreaseTotalPoints2()
    {
        PlayerPrefs.SetInt("TotalPoints2", PlayerPrefs.GetInt("TotalPoints2", 0) + 1);
    }

    void IncreaseTotalPoints3()
    {
        PlayerPrefs.SetInt("TotalPoints3", PlayerPrefs.GetInt("TotalPoints3", 0) + 1);
    }

    void UnlockStage()
    {
        int total = PlayerPrefs.GetInt("TotalPoints");
        int total2 = PlayerPrefs.GetInt("TotalPoints2");
        // The check uses exact equality, so only the pickup that makes a total exactly 500 or 1000
        // activates the object. For example, an Edge pickup at 499 makes 500 and activates it, but
        // one at 501 does not unless TotalPoints2 is then exactly 1000. TotalPoints3 is never
        // checked.
        if (total == 500 || total2 == 1000)
        {
            UnlockStageGame.SetActive(true);
        }
    }
}
