/*
 * Persistent manager that, when a player connects, sends the session state to all peers by RPC:
 * the game type, the team scores for modes other than free-for-all, and the loaded level name. The
 * game type is kept in PlayerPrefs and read through the GameType property, and the receiving
 * handlers write incoming values back into PlayerPrefs. On quit, a server unregisters from the
 * master server before disconnecting.
 */
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
    private bool dedicatedServer;

    public GameType GameType
    {
        get { return (GameType) PlayerPrefs.GetInt("GameType"); }
    }

    void Start()
    {
        // Keeps this object, and its network view, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    private GameObject FindPlayer()
    {
        foreach (GameObject usr in GameObject.FindGameObjectsWithTag("Player"))
        {
            NetworkView view = usr.GetComponent<NetworkView>();
            if (view.isMine)
            {
                return usr;
            }
        }

        return null;
    }

    void OnPlayerConnected(NetworkPlayer player)
    {
        networkView.RPC("SetGameType", RPCMode.All, (int) GameType);
        if (GameType != GameType.FFA)
        {
            int redScore = 0;
            int blueScore = 0;
            // A host that also plays reads scores through the Score display's component; a
            // dedicated server reads the Score component on this object instead.
            if (PlayerPrefs.GetInt("DedicatedServer") != 1)
            {
                redScore = GameObject.Find("Score").GetComponent<ScoreDisplay>().score.RedScore;
                blueScore = GameObject.Find("Score").GetComponent<ScoreDisplay>().score.BlueScore;
            }
            else
            {
                redScore = gameObject.GetComponent<Score>().RedScore;
                blueScore = gameObject.GetComponent<Score>().BlueScore;
            }
            networkView.RPC("SetTeamScore", RPCMode.All, redScore, blueScore);
        }

        // Sent after the game type and team scores on the same view.
        networkView.RPC("SetLevel", RPCMode.All,
                        Application.loadedLevelName);
        Debug.Log("Player connected from " + player.ipAddress + ":" + player.port);
    }

    void OnApplicationQuit()
    {
        if (Network.peerType == NetworkPeerType.Server)
        {
            MasterServer.UnregisterHost();
        }
        // The argument is a timeout in milliseconds for notifying the connections.
        Network.Disconnect(1000);
    }

    [RPC]
    private void SetLevel(string level)
    {
    }

    [RPC]
    private void SetGameType(int gameType)
    {
        Debug.Log("Setting game type");
        PlayerPrefs.SetInt("GameType", gameType);
    }

    [RPC]
    private void SetTeamScore(int redScore, int blueScore)
    {
        Debug.Log("Setting team score");
        PlayerPrefs.SetInt("RedScore", redScore);
        PlayerPrefs.SetInt("BlueScore", blueScore);
    }
}
