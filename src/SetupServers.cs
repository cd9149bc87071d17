/*
 * In Awake, points the master server, the NAT facilitator and the relay proxy at one fixed host,
 * each on its own port.
 */
using UnityEngine;

public class SetupServers : MonoBehaviour
{
    void Awake()
    {
        MasterServer.ipAddress = "203.0.113.24";
        MasterServer.port = 23466;
        Network.natFacilitatorIP = "203.0.113.24";
        Network.natFacilitatorPort = 50005;
        Network.proxyIP = "203.0.113.24";
        Network.proxyPort = 10746;
    }
}
