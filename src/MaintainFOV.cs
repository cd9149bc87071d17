using UnityEngine;

public class MaintainFOV : MonoBehaviour {
    public Camera CameraToUse;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Follows CameraToUse's field of view every frame, so zoom changes carry over to this
	    // camera.
	    if(camera.fieldOfView != CameraToUse.fieldOfView)
        {
            camera.fieldOfView = CameraToUse.fieldOfView;
        }
	}
}
