/*
 * Hides the "Goal2" marker at start. The first Player-tagged object to enter this trigger shows
 * the marker, starts the hostage following, and shows a HUD message. This object then destroys
 * itself, so the trigger fires only once.
 */
using UnityEngine;

public class Mansion_Goal1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled = false;
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled = true;
            GameObject.Find("Hostage").GetComponent<FollowPlayer>().enabled = true;
            GameObject hud = (GameObject)Resources.Load("HUDMessage");
            // The text is set on the loaded prefab before Instantiate, so the new copy carries it.
            hud.GetComponent<GUIText>().text = "Escort the hostage to the rear exit.";
            Instantiate(hud);
            Destroy(this.gameObject);
        }
    }
}
