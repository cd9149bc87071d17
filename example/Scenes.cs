/*
 * Builds each level's scene objects by name and drives a hosted game through the engine's host
 * side. Start clears the engine and registers Build, which Application.LoadLevel calls after
 * removing the old level's root objects. Build creates the level's objects with Make, Child, Text
 * and MainCamera, which add components in order and set the fields the scripts read. Player builds
 * the networked player and its block as prefabs once and caches the player. HostGame, Click and
 * Frames feed input and run frames, and Weapons and LocalPlayer read the result back.
 */
using System;
using System.Linq;
using UnityEngine;

// The engine's part of each level: the objects a scene would hold, with the fields a scene would set.
public static class Scenes
{
    /// <summary>
    /// HostGame replaces this with the single map it is given, so SelectMaps builds exactly one map
    /// button, named after that map.
    /// </summary>
    public static string[] Maps = { "Mansion" };
    static GameObject player;

    public static void Start()
    {
        Host.Reset();
        Host.Build = Build;
    }

    /// <summary>
    /// Any name that is not listed counts as a map: LoadLevel("Mansion") reaches Map(). Loading and
    /// TBC build nothing.
    /// </summary>
    static void Build(string level)
    {
        Console.WriteLine("Level loaded: " + level);
        switch (level)
        {
            case "MultiplayerMenu": Menu(); break;
            case "PlayerName": PlayerName(); break;
            case "Class": ClassMenu(); break;
            case "Store": Store(); break;
            case "GameType": GameTypes(); break;
            case "SelectMap": SelectMaps(); break;
            case "Connect": Connect(); break;
            case "ServerList": ServerList(); break;
            case "Loading": case "TBC": break;
            default: Map(); break;
        }
    }

    /// <summary>
    /// The object is already in the scene, so each component gets Awake as it is added. An Awake
    /// therefore sees only the components listed before its own.
    /// </summary>
    public static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Parenting keeps the child's world position. After that, the child moves by the same offset
    /// whenever the parent's position is set.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = Make(name, components);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// GUIText is always added first, so later components find it in their Awake. Its enabled flag
    /// is set only after every component has woken.
    /// </summary>
    static GameObject Text(string name, bool enabled, params Type[] components)
    {
        GameObject go = Make(name, components.Prepend(typeof(GUIText)).ToArray());
        go.GetComponent<GUIText>().enabled = enabled;
        return go;
    }

    /// <summary>
    /// The tag is set after the components' Awake, so Camera.main does not yet return this camera
    /// during Awake.
    /// </summary>
    static GameObject MainCamera(params Type[] components)
    {
        GameObject go = Make("Camera", components.Prepend(typeof(Camera)).ToArray());
        go.tag = "MainCamera";
        return go;
    }

    public static void Boot(bool dedicated)
    {
        Make(dedicated ? "MasterServer" : "IAPBuyer", typeof(SetupServers), dedicated ? typeof(StartMasterServer) : typeof(IAPBuyer));
    }

    static void Menu()
    {
        Make("Host", typeof(HostButton));
        Make("Find", typeof(Find));
        Text("Rank", true, typeof(RankLabel));
        Make("Zombies", typeof(Zombies));
    }

    static void PlayerName()
    {
        MainCamera(typeof(EditName));
        Make("Confirm", typeof(ConfirmName));
    }

    static void ClassMenu()
    {
        foreach (string weapon in new[] { "MP50", "AK47", "Sniper", "Shotgun", "Rifle" })
            Make(weapon, typeof(ChooseWeapon)).GetComponent<ChooseWeapon>().WeaponName = weapon;
    }

    static void Store()
    {
        foreach (string weapon in new[] { "Shotgun", "Sniper", "AK47" })
            Make(weapon, typeof(GUITexture)).GetComponent<GUITexture>().enabled = false;
        Make("AK47_Locked");
        Make("BuyShotgun", typeof(BuyShotgun));
        Make("BuySniper", typeof(BuySniper));
        Make("BuyDoubleXP", typeof(BuyDoubleXP));
        Make("BuyAK47", typeof(BuyAK47));
        Make("Unlocker", typeof(WeaponUnlocker));
    }

