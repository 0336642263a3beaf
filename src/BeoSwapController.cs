using UnityEngine;

public class BeoSwapController : MonoBehaviour {

    public static BeoSwapController instance;

    void Awake () { instance = this; }

    /// <summary>
    /// A hit ends the swap; the bird dives.
    /// </summary>
    public void HitBeo()
    {
        GetComponent<BeoCollision>().swaping = false;
        BeoController.instance.Hit(1);
    }
}
