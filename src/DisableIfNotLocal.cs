/*
 * Destroys this object on every peer that does not own its network view, so only the owner keeps
 * it.
 */
using UnityEngine;

public class DisableIfNotLocal : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (networkView.isMine==false)
        {
            Debug.Log("Destroying");
            Destroy(gameObject);
        }
	}
}
