/*
 * Shows the kills and deaths of this peer's own player, such as "K:3 / D:1". The Score is looked
 * up in Start and again each frame until a Player owned by this peer exists.
 */
using UnityEngine;

public class ScoreDisplay : MonoBehaviour
{
	public Score score;

	void Start ()
	{
        GetScore();
	}
	
	void Update ()
	{
        if(score == null)
        {
            GetScore();
        }
		if(score != null)
		{
			guiText.text = string.Format("K:{0} / D:{1}", score.Kills, score.Deaths);
		}
	}
	
	private void GetScore()
	{
		foreach (GameObject usr in GameObject.FindGameObjectsWithTag("Player"))
		{
			if(usr.GetComponent<NetworkView>().isMine)
			{
				Debug.Log("Found score");
				score = usr.GetComponent<Score>();
				break;
			}
		}
	}
}
