using UnityEngine;

/// <summary>
/// Runs only on remote copies of a player; the owner disables it in Start.
/// </summary>
public class AnimationHack : MonoBehaviour {
    System.DateTime lastAnim = System.DateTime.Now;
    int duration = 10000;
	// Use this for initialization
	void Start () {
        if (networkView.isMine)
            enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
        // The duration is in milliseconds, so 10000 replays "f_hit" at most once every ten
        // seconds.
        if ((System.DateTime.Now - lastAnim).TotalMilliseconds > duration)
        {
            lastAnim = System.DateTime.Now;
            animation.Play("f_hit");
        }
	}
}
