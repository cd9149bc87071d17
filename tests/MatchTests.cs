/*
 * Xunit tests that host a match and drive it through Host, which steps frames, presses keys, feeds
 * RPCs in and logs the ones sent. They check team assignment and swapping, kill experience, team
 * wins, the master server listing, building and damaging blocks, and walking animations. Every
 * test begins with Scenes.Start, either directly or through Hosted. Results are read back from
 * components, HUD texts, PlayerPrefs and Host.Sent.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// Teams, scoring, the master server listing, blocks and animations.
public class MatchTests
{
    /// <summary>
    /// Hosts as Ann on Mansion with the given game type and returns the local player object, which
    /// the tests then act on.
    /// </summary>
    static GameObject Hosted(string gameType)
    {
        Scenes.Start();
        Scenes.HostGame("Ann", gameType, "Mansion");
        return Scenes.LocalPlayer();
    }

    /// <summary>
    /// Returns the texts of every object tagged HUDMessage, in the order FindGameObjectsWithTag
    /// gives them; the tests compare whole arrays, so any extra message fails them.
    /// </summary>
    static string[] HudMessages()
    {
        return GameObject.FindGameObjectsWithTag("HUDMessage").Select(m => m.GetComponent<GUIText>().text).ToArray();
    }

    [Fact]
    public void TeamsAreBalancedSwappedAndScored()
    {
        GameObject player = Hosted("Deathmatch");
        // A second peer joins and gets a remote copy of the player prefab; one Frame lets its
        // scripts run before the checks.
        GameObject remote = Host.Remote(Scenes.Player(), Host.Join());
        Host.Frame();
        Assert.Equal(Team.None, remote.GetComponent<ClassManager>().Team);
        // No SetTeam RPC may be logged for the joiner's view, so it gets no team on its own;
        // AssignTeam is then expected to return Blue for it.
        Assert.DoesNotContain(Host.Sent, r => r.name == "SetTeam" && r.view == remote.networkView.viewID);
        Assert.Equal(Team.Blue, remote.GetComponent<ClassManager>().AssignTeam());
        // Clicking ChangeTeam should leave the host on Blue, show Blue in the Team text, move the
        // player to BlueSpawn and close MPMenu.
        Scenes.Click("ChangeTeam");
        Assert.Equal(Team.Blue, player.GetComponent<ClassManager>().Team);
        Assert.Equal("Blue", Look.Text("Team"));
        Assert.Equal(GameObject.Find("BlueSpawn").transform.position, player.transform.position);
        Assert.Null(GameObject.Find("MPMenu"));
        // RedScore is set directly; one frame later RedScore should show 3 and BlueScore 0.
        player.GetComponent<Score>().RedScore = 3;
        Host.Frame();
        Assert.Equal(new[] { "3", "0" }, new[] { Look.Text("RedScore"), Look.Text("BlueScore") });
    }

    [Fact]
    public void FfaHasNoTeamsNorTeamScores()
    {
        GameObject player = Hosted("FFA");
        Assert.Equal(Team.None, player.GetComponent<ClassManager>().Team);
        // In FFA the team button and both team score texts are expected not to exist at all.
        Assert.All(new[] { "ChangeTeam", "RedScore", "BlueScore" }, name => Assert.Null(GameObject.Find(name)));
    }

    /// <summary>
    /// DoubleXP 0 gives 100 experience per kill and DoubleXP 1 gives 200; the pref is set before
    /// hosting.
    /// </summary>
    [Theory]
    [InlineData(0, 100)]
    [InlineData(1, 200)]
    public void AKillGivesExperienceDoubledWithDoubleXP(int doubleXP, int experience)
    {
        Scenes.Start();
        PlayerPrefs.SetInt("DoubleXP", doubleXP);
        Scenes.HostGame("Ann", "Deathmatch", "Mansion");
        NetworkView view = Scenes.LocalPlayer().networkView;
        // The kill arrives as an RPC on the local player's own view, carrying its own ID; after
        // two frames the test checks the experience, a single HUD message and the K:1 / D:0 score
        // line.
        Host.Receive(view, "GiveKill", view.viewID);
        Scenes.Frames(2);
        Assert.Equal(experience, PlayerPrefs.GetInt("Experience"));
        Assert.Equal(new[] { "+" + experience + " Exp" }, HudMessages());
        Assert.Equal("K:1 / D:0", Look.Text("Score"));
    }

    [Fact]
    public void TheTeamReachingTenWinsAndScoresReset()
    {
        GameObject player = Hosted("Deathmatch");
        // Nine Blue kills and one Red kill leave 1 to 9 with no message; the tenth Blue kill
        // reaches 10 and should post "Blue Team wins!" and reset both scores to 0 within two
        // frames.
        for (int i = 0; i < 9; i++)
            Host.Receive(player.networkView, "GiveTeamKill", (int)Team.Blue);
        Host.Receive(player.networkView, "GiveTeamKill", (int)Team.Red);
        Host.Frame();
        Assert.Equal(new[] { 1, 9 }, new[] { player.GetComponent<Score>().RedScore, player.GetComponent<Score>().BlueScore });
        Assert.Empty(HudMessages());
        Host.Receive(player.networkView, "GiveTeamKill", (int)Team.Blue);
        Scenes.Frames(2);
        Assert.Equal(new[] { 0, 0 }, new[] { player.GetComponent<Score>().RedScore, player.GetComponent<Score>().BlueScore });
        Assert.Equal(new[] { "Blue Team wins!" }, HudMessages());
    }

    [Fact]
    public void ServerNameIsListedAndPClearsThePolledList()
    {
        Scenes.Start();
        PlayerPrefs.SetString("ServerName", "Friday");
        Scenes.HostGame("Ann", "FFA", "Mansion");
        // The listed name is the ServerName pref followed by game type and level in brackets, here
        // Friday [FFA/Mansion], listed under ServerList.MasterGameName.
        Assert.Equal(new object[] { "Friday [FFA/Mansion]", ServerList.MasterGameName }, new object[] { Host.MasterList.Single().gameName, Host.MasterList.Single().gameType });
        // Hosting is expected to set the master server, NAT facilitator and proxy ports to these
        // fixed values.
        Assert.Equal(new object[] { 23466, 50005, 10746 }, new object[] { MasterServer.port, Network.natFacilitatorPort, Network.proxyPort });
        MasterServer.RequestHostList(ServerList.MasterGameName);
        // Pressing P for one frame should empty the list that RequestHostList has just filled.
        Host.Press(KeyCode.P);
        Host.Frame();
        Assert.Empty(MasterServer.PollHostList());
    }

    [Fact]
    public void BlocksGoOnTheGridAndOnFacesNotWhereOneStandsAndAreShotDown()
    {
        GameObject player = Hosted("FFA");
        Transform cam = player.transform.FindChild("Camera");
        Transform target = Scenes.Make("Target").transform;
        // The camera looks straight down at (0.2, 0, 0.3), and the first block is expected at
        // (-0.5, 0.5, -0.5).
        player.transform.position = new Vector3(0.2f, 3, 0.3f);
        target.position = new Vector3(0.2f, 0, 0.3f);
        cam.LookAt(target);
        // Builds that are expected to succeed each follow a 550 ms sleep; the 64 presses in a row
        // below, made over the first block, are expected to add nothing.
        Thread.Sleep(550);
        Host.Press(KeyCode.E);
        Host.Frame();
        GameObject first = GameObject.Find("Block");
        Assert.Equal(new Vector3(-0.5f, 0.5f, -0.5f), first.transform.position);
        Assert.True(GameObject.Find("BuildSound").GetComponent<AudioSource>().isPlaying);

        player.transform.position = new Vector3(-0.5f, 3, -0.5f);
        target.position = new Vector3(-0.5f, 0, -0.5f);
        cam.LookAt(target);
        for (int i = 0; i < 64; i++)
        {
            Host.Press(KeyCode.E);
            Host.Frame();
        }
        Assert.Single(GameObject.FindGameObjectsWithTag("Destructible"));
        Thread.Sleep(550);
        Host.Press(KeyCode.E);
        Host.Frame();
        // After the pause, aiming down at the first block should put the second one unit above it,
        // at (-0.5, 1.5, -0.5).
        GameObject second = GameObject.FindGameObjectsWithTag("Destructible").Single(b => b != first);
        Assert.Equal(new Vector3(-0.5f, 1.5f, -0.5f), second.transform.position);

        Scenes.Make("Crate").tag = "Destructible";
        GameObject.Find("Crate").transform.position = new Vector3(-0.5f, 2.5f, -0.5f);
        Thread.Sleep(550);
        Host.Press(KeyCode.E);
        Host.Frame();
        // The crate is one of the three Destructible objects, together with the two blocks, so the
        // press with the crate above the second block is expected to add no block.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Destructible").Length);

        // 50 damage should tint only the damaged block to 0.95 grey; 30 more should destroy it,
        // after which it compares equal to null.
        second.GetComponent<MPDestructibleBlock>().ApplyDamage(50);
        Assert.Equal(new Color(0.95f, 0.95f, 0.95f, 1), second.GetComponent<Renderer>().material.color);
        Assert.Equal(new Color(1, 1, 1, 1), first.GetComponent<Renderer>().material.color);
        second.GetComponent<MPDestructibleBlock>().ApplyDamage(30);
        Assert.True(second == null);
    }

    [Fact]
    public void WalkingIsSentAndARemoteCopyPlaysTheRpcs()
    {
        GameObject player = Hosted("FFA");
        // Velocity is non-zero for one frame and zero the next; because Sent was cleared first,
        // exactly StartWalk then StopWalk should be logged.
        player.GetComponent<CharacterController>().velocity = new Vector3(1, 0, 0);
        Host.Sent.Clear();
        Host.Frame();
        player.GetComponent<CharacterController>().velocity = Vector3.zero;
        Host.Frame();
        Assert.Equal(new[] { "StartWalk", "StopWalk" }, Host.Sent.Select(r => r.name));
        Assert.False(player.animation.IsPlaying("f_walk"));

        GameObject remote = Host.Remote(Scenes.Player(), Host.Join());
        Host.Frame();
        // AnimationHack is expected to be enabled on the remote copy and disabled on the local
        // player.
        Assert.True(remote.GetComponent<AnimationHack>().enabled && !player.GetComponent<AnimationHack>().enabled);
        NetworkViewID id = remote.networkView.viewID;
        Host.Receive(remote.networkView, "StartWalk", id);
        Assert.True(remote.animation.IsPlaying("f_walk"));
        Host.Receive(remote.networkView, "HitAnim", id);
        Assert.True(remote.animation.IsPlaying("f_hit"));
        Host.Receive(remote.networkView, "DieAnim", id);
        // DieAnim should play f_die forward at speed 1; RespawnAnim plays the same clip backward
        // at -1.
        Assert.Equal(1, remote.animation["f_die"].speed);
        Host.Receive(remote.networkView, "RespawnAnim", id);
        Assert.True(remote.animation.IsPlaying("f_die") && remote.animation["f_die"].speed == -1);
        Host.Receive(remote.networkView, "SetName", id, "Bob");
        Host.Receive(remote.networkView, "SetRank", id, "Corporal I");
        Assert.Equal(new[] { "Bob", "Bob", "Corporal I" }, new[] { remote.transform.FindChild("NameTag").GetComponent<TextMesh>().text,
                     remote.GetComponent<ClassManager>().PlayerName, remote.GetComponent<ClassManager>().PlayerRank });
        // The same HitAnim RPC on the local player's own view is expected to play nothing.
        Host.Receive(player.networkView, "HitAnim", player.networkView.viewID);
        Assert.False(player.animation.IsPlaying("f_hit"));
    }
}
