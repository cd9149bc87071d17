/*
 * xUnit tests that drive the game through the Scenes and Host helpers. They check that booting
 * reaches the menu, that hosting starts a listed server, how the local and remote copies of a
 * spawned player differ, and that a dedicated server is configured from foo.txt. Every test calls
 * Scenes.Start() first. Parallel runs are turned off because the tests share process-wide state:
 * Network, PlayerPrefs and the working directory.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Reads the GUIText of a scene object found by name. If no object has that name, GameObject.Find
/// returns null and the call throws.
/// </summary>
static class Look
{
    public static string Text(string name) { return GameObject.Find(name).GetComponent<GUIText>().text; }
}

// Boot, hosting, the spawned player, the dedicated server.
public class StartTests
{
    [Fact]
    public void BootLoadsTheMultiplayerMenu()
    {
        Scenes.Start();
        Scenes.Boot(false);
        Host.Frame();
        Assert.Equal("MultiplayerMenu", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Host"));
    }

    [Fact]
    public void HostingStartsAServerListedOnTheMasterServer()
    {
        Scenes.Start();
        Scenes.HostGame("Ann", "Deathmatch", "Mansion");
        // A hosted game allows 15 connections and listens on port 25000.
        Assert.Equal(new object[] { NetworkPeerType.Server, 15, 25000 },
                     new object[] { Network.peerType, Network.maxConnections, Network.listenPort });
        Assert.Equal("Mansion", PlayerPrefs.GetString("CurrentLevel"));
        Assert.Equal("Deathmatch", Look.Text("GameType"));
        Assert.Equal("IP: 127.0.0.1", Look.Text("IP"));
        Assert.Equal(new[] { "Rifle" }, Scenes.Weapons(Scenes.LocalPlayer()));
        HostData listed = Host.MasterList.Single();
        // The listing's comment field carries the host IP, and one player is counted, which is the
        // host itself.
        Assert.Equal(new object[] { "Ann's game [Deathmatch/Mansion]", "127.0.0.1", 1, 15 },
                     new object[] { listed.gameName, listed.comment, listed.connectedPlayers, listed.playerLimit });
    }

    [Fact]
    public void SpawnedPlayerSendsNameRankAndTeamAndARemoteCopyIsNotControlled()
    {
        Scenes.Start();
        PlayerPrefs.SetInt("Experience", 2500);
        Scenes.HostGame("Ann", "Deathmatch", "Mansion");
        GameObject player = Scenes.LocalPlayer();
        ClassManager classManager = player.GetComponent<ClassManager>();
        Transform nameTag = player.transform.FindChild("NameTag");
        Assert.Equal("Ann", nameTag.GetComponent<TextMesh>().text);
        Assert.Equal(new object[] { "Ann", "Private First Class I", Team.Red }, new object[] { classManager.PlayerName, classManager.PlayerRank, classManager.Team });
        Assert.Equal(Color.red, nameTag.GetComponent<Renderer>().material.color);
        Assert.Equal("Red", Look.Text("Team"));
        Assert.Equal(GameObject.Find("RedSpawn").transform.position, player.transform.position);
        Transform cam = player.transform.FindChild("Camera");
        Assert.True(cam.GetComponent<Camera>().enabled && cam.GetComponent<AudioListener>().enabled);
        Assert.True(player.transform.FindChild("GunCamera").GetComponent<Camera>().enabled);
        Assert.False(player.transform.FindChild("Body").GetComponent<Renderer>().enabled);

        GameObject remote = Host.Remote(Scenes.Player(), Host.Join());
        // Changing the main camera's field of view should reach GunCamera after one frame.
        cam.GetComponent<Camera>().fieldOfView = 40;
        Host.Frame();
        Assert.Equal(40, player.transform.FindChild("GunCamera").GetComponent<Camera>().fieldOfView);
        Assert.All(new Behaviour[] { (Behaviour)remote.GetComponent("FPSInputController"), (Behaviour)remote.GetComponent("TouchLook"),
                                     remote.GetComponent<HealthController>(), remote.GetComponent<Score>(), remote.GetComponent<BlockPlacer>() },
                   b => Assert.False(b.enabled));
        Assert.True(remote.transform.FindChild("GunCamera") == null);
        Assert.True(remote.transform.FindChild("Body").GetComponent<Renderer>().enabled);
        Transform remoteTag = remote.transform.FindChild("NameTag");
        // The remote name tag's forward axis must point from the tag toward the local camera.
        Assert.Equal((cam.position - remoteTag.position).normalized, remoteTag.TransformDirection(Vector3.forward));
    }

    [Fact]
    public void DedicatedServerLoadsTheMapOfFooTxtWithoutAPlayer()
    {
        // Saves the current directory so it can be restored after the dedicated boot.
        string folder = Directory.CreateTempSubdirectory().FullName, before = Directory.GetCurrentDirectory();
        File.WriteAllText(Path.Combine(folder, "foo.txt"), "gametype:1\nmapname:City\n");
        Directory.SetCurrentDirectory(folder);
        // The finally block restores the directory even if booting throws, so later tests keep
        // their working path.
        try
        {
            Scenes.Start();
            Scenes.Boot(true);
            // Steps three frames so the server can load the map named in foo.txt.
            Scenes.Frames(3);
        }
        finally { Directory.SetCurrentDirectory(before); }
        Assert.Equal("City", Application.loadedLevelName);
        // The gametype:1 line in foo.txt becomes GameType 1, and a dedicated server takes 32
        // connections.
        Assert.Equal(new object[] { NetworkPeerType.Server, 32, 1 }, new object[] { Network.peerType, Network.maxConnections, PlayerPrefs.GetInt("GameType") });
        Assert.Null(Scenes.LocalPlayer());
        Assert.Equal("Northwind Official US", Host.MasterList.Single().gameName);
    }
}
