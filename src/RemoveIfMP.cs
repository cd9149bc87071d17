/*
 * Destroys its object on any frame where the network peer type is anything other than
 * disconnected.
 */
using UnityEngine;

public class RemoveIfMP : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
        if(Network.peerType != NetworkPeerType.Disconnected)
        {
            Destroy(gameObject);
        }
	}
}
