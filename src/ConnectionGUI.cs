/*
 * Starts a server as soon as this peer is not connected, with 32 slots in dedicated mode and 15
 * otherwise. Outside dedicated mode it then broadcasts OnNetworkLoadedLevel to every game object.
 * A client connection broadcasts the same message.
 */
using UnityEngine;

public class ConnectionGUI : MonoBehaviour {
    bool dedicatedServer;
    // We store the IP, port, listenPort and nat as member variables:
    string remoteIP = "127.0.0.1";
    int remotePort = 25000;
    int listenPort = 25000;
    bool useNAT = true;


    // Use this for initialization
    void Start () {
        Application.runInBackground = true;
        dedicatedServer = PlayerPrefs.GetInt("DedicatedServer") == 1;
    }

    void Update()
    {
        // This check runs every frame, so a peer that drops back to Disconnected starts a server
        // again. A player name of "Player" is stored if none is set.
        if (Network.peerType == NetworkPeerType.Disconnected)
        {
            useNAT = true;
            Network.useProxy = false;
            if (PlayerPrefs.GetString("PlayerName") == string.Empty)
                PlayerPrefs.SetString("PlayerName", "Player");
            string gameName = PlayerPrefs.GetString("PlayerName") + "'s game";
            // The NAT flag passed here is always true, because it is reset just above.
            Network.InitializeServer(dedicatedServer ? 32 : 15, listenPort, useNAT);
            if (!dedicatedServer)
            {
                // DontRequireReceiver lets objects without an OnNetworkLoadedLevel handler ignore
                // the message without an error.
                foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
                    go.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    void OnGUI()
    {
        GUI.skin.font = (Font)Resources.Load("Commodore");
        if (Network.peerType == NetworkPeerType.Server)
        {
            string IP = Network.player.externalIP;
            string port = Network.player.port.ToString();
        }
    }

    void OnConnectedToServer()
    {
        foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
            go.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
    }
}
