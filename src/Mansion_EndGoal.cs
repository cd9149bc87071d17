/*
 * Once its mesh renderer is enabled, a Player-tagged object entering the trigger stores "City2" as
 * the current level and opens the "Loading" scene.
 */
using UnityEngine;

public class Mansion_EndGoal : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (!GetComponent<MeshRenderer>().enabled)
            return;

        if (other.gameObject.tag == "Player")
        {
            // The "Loading" scene is entered with this PlayerPrefs value already set.
            PlayerPrefs.SetString("CurrentLevel", "City2");
            Application.LoadLevel("Loading");
        }
    }
}
