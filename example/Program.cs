/*
 * Picks a run from the arguments and prints what the scripts left behind. "--dedicated" boots the
 * MasterServer object and runs three frames, and three arguments host a game through
 * Scenes.HostGame and print the saved PlayerName. Both runs then report the Network settings, the
 * local player and the master server list, and return 0. Any other input prints the usage line and
 * returns 1.
 */
using System;
using UnityEngine;

// The start: runs the engine's part of a hosted game (or of a dedicated server) and prints what happens.
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 1 && args[0] == "--dedicated")
        {
            Scenes.Start();
            Scenes.Boot(true);
            Scenes.Frames(3);
        }
        else if (args.Length == 3)
        {
            Scenes.Start();
            Scenes.HostGame(args[0], args[1], args[2]);
            Console.WriteLine("PlayerName saved: " + PlayerPrefs.GetString("PlayerName"));
        }
        else
        {
            Console.WriteLine("usage: NAME FFA|Deathmatch MAP, or --dedicated beside foo.txt");
            return 1;
        }
        Console.WriteLine("Network: " + Network.peerType + " for " + Network.maxConnections + " players on port " + Network.listenPort);
        // LocalPlayer gives null when no active Player-tagged object owns its NetworkView, and
        // then the player line is skipped.
        GameObject player = Scenes.LocalPlayer();
        if (player != null)
        {
            Console.WriteLine("Player: name tag \"" + player.transform.FindChild("NameTag").GetComponent<TextMesh>().text
                              + "\", team " + player.GetComponent<ClassManager>().Team + ", weapon "
                              + string.Join(",", Scenes.Weapons(player))
                              + ", at " + player.transform.position);
        }
        foreach (HostData host in Host.MasterList)
            Console.WriteLine("Master server lists: " + host.gameName + " (" + host.comment + ") "
                              + host.connectedPlayers + "/" + host.playerLimit);
        return 0;
    }
}