    static void GameTypes()
    {
        Text("Loading", false);
        // There is one button per GameType value, named FFA or Deathmatch, so HostGame's game type
        // argument must match one of these names.
        foreach (GameType type in Enum.GetValues(typeof(GameType)))
            Make(type.ToString(), typeof(SelectGameType)).GetComponent<SelectGameType>().GameType = type;
    }

    static void SelectMaps()
    {
        Text("Loading", false);
        foreach (string map in Maps)
            Make(map, typeof(SelectMap)).GetComponent<SelectMap>().MapName = map;
    }

    static void Connect()
    {
        MainCamera(typeof(ConnectGUI), typeof(NetworkView));
        Make("ConnectButton", typeof(ConnectButton), typeof(NetworkView));
        Text("Loading", false);
        Text("ToggleNAT", true, typeof(ToggleNAT));
    }

    static void ServerList()
    {
        MainCamera(typeof(ServerList), typeof(NetworkView));
        Text("Next", false, typeof(ServerListNext));
        Text("Connecting", false);
    }

    static void Map()
    {
        Make("NetworkManager", typeof(NetworkView), typeof(NetworkManager), typeof(Score), typeof(ConnectionGUI),
             typeof(RegisterOnMasterServer));
        // Player() builds the prefab on the first map load and returns the cached one on every
        // later load.
        Make("Spawner", typeof(Spawner)).GetComponent<Spawner>().ObjectToSpawn = Player().transform;
        foreach (Team team in new[] { Team.Red, Team.Blue })
        {
            GameObject spawn = Make(team + "Spawn", typeof(TeamSpawn));
            spawn.tag = "SpawnPoint";
            spawn.GetComponent<TeamSpawn>().Team = team;
            // Red spawns at x = 20 and Blue at x = -20, both at height 1. HealthController.Spawn
            // chooses among these by TeamSpawn.Team.
            spawn.transform.position = new Vector3(team == Team.Red ? 20 : -20, 1, 0);
            Text(team + "Score", true, typeof(TeamScoreDisplay)).GetComponent<TeamScoreDisplay>().Team = team;
        }
        GameObject ground = Make("Ground", typeof(Collider));
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.transform.localScale = new Vector3(100, 1, 100);
        Make("BuildSound", typeof(AudioSource));
        Text("Team", true);
        Text("Score", true, typeof(ScoreDisplay));
        Text("GameType", true, typeof(GameTypeDisplay));
        Text("IP", true, typeof(IPLabel));
        Make("MPMenu");
        Make("ChangeTeam", typeof(ChangeTeam), typeof(NoFFA));
        Make("Disconnect", typeof(DisconnectPlayer));
        Make("SinglePlayer", typeof(RemoveIfMP));
    }

    // The networked player prefab, built once.
    public static GameObject Player()
    {
        if (player != null)
            return player;
        // The player is built in the scene, so each component's Awake runs, and is taken out as a
        // prefab at the end. Each clone gets its own Awake when it enters the scene.
        GameObject p = Make("Player", typeof(NetworkView), typeof(ClassManager), typeof(HealthController), typeof(Score),
                            typeof(BlockPlacer), typeof(DisableControls), typeof(NetworkAnimations), typeof(AnimationHack),
                            typeof(Animation), typeof(CharacterController), typeof(FPSInputController),
                            typeof(VCFirstPersonControl), typeof(TouchLook));
        p.tag = "Player";
        GameObject nameTag = Child(p, "NameTag", typeof(TextMesh), typeof(MeshRenderer), typeof(NameTag), typeof(FaceLocalPlayer));
        GameObject body = Child(p, "Body", typeof(MeshRenderer), typeof(DontRender));
        GameObject cam = Child(p, "Camera", typeof(Camera), typeof(AudioListener), typeof(TouchLook));
        GameObject gun = Child(p, "GunCamera", typeof(NetworkView), typeof(Camera), typeof(MaintainFOV), typeof(DisableIfNotLocal));
        GameObject weapons = Child(p, "Weapons", typeof(MPWeaponManager));
        foreach (string weapon in new[] { "MP5", "AK47", "SniperRifle", "Shotgun", "Rifle" })
            Child(weapons, weapon);
        cam.tag = "MainCamera";
        // The player root sits at the origin, so the camera is 1.5 above it. Instantiated at (20,
        // 1, 0), the camera ends at (20, 2.5, 0), because children follow their parent's position.
        cam.transform.position = new Vector3(0, 1.5f, 0);
        cam.GetComponent<Camera>().enabled = false;
        cam.GetComponent<AudioListener>().enabled = false;
        gun.GetComponent<Camera>().enabled = false;
        // This field and the ones below point at the prefab's own parts. Clone remaps them, so
        // each instance refers to its own children.
        gun.GetComponent<MaintainFOV>().CameraToUse = cam.GetComponent<Camera>();
        p.GetComponent<ClassManager>().WeaponsObject = weapons;
        nameTag.GetComponent<NameTag>().MyPlayer = p;
        body.GetComponent<DontRender>().MyPlayer = p;
        p.GetComponent<NetworkAnimations>().NameTag = nameTag.GetComponent<TextMesh>();
        DisableControls controls = p.GetComponent<DisableControls>();
        controls.camera = cam.GetComponent<Camera>();
        controls.gunCamera = gun.GetComponent<Camera>();
        controls.weapons = weapons;
        GameObject block = Make("Block", typeof(NetworkView), typeof(Collider), typeof(MeshRenderer), typeof(MPDestructibleBlock));
        block.tag = "Destructible";
        // The block is also a prefab: it is taken out of the scene without being destroyed, so it
        // stays non-null.
        p.GetComponent<BlockPlacer>().Block = Host.Prefab(block);
        return player = Host.Prefab(p);
    }

