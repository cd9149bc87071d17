/*
 * Per-player scores: kills, deaths and team totals. Each frame it awards experience when Kills has
 * changed, saving it in PlayerPrefs and showing a HUD message. On the server it also checks both
 * team scores against a frag limit of 10 and announces the winner. GiveKill increments Kills on
 * the Score of the named network view, while GiveTeamKill and TeamWin change the Score of the
 * player owned by this peer.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    public int Kills;
    public int Deaths;
    public int RedScore;
    public int BlueScore;
	
    private int localKills;
	private int fragLimit = 10;

    void Start()
    {
        if (Network.peerType != NetworkPeerType.Server)
        {
            // Clients start from team scores that SetTeamScore handlers stored in PlayerPrefs.
            RedScore = PlayerPrefs.GetInt("RedScore");
            BlueScore = PlayerPrefs.GetInt("BlueScore");
        }
    }

    void Update()
    {
        // One award per observed change: if Kills jumps from 2 to 4 between frames, only 100 is
        // added, or 200 with DoubleXP.
        if (localKills != Kills)
        {
            localKills = Kills;
            int exp = PlayerPrefs.GetInt("Experience");
            int giveExp = 100;
            if(PlayerPrefs.GetInt("DoubleXP") == 1)
            {
                giveExp*=2;
            }
            exp += giveExp;
            PlayerPrefs.SetInt("Experience", exp);
            
            // Sets the text on the loaded prefab before instantiating it, so the new copy shows
            // that text.
            var hud = (GameObject)Resources.Load("HUDMessage");
			hud.GetComponent<GUIText>().text = "+" + giveExp + " Exp";
            Instantiate(hud);	
			
			GameObject player = FindPlayer();
			
        }

        if (Network.peerType == NetworkPeerType.Server)
        {
			
			// Red is checked first, so if both teams are at 10 or more, Red is announced.
			if(RedScore >= fragLimit)
			{
				networkView.RPC("TeamWin",RPCMode.Others, (int)Team.Red);
				TeamWin((int)Team.Red);
			}
			else if(BlueScore >= fragLimit)
			{
				networkView.RPC("TeamWin",RPCMode.Others, (int)Team.Blue);
				TeamWin((int)Team.Blue);
			}
        }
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

    [RPC]
    private void GiveKill(NetworkViewID viewId)
    {
        NetworkView.Find(viewId).gameObject.GetComponent<Score>().Kills++;
    }

    [RPC]
    private void GiveTeamKill(int team)
    {
        Debug.Log("Giving team kill");
        if (team == (int) Team.Red)
        {
            FindPlayer().GetComponent<Score>().RedScore++;
        }
        else
        {
            FindPlayer().GetComponent<Score>().BlueScore++;
        }
    }

    [RPC]
    private void SetTeamScore(int redScore, int blueScore)
    {
    }

    [RPC]
    private void TeamWin(int winningTeam)
    {
        Team team = (Team)winningTeam;
		
		var hud = (GameObject)Resources.Load("HUDMessage");
		hud.GetComponent<GUIText>().text = team.ToString() + " Team wins!";
        Instantiate(hud);	
        FindPlayer().GetComponent<Score>().RedScore = 0;
        FindPlayer().GetComponent<Score>().BlueScore = 0;
    }
}
