/*
 * Plays a networked character's animations. The owning instance watches its CharacterController
 * velocity and sends StartWalk or StopWalk to all peers only when the idle/walking state changes.
 * The other RPC handlers play hit, die and respawn clips or set name and rank, and most act only
 * when the passed view ID equals this network view's ID. player caches the Player object owned by
 * this peer, looked up lazily in Update, and lets ShootAnim and HitAnim ignore that player.
 */
using UnityEngine;

public class NetworkAnimations : MonoBehaviour
{
    private GameObject player;
    /// <summary>
    /// Last state announced to peers; comparing against it sends one RPC per transition rather than
    /// one every frame.
    /// </summary>
    private WalkState state;
    public TextMesh NameTag;

    void Update()
    {
        // Retried each frame until a Player-tagged object owned by this peer exists.
        if (player == null)
        {
            FindPlayer();
        }
     
        if (networkView.isMine)
        {
            CharacterController charCtrl = GetComponent<CharacterController>();
            if (charCtrl.velocity != Vector3.zero)
            {
                if (state == WalkState.Idle)
                {
                    state = WalkState.Walking;
                    networkView.RPC("StartWalk", RPCMode.All, networkView.viewID);
                }
            }
            else if (state != WalkState.Idle)
            {
                state = WalkState.Idle;
                networkView.RPC("StopWalk", RPCMode.All, networkView.viewID);
            }
        }
    }

    private void FindPlayer()
    {

        foreach (GameObject usr in GameObject.FindGameObjectsWithTag("Player"))
        {
            NetworkView view = usr.GetComponent<NetworkView>();
            if (view.isMine)
            {
                player = usr;
            }
        }
    }

    [RPC]
    private void StartWalk(NetworkViewID viewId)
    {
        if (viewId == networkView.viewID)
        {
            animation.Play("f_walk");
        }
   }

    [RPC]
    private void StopWalk(NetworkViewID viewId)
    {
        if (viewId == networkView.viewID)
        {
            animation.Stop("f_walk");
        }
    }

    [RPC]
    private void ShootAnim(NetworkViewID viewId)
    {
        // Returns early when the ID belongs to this peer's own player, so this RPC plays the hit
        // clip and sound only on other characters.
        if (player != null && player.networkView.viewID == viewId)
        {
            return;
        }
		
        // Searches every player rather than using this object, so the clip plays on whichever
        // character owns viewId.
        foreach (GameObject usr in GameObject.FindGameObjectsWithTag("Player"))
        {
            NetworkView view = usr.GetComponent<NetworkView>();
            if (view.viewID == viewId)
            {
                usr.animation.Play("f_hit");
                // Sends PlaySound to that player object and all of its children.
                usr.BroadcastMessage("PlaySound");
            }
        }
    }

    [RPC]
    private void HitAnim(NetworkViewID viewId)
    {
        if (player != null && player.networkView.viewID == viewId)
        {
            return;
        }

        if (viewId == networkView.viewID)
        {
            animation.Play("f_hit");
        }
    }

    [RPC]
    private void HitAnim2(NetworkViewID viewId)
    {

        // Unlike HitAnim, this also plays for the player owned by this peer.
        if (viewId == networkView.viewID)
        {
            animation.Play("f_hit");
        }
    }

    [RPC]
    private void DieAnim(NetworkViewID viewId)
    {
        if (viewId == networkView.viewID)
        {
            // Speed is set back to forward here because RespawnAnim leaves the same clip at speed
            // -1.
            animation["f_die"].speed = 1.0f;
            animation.Play("f_die");
        }
    }

    [RPC]
    private void RespawnAnim(NetworkViewID viewId)
    {
        if (viewId == networkView.viewID)
        {
            // Reuses the death clip at speed -1, so it plays in reverse.
            animation["f_die"].speed = -1.0f;
            animation.Play("f_die");
            animation["f_die"].normalizedTime = 0.0f;
        }
    }

    [RPC]
    private void SetName(NetworkViewID viewId, string playerName)
    {
        if (viewId == networkView.viewID)
        {
            NameTag.text = playerName;
            // The name goes both to the visible tag and to the ClassManager on the same object.
            GetComponent<ClassManager>().PlayerName = playerName;
        }
    }
    [RPC]
    private void SetRank(NetworkViewID viewId, string rank)
    {
        if (viewId == networkView.viewID)
        {
            GetComponent<ClassManager>().PlayerRank = rank;
        }
    }
}
