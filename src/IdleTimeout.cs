using UnityEngine;

public class IdleTimeout : MonoBehaviour {
    Vector3 lastPosition;
    Quaternion lastRotation;
    System.DateTime lastCheck = System.DateTime.Now;

    // Use this for initialization
    void Start()
    {
        // Captures the starting position, rotation and time as a baseline for later comparison.
        lastPosition = transform.position;
        lastRotation = transform.rotation;
        lastCheck = System.DateTime.Now;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
