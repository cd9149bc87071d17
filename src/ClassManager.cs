/*
 * Sets up a networked player's weapon, name, rank and team. The owning peer reads these from
 * PlayerPrefs and broadcasts them with RPCs. Every RPC carries the sender's view ID, and each copy
 * acts only when that ID matches its own view. Team choice balances the counts on Player-tagged
 * objects and is skipped in free-for-all games. Update retries the choice until a team is set. The
 * owner also re-sends its team and name whenever a peer connects, so late joiners learn them.
 */
using UnityEngine;

public class ClassManager : MonoBehaviour {
    public GameObject WeaponsObject;
    MPWeaponManager weaponManager;
    /// <summary>
    /// Team.None means not yet assigned. Start and Update both call SetMyTeam on the owner while it
    /// stays None outside FFA.
    /// </summary>
    public Team Team;

    public string PlayerName = "Player";
    public string PlayerRank = "Unranked";
    // Use this for initialization
    void Start () {
        weaponManager = WeaponsObject.GetComponent<MPWeaponManager>();
        // Only the owning peer reads local PlayerPrefs. Other copies get their values through the
        // RPCs below.
        if(networkView.isMine){
            EquipWeapon();
            // RPCMode.All runs the RPC on the sender too. For the owner, SetWeapon equips the same
            // weapon again.
            networkView.RPC("SetWeapon", RPCMode.All, new object[] {
                networkView.viewID,
                PlayerPrefs.GetString("ClassWeapon")
            });
            if(PlayerPrefs.GetString("PlayerName")!= null)
                networkView.RPC("SetName", RPCMode.All, new object[]{
                    networkView.viewID,
                    PlayerPrefs.GetString("PlayerName")
                    });
            networkView.RPC("SetRank", RPCMode.All, new object[] {
                    networkView.viewID,
                    Rank.GetCurrentRank()
                    });

            // The game type is read from PlayerPrefs. SetGameType RPCs elsewhere write that value.
            GameType gameType = (GameType)PlayerPrefs.GetInt("GameType");
            if (Team == Team.None && gameType != GameType.FFA)
                SetMyTeam();

            GetComponent<HealthController>().Spawn();
        }
	}
    /// <summary>
    /// A peer that connects later has not seen the earlier broadcasts, so the owner sends its team
    /// and name again.
    /// </summary>
    void OnPlayerConnected(NetworkPlayer player)
    {
        if(networkView.isMine)
        {
            GameType gameType = (GameType)PlayerPrefs.GetInt("GameType");
            if (gameType != GameType.FFA)
                networkView.RPC("SetTeam", RPCMode.All, new object[] {
                    networkView.viewID,
                    (int)Team
                });
            networkView.RPC("SetName", RPCMode.All, new object[]{
                    networkView.viewID,
                    PlayerPrefs.GetString("PlayerName")
                    });
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so an owner left with Team.None outside FFA keeps getting a team until
        // one sticks.
        GameType gameType = (GameType)PlayerPrefs.GetInt("GameType");
        //sanity check
        if (networkView.isMine && Team == Team.None && gameType != GameType.FFA)
            SetMyTeam();
    }

    /// <summary>
    /// The team is set locally first, then broadcast to every copy.
    /// </summary>
    void SetMyTeam()
    {
        Team = AssignTeam();
        if (networkView.isMine && GameObject.Find("Team") != null)
        {
            GameObject.Find("Team").GetComponent<GUIText>().text = Team.ToString();
        }
        networkView.RPC("SetTeam", RPCMode.All, new object[] {
                    networkView.viewID,
                    (int)Team
                });
    }

    void FindWeaponManager()
    {
    }

    /// <summary>
    /// A view-ID mismatch is ignored, so only the copy that belongs to the sender applies the team.
    /// </summary>
    [RPC]
    void SetTeam(NetworkViewID viewId, int team)
    {
        if (viewId == networkView.viewID)
        {
            SetTeamTo(team); 
        }
    }

    /// <summary>
    /// The name tag turns red for Red and blue for any other value, including None. The HUD "Team"
    /// label is updated only on the local owner when it is not the server.
    /// </summary>
    public void SetTeamTo(int team)
    {
        Team = (Team)team;
        transform.FindChild("NameTag").gameObject.GetComponent<TextMesh>().renderer.material.color = (Team == Team.Red) ? Color.red : Color.blue;
        if (Network.peerType != NetworkPeerType.Server && networkView.isMine && GameObject.Find("Team") != null)
        {
            GameObject.Find("Team").GetComponent<GUIText>().text = Team.ToString();
        }
    }

    /// <summary>
    /// Every Player-tagged object is counted and the smaller team is returned. Red 3 and blue 2
    /// gives Blue, while a tie (including 0 and 0) gives Red. The caller still has Team.None at
    /// this point, so it is not counted. Every Player-tagged object is assumed to have a
    /// ClassManager.
    /// </summary>
    public Team AssignTeam()
    {
      int redTeamCount = 0, blueTeamCount = 0;
      foreach (GameObject g in GameObject.FindGameObjectsWithTag("Player"))
      {
            Team gTeam = g.GetComponent<ClassManager>().Team;
            if (gTeam == Team.Red)
            {
                redTeamCount++;
            }
            else if (gTeam == Team.Blue)
            {
                blueTeamCount++;
            }
        }

        if (redTeamCount > blueTeamCount)
            return Team.Blue;
        else if (blueTeamCount > redTeamCount)
            return Team.Red;

        return Team.Red;
    }

    [RPC]
    void SetWeapon(NetworkViewID viewId, string selectedWeapon)
    {
        if (viewId == networkView.viewID)
        {
            Debug.Log("Setting weapon to " + selectedWeapon);
            EquipWeapon(selectedWeapon);
        }
    }

    [RPC]
    void SetGameType(GameType gameType)
    {
        PlayerPrefs.SetInt("GameType", (int)gameType);
    }

    void EquipWeapon()
    {
        EquipWeapon(PlayerPrefs.GetString("ClassWeapon"));
    }

    /// <summary>
    /// The name is matched exactly. "MP50" selects the MP5. "Rifle" or an empty string selects the
    /// Rifle, and PlayerPrefs gives an empty string when no class was saved. Any other name leaves
    /// the weapon unchanged.
    /// </summary>
    public void EquipWeapon(string weapon)
    {
        if (weapon.Equals("MP50"))
            WeaponsObject.GetComponent<MPWeaponManager>().SelectWeapon(Weapon.MP5);
        else if (weapon.Equals("AK47"))
            WeaponsObject.GetComponent<MPWeaponManager>().SelectWeapon(Weapon.AK47);
        else if (weapon.Equals("Sniper"))
            WeaponsObject.GetComponent<MPWeaponManager>().SelectWeapon(Weapon.Sniper);
        else if (weapon.Equals("Shotgun"))
            WeaponsObject.GetComponent<MPWeaponManager>().SelectWeapon(Weapon.Shotgun);
        else if (weapon.Equals("Rifle") || weapon.Equals(string.Empty))
            WeaponsObject.GetComponent<MPWeaponManager>().SelectWeapon(Weapon.Rifle);
    }
}
