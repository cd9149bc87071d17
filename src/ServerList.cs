/*
 * Lists public games from the master server and connects to a chosen one. Awake requests the host
 * list, and OnGUI requests it again every 10 seconds while drawing the latest polled list one page
 * at a time, starting at StartNumber. ServerListNext advances StartNumber. The RPC handlers load a
 * named scene when it is not already loaded, and store the game type and team scores in
 * PlayerPrefs.
 */
using UnityEngine;
using System;

public class ServerList : MonoBehaviour
{
    /// <summary>
    /// Game name used both to register and to search on the master server; RegisterOnMasterServer
    /// uses it as well.
    /// </summary>
    public static string MasterGameName = "Block Warfare Ammonite";
    public int StartNumber;
    public int ServersPerPage = 4;
    private DateTime lastRefresh = DateTime.Now;

    void Awake()
    {
        MasterServer.RequestHostList(MasterGameName);
    }

    void Start()
    {
    }

    void OnGUI()
    {
        if ((DateTime.Now - lastRefresh).TotalSeconds > 10)
        {
            lastRefresh = DateTime.Now;
            MasterServer.RequestHostList(MasterGameName);
        }

        GUI.skin.font = (Font) Resources.Load("Commodore");
        HostData[] data = MasterServer.PollHostList();
        GUILayout.BeginArea(new Rect(0, Screen.height / 4, Screen.width, Screen.height));
        if (data.Length > 0)
        {
            // Next is shown only when entries remain beyond this page, and is hidden again only
            // when the list is empty.
            if (data.Length > StartNumber + ServersPerPage)
            {
                GameObject.Find("Next").GetComponent<GUIText>().enabled = true;
            }

            // Example: with StartNumber 4, ServersPerPage 4 and 6 hosts, entries 4 and 5 are
            // drawn.
            for (int i = StartNumber; i < (StartNumber + ServersPerPage) && i < data.Length; ++i)
            {
                HostData element = data[i];
                // Full games are skipped but still use a slot, so a page can show fewer than
                // ServersPerPage rows.
                if (element.connectedPlayers < element.playerLimit)
                {
                    GUILayout.BeginHorizontal();
                    string name = element.gameName + " " + element.connectedPlayers
                                      + "/" + element.playerLimit;
                    GUILayout.Label(name);
                    // The comment carries the host's address: RegisterOnMasterServer passes its
                    // external IP as the comment.
                    string hostInfo = element.comment;
                    GUILayout.Space(5);
                    GUILayout.FlexibleSpace();
                    if (GUILayout.Button("Connect"))
                    {
                        // The relay proxy is used for every host except those whose game name
                        // contains a fixed marker, compared case-insensitively.
                        bool useNat = !element.gameName.ToLower().Contains("northwind");
                        Connect(hostInfo, element.port, useNat);
                    }

                    GUILayout.EndHorizontal();
                }
            }
        }
        else
        {
            GameObject.Find("Next").GetComponent<GUIText>().enabled = false;
            // Resets paging so that a list which reappears starts at its first page.
            StartNumber = 0;
            GUILayout.Label("Searching for public games...");
        }

        GUILayout.EndArea();
    }

    void Connect(string ip, int port, bool useNAT)
    {
        Network.useProxy = useNAT;
        Network.Connect(ip, port);
        PlayerPrefs.SetString("LastIp", ip);
        GameObject.Find("Connecting").GetComponent<GUIText>().enabled = true;
    }

    void Connect(HostData element)
    {
        Network.useProxy = element.useNat;
        Network.Connect(element.guid);
        PlayerPrefs.SetString("LastIp", element.ip.ToString());
    }

    void OnConnectedToServer()
    {
        Debug.Log("Connected!!!");
    }

    [RPC]
    private void SetLevel(string level)
    {
        Debug.Log("Setting level");
        if (Application.loadedLevelName != level)
        {
            Application.LoadLevel(level);
        }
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
