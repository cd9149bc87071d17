/*
 * Writes the stored player name into the name label, but only for the player owned by this peer
 * and only when a name is stored; otherwise the mesh text is left as it is.
 */
using UnityEngine;

public class NameTag : MonoBehaviour
{
    public GameObject MyPlayer;

    void Start()
    {
        if (MyPlayer.GetComponent<NetworkView>().isMine)
        {
            if (PlayerPrefs.GetString("PlayerName") != string.Empty)
            {
                GetComponent<TextMesh>().text = PlayerPrefs.GetString("PlayerName"); 
            }
        }
    }
    void Update()
    {
     
    }
}
