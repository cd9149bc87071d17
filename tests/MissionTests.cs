/*
 * Xunit tests of the single-player mission and the Zombies menu button. Trigger entries stand in
 * for walking into goals, frames move the hostage, and console output is captured to find the
 * address opened.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The single-player mission and the Zombies link.
public class MissionTests
{
    /// <summary>
    /// Sends OnTriggerEnter to the goal with the visitor's Collider, as a physics trigger entry
    /// would.
    /// </summary>
    static void Enter(string goal, string visitor)
    {
        GameObject.Find(goal).SendMessage("OnTriggerEnter", GameObject.Find(visitor).GetComponent<Collider>());
    }

    [Fact]
    public void TheHostageFollowsThePlayerAndTheEndGoalsLoadTheirLevels()
    {
        Scenes.Start();
        Scenes.Mission();
        Host.Frame();
        // Goal2 does nothing before Goal1. Goal1 ignores the hostage; for the player it shows
        // Goal2, removes itself and posts the escort message.
        Enter("Goal2", "Player");
        Assert.Equal("", Application.loadedLevelName);
        Enter("Goal1", "Hostage");
        Assert.False(GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled);
        Enter("Goal1", "Player");
        Assert.True(GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled);
        Assert.Null(GameObject.Find("Goal1"));
        Assert.Equal("Escort the hostage to the rear exit.", GameObject.FindGameObjectsWithTag("HUDMessage")[0].GetComponent<GUIText>().text);

        Transform player = GameObject.Find("Player").transform, hostage = GameObject.Find("Hostage").transform;
        // With the player facing (1, 0, 1), the hostage is 8.5 to 9.5 away after 10 frames; after
        // 200 more it stops 1.8 to 2 away, facing the player.
        player.rotation = Quaternion.LookRotation(new Vector3(1, 0, 1));
        Scenes.Frames(10);
        Assert.InRange((hostage.position - player.position).magnitude, 8.5f, 9.5f);
        Scenes.Frames(200);
        Assert.InRange((hostage.position - player.position).magnitude, 1.8f, 2);
        Assert.Equal((player.position - hostage.position).normalized, hostage.TransformDirection(Vector3.forward));
        Transform goal = GameObject.Find("Goal").transform;
        Assert.Equal(player.rotation, goal.rotation);
        Assert.True(goal.localScale.y < 0);

        Enter("Goal2", "Player");
        Assert.Equal(new[] { "City2", "Loading" }, new[] { PlayerPrefs.GetString("CurrentLevel"), Application.loadedLevelName });
        Scenes.City2();
        // EndGoal waits for the hostage: the player alone leaves Loading in place, and the hostage
        // loads TBC.
        Enter("EndGoal", "Player");
        Assert.Equal("Loading", Application.loadedLevelName);
        Enter("EndGoal", "Hostage");
        Assert.Equal("TBC", Application.loadedLevelName);
    }

    [Fact]
    public void ZombiesOpensTheStoreAddress()
    {
        Scenes.Start();
        Application.LoadLevel("MultiplayerMenu");
        // Console.Out is restored in finally, so a failing click does not leave later output
        // redirected.
        TextWriter before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Scenes.Click("Zombies"); }
        finally { Console.SetOut(before); }
        Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=com.example.blockzombies", output.ToString());
    }
}
