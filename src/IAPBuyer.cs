using UnityEngine;

public class IAPBuyer : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Moves on to "MultiplayerMenu" at once. DisconnectPlayer spares the object named
        // "IAPBuyer".
        Application.LoadLevel("MultiplayerMenu");
	}
}
