using UnityEngine;

public class DontRender : MonoBehaviour {
    public GameObject MyPlayer;
	// Use this for initialization
	void Start () {
	    // Hides this renderer only on the owner's view of its own player.
	    if(MyPlayer.GetComponent<NetworkView>().isMine)
        {
            renderer.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
