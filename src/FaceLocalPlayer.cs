/*
 * Turns this object to face the first enabled camera named "Camera" every frame. It searches again
 * whenever it has no camera, for example after that camera is destroyed.
 */
using UnityEngine;

public class FaceLocalPlayer : MonoBehaviour {
    Camera mainCam;
	// Use this for initialization
	void Start () {
        FindCam();
	}
	
	// Update is called once per frame
	void Update () {
	    // If no such camera exists yet, the search simply repeats on the next frame.
	    if(mainCam == null)
        {
            FindCam();
        }
        if(mainCam!=null)
	        this.transform.LookAt(mainCam.transform);
	}

    void FindCam()
    {
        foreach (Camera c in Camera.allCameras)
        {
            if (c.enabled)
            {
                if(c.name == "Camera")
                {
                    mainCam = c;
                    break;
                }
            }
        }
    }
}
