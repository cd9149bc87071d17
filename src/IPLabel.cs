/*
 * Updates this object's GUIText to the peer's external IP every frame.
 */
using UnityEngine;

public class IPLabel : MonoBehaviour {
	
	void Start () {
	}
    void Update()
    {
	    this.GetComponent<GUIText>().text = "IP: "+Network.player.externalIP;
    }
}
