/*
 * Sets up a networked player object for its peer. Remote copies lose their input, look, health,
 * score and block-placing scripts. The local copy turns on its own camera, audio listener and gun
 * camera.
 */
using UnityEngine;

public class DisableControls : MonoBehaviour {
	public Camera camera;
    public Camera bodyCamera;
    public Camera gunCamera;
    public GameObject weapons;

	// Use this for initialization
	void Start () {
        // The player object is kept alive across scene loads.
        DontDestroyOnLoad(gameObject);
		//cast needed for external compatability!
		if(networkView.isMine==false)
		{
			(gameObject.GetComponent("FPSInputController") as MonoBehaviour).enabled = false;
			(gameObject.GetComponent("VCFirstPersonControl") as MonoBehaviour).enabled = false;
            (gameObject.GetComponent("TouchLook") as MonoBehaviour).enabled = false;
            (camera.GetComponent("TouchLook") as MonoBehaviour).enabled = false;

            // Remote copies must not run local-only logic such as health, score or building, or
            // each peer would simulate the other players.
            GetComponent<HealthController>().enabled = false;
            GetComponent<Score>().enabled = false;
            GetComponent<BlockPlacer>().enabled = false;
		}
		else
		{
            camera.enabled = true;
            camera.GetComponent<AudioListener>().enabled = true;
            gunCamera.enabled = true;
		}
	}
}
