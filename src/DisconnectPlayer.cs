using UnityEngine;

public class DisconnectPlayer : MonoBehaviour {
	void OnMouseDown () {
        // If we are the host, we clean up as well since the host != server
        if (Network.peerType == NetworkPeerType.Server)
        {
            MasterServer.UnregisterHost();
        }

        // Actually shut ourselves down
        Network.Disconnect(1000);

        // Get rid of GUI components, since they all stem from this file
        foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
            if(go.name!="IAPBuyer")
                Destroy(go);

        // Restart the scene since all we've done is get rid of GUI
        Application.LoadLevel("Connect");
	}
}
