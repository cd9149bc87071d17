/*
 * When the level starts on a connected peer, sends OnNetworkLoadedLevel to every game object,
 * including this one. That handler network-instantiates ObjectToSpawn at a random SpawnPoint. When
 * a player leaves, their RPCs in group 0 and their network-instantiated objects are removed.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public Transform ObjectToSpawn;

    void Start()
    {
        if (Network.peerType != NetworkPeerType.Disconnected)
        {
            foreach (GameObject go in FindObjectsOfType(typeof (GameObject)))
                go.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnNetworkLoadedLevel()
    {
        GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
        // The integer overload excludes the upper bound, so any index from 0 to Length - 1 can be
        // picked.
        GameObject spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
        GameObject usr = Network.Instantiate(ObjectToSpawn, spawnPoint.transform.position, spawnPoint.transform.rotation, 0) as GameObject;
    }

    void OnPlayerDisconnected(NetworkPlayer player)
    {
        Network.RemoveRPCs(player, 0);
        Network.DestroyPlayerObjects(player);
    }
}