    /// <summary>
    /// Builds a scene for the mission goals: a Player collider, and a hostage at (10, 0, 0) whose
    /// FollowPlayer starts disabled.
    /// </summary>
    public static void Mission()
    {
        Make("Player", typeof(Collider)).tag = "Player";
        GameObject hostage = Make("Hostage", typeof(Collider), typeof(FollowPlayer));
        hostage.GetComponent<FollowPlayer>().enabled = false;
        hostage.transform.position = new Vector3(10, 0, 0);
        Make("Goal1", typeof(Mansion_Goal1));
        Make("Goal2", typeof(MeshRenderer), typeof(Mansion_EndGoal));
        Make("Goal", typeof(Goal));
    }

    public static void City2()
    {
        Make("Player", typeof(Collider)).tag = "Player";
        Make("Hostage", typeof(Collider));
        Make("EndGoal", typeof(MeshRenderer), typeof(City2_EndGoal));
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    // A mouse click on the named object.
    public static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        go.SendMessage("OnMouseDown");
        // This check uses the engine's == rule, so a receiver that destroyed its object in
        // OnMouseDown prevents OnMouseUp from being sent.
        if (go != null)
            go.SendMessage("OnMouseUp");
    }

    // The start: boot, NAME typed and confirmed, a GAMETYPE game hosted on MAP.
    public static void HostGame(string name, string gameType, string map)
    {
        Maps = new[] { map };
        Boot(false);
        Host.Frame();
        Application.LoadLevel("PlayerName");
        Host.Frame();
        // Twelve backspaces clear up to twelve characters already in the text field before the
        // name is typed. The next frame's OnGUI consumes all of it.
        Host.Type(new string('\b', 12) + name);
        Host.Frame();
        // No frame runs between these clicks. Each name is an object that Build creates: Confirm
        // in PlayerName, Host in MultiplayerMenu, the game type in GameType and the map in
        // SelectMap.
        Click("Confirm");
        Click("Host");
        Click(gameType);
        Click(map);
        Frames(3);
    }

    // The names of the player's weapons that are shown.
    public static string[] Weapons(GameObject player)
    {
        Transform weapons = player.transform.FindChild("Weapons");
        // Children are kept in order, only if their own activeSelf is set. For example, with only
        // AK47 active the result is ["AK47"].
        return Enumerable.Range(0, weapons.childCount).Select(weapons.GetChild)
                         .Where(w => w.gameObject.activeSelf).Select(w => w.name).ToArray();
    }

    public static GameObject LocalPlayer()
    {
        // The prefab is out of the scene, so it never matches. The first active Player whose
        // NetworkView isMine wins.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player"))
            if (go.networkView.isMine)
                return go;
        return null;
    }
}
