/*
 * Loads the "TBC" scene when an object named "Hostage" enters the trigger. This only happens while
 * this object's mesh renderer is enabled.
 */
using UnityEngine;

public class City2_EndGoal : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (!GetComponent<MeshRenderer>().enabled)
            return;

        if (other.gameObject.name == "Hostage")
        {
            Application.LoadLevel("TBC");
        }
    }
}
