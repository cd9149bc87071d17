/*
 * Xunit tests of the menu scenes, each calling Scenes.Start and driven by Host's typing, key
 * presses, clicks and frames. They cover name editing, class and store choices, rank from
 * experience, joining by address, the server browser, the data a host sends a joiner, and leaving
 * a game. Results are read back from PlayerPrefs, Application.loadedLevelName, Network fields,
 * Host.Sent and Host.Drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The menus, joining and leaving.
public class MenuTests
{
    [Fact]
    public void NameIsCutTo12AndAnEmptyNameIsRefused()
    {
        Scenes.Start();
        PlayerPrefs.SetString("PlayerName", "Bob");
        Application.LoadLevel("PlayerName");
        Host.Frame();
        EditName edit = Camera.main.GetComponent<EditName>();
        Assert.Equal("Bob", edit.PlayerName);
        // Three backspaces empty the name Bob; Confirm should then stay on PlayerName and keep Bob
        // in the prefs.
        Host.Type("\b\b\b");
        Host.Frame();
        Scenes.Click("Confirm");
        Assert.Equal(new[] { "PlayerName", "Bob" }, new[] { Application.loadedLevelName, PlayerPrefs.GetString("PlayerName") });
        // Sixteen letters typed into the empty field are cut to the first 12, Abcdefghijkl;
        // Confirm then saves them and loads MultiplayerMenu.
        Host.Type("Abcdefghijklmnop");
        Host.Frame();
        Scenes.Click("Confirm");
        Assert.Equal(new[] { "MultiplayerMenu", "Abcdefghijkl" }, new[] { Application.loadedLevelName, PlayerPrefs.GetString("PlayerName") });
    }

    [Fact]
    public void ChosenClassWeaponIsTheOneShownOnTheSpawnedPlayer()
    {
        Scenes.Start();
        Application.LoadLevel("Class");
        // The chosen weapon is stored in ClassWeapon and is expected to be the only weapon on the
        // player spawned when hosting.
        Scenes.Click("AK47");
        Assert.Equal(new[] { "AK47", "MultiplayerMenu" }, new[] { PlayerPrefs.GetString("ClassWeapon"), Application.loadedLevelName });
        Scenes.HostGame("Ann", "FFA", "Mansion");
        Assert.Equal(new[] { "AK47" }, Scenes.Weapons(Scenes.LocalPlayer()));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void StoreShowsShotgunAndSniperAndTheAK47OnlyWhenOwned(int hasAK47)
    {
        Scenes.Start();
        // With HasWeapon_AK47 at 1, the AK47 texture shows and AK47_Locked is gone; at 0 the
        // texture is hidden and the lock stays. Shotgun and Sniper show either way, and no buy
        // buttons exist.
        PlayerPrefs.SetInt("HasWeapon_AK47", hasAK47);
        Application.LoadLevel("Store");
        Host.Frame();
        Assert.True(GameObject.Find("Shotgun").GetComponent<GUITexture>().enabled && GameObject.Find("Sniper").GetComponent<GUITexture>().enabled);
        Assert.All(new[] { "BuyShotgun", "BuySniper", "BuyDoubleXP" }, name => Assert.Null(GameObject.Find(name)));
        Assert.Equal(hasAK47 == 1, GameObject.Find("AK47").GetComponent<GUITexture>().enabled);
        Assert.Equal(hasAK47 == 1, GameObject.Find("AK47_Locked") == null);
    }

    [Fact]
    public void RankFollowsExperience()
    {
        Assert.Equal(new[] { "Private I", "Private I", "Private II", "Corporal I", "Sergeant Major II" },
                     new[] { 0, 1000, 1001, 5001, 56001 }.Select(Rank.GetRankForExp));
        Scenes.Start();
        PlayerPrefs.SetInt("Experience", 8001);
        Application.LoadLevel("MultiplayerMenu");
        Host.Frame();
        Assert.Equal("Rank: Corporal II", Look.Text("Rank"));
    }

    [Fact]
    public void JoinByIpUsesTheLastIpAndTheNatSetting()
    {
        Scenes.Start();
        PlayerPrefs.SetString("LastIp", "127.0.0.1");
        Application.LoadLevel("Connect");
        Host.Frame();
        ConnectGUI gui = Camera.main.GetComponent<ConnectGUI>();
        Assert.Equal("127.0.0.1", gui.ipAddress);
        Host.Type("0123456789012");
        Host.Frame();
        Assert.Equal("127.0.0.101234567890", gui.ipAddress);
        Host.Type(new string('\b', 11));
        Host.Frame();
        Assert.Equal("Use NAT: YES", Look.Text("ToggleNAT"));
        Scenes.Click("ConnectButton");
        Assert.True(GameObject.Find("Loading").GetComponent<GUIText>().enabled);
        Assert.Equal(new object[] { true, "127.0.0.1:25000", "127.0.0.1" }, new object[] { Network.useProxy, Network.connectedTo, PlayerPrefs.GetString("LastIp") });
        Scenes.Click("ToggleNAT");
        Host.Frame();
        Assert.Equal("Use NAT: NO", Look.Text("ToggleNAT"));
        Scenes.Click("ConnectButton");
        Assert.False(Network.useProxy);
        // Pressing Q is expected to go back to the MPTest level.
        Host.Press(KeyCode.Q);
        Host.Frame();
        Assert.Equal("MPTest", Application.loadedLevelName);
    }

    /// <summary>
    /// On the NetworkManager view, a Deathmatch host sends a joiner SetGameType, SetTeamScore and
    /// SetLevel; an FFA host leaves out SetTeamScore.
    /// </summary>
    [Theory]
    [InlineData("Deathmatch", new[] { "SetGameType", "SetTeamScore", "SetLevel" })]
    [InlineData("FFA", new[] { "SetGameType", "SetLevel" })]
    public void JoinerGetsGameTypeTeamScoreAndLevelAndALeaverIsRemoved(string gameType, string[] sent)
    {
        Scenes.Start();
        Scenes.HostGame("Ann", gameType, "Mansion");
        Scenes.LocalPlayer().GetComponent<Score>().RedScore = 4;
        NetworkView manager = GameObject.Find("NetworkManager").networkView;
        Host.Sent.Clear();
        NetworkPlayer joiner = Host.Join();
        Host.Rpc[] calls = Host.Sent.Where(r => r.view == manager.viewID).ToArray();
        Assert.Equal(sent, calls.Select(r => r.name));
        GameObject copy = Host.Remote(Scenes.Player(), joiner);
        // Leave should destroy the joiner's remote copy, so it then compares equal to null.
        Host.Leave(joiner);
        Assert.True(copy == null);

        // The second half replays the recorded calls, with their arguments, on the ConnectButton
        // view of a fresh client. It expects Mansion loaded, GameType 0 for FFA or 1 for
        // Deathmatch, and RedScore 4 only for Deathmatch; one frame later the local player should
        // stand on a SpawnPoint.
        Scenes.Start();
        Application.LoadLevel("Connect");
        Host.Frame();
        Network.Connect("127.0.0.1", 25000);
        foreach (Host.Rpc call in calls)
            Host.Receive(GameObject.Find("ConnectButton").networkView, call.name, call.args);
        Assert.Equal(new object[] { "Mansion", gameType == "FFA" ? 0 : 1, gameType == "FFA" ? 0 : 4 },
                     new object[] { Application.loadedLevelName, PlayerPrefs.GetInt("GameType"), PlayerPrefs.GetInt("RedScore") });
        Host.Frame();
        Assert.Contains(Scenes.LocalPlayer().transform.position, GameObject.FindGameObjectsWithTag("SpawnPoint").Select(s => s.transform.position));
    }

    [Fact]
    public void BrowserPagesTheNonFullHostsAndJoinsOne()
    {
        Scenes.Start();
        // Six hosts with a limit of 8 are listed, and host 2 is full at 8/8, so five remain. Pages
        // hold three: the first page shows hosts 0, 1 and 3 and the second page hosts 4 and 5,
        // each followed by a Connect entry.
        for (int i = 0; i < 6; i++)
            Host.MasterList.Add(new HostData { gameType = ServerList.MasterGameName, gameName = i == 0 ? "Northwind Official US" : "Game" + i,
                                               comment = "127.0.0.1", port = 25000, connectedPlayers = i == 2 ? 8 : 1, playerLimit = 8 });
        Application.LoadLevel("MultiplayerMenu");
        Scenes.Click("Find");
        Host.Frame();
        Assert.Equal(new[] { "Northwind Official US 1/8", "Connect", "Game1 1/8", "Connect", "Game3 1/8", "Connect" }, Host.Drawn);
        Assert.True(GameObject.Find("Next").GetComponent<GUIText>().enabled);
        // The click on the first page is expected to connect without the proxy; the one on the
        // second page uses the proxy and shows Connecting.
        Host.Click(1);
        Host.Frame();
        Assert.Equal(new object[] { false, "127.0.0.1:25000" }, new object[] { Network.useProxy, Network.connectedTo });
        Scenes.Click("Next");
        Host.Frame();
        Assert.Equal(new[] { "Game4 1/8", "Connect", "Game5 1/8", "Connect" }, Host.Drawn);
        Host.Click(3);
        Host.Frame();
        Assert.True(Network.useProxy && GameObject.Find("Connecting").GetComponent<GUIText>().enabled);

        // With no hosts listed, the ServerList scene should draw only the searching text.
        Host.MasterList.Clear();
        Application.LoadLevel("ServerList");
        Host.Frame();
        Assert.Equal(new[] { "Searching for public games..." }, Host.Drawn);
    }

    [Fact]
    public void LeavingUnlistsDisconnectsAndReturnsToConnect()
    {
        Scenes.Start();
        Scenes.HostGame("Ann", "FFA", "Mansion");
        // Hosting removes SinglePlayer. Disconnect should unlist the host, leave the peer
        // disconnected, load Connect and leave no Player-tagged object.
        Assert.Null(GameObject.Find("SinglePlayer"));
        Scenes.Click("Disconnect");
        Assert.Equal(new object[] { 0, NetworkPeerType.Disconnected, "Connect" }, new object[] { Host.MasterList.Count, Network.peerType, Application.loadedLevelName });
        Assert.Null(GameObject.FindGameObjectsWithTag("Player").FirstOrDefault());

        Scenes.HostGame("Ann", "FFA", "Mansion");
        // OnApplicationQuit, sent to all objects, should likewise unlist the host and disconnect.
        Host.SendAll("OnApplicationQuit");
        Assert.Equal(new object[] { 0, NetworkPeerType.Disconnected }, new object[] { Host.MasterList.Count, Network.peerType });
    }
}
