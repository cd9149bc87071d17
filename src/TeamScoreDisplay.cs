/*
 * Shows one team's score in that team's colour, read each frame through the ScoreDisplay on the
 * object named Score. In free-for-all the object removes itself.
 */
using UnityEngine;
using System;

public class TeamScoreDisplay : MonoBehaviour
{
    public Team Team;
    private DateTime lastCheck = DateTime.Now;
    private int interval = 2000;

    void Start()
    {
        if((GameType)PlayerPrefs.GetInt("GameType") == GameType.FFA)
        {
            Destroy(gameObject);
        }
        // Destroy takes effect after this frame, so the colour is still set in free-for-all; any
        // team other than Red is drawn blue.
        GetComponent<GUIText>().material.color = Team == Team.Red
                                                     ? Color.red
                                                     : Color.blue;
    }

    void Update()
    {
        try
        {
            if (GameObject.Find("Score") != null)
            {
                int redScore = 0;
                int blueScore = 0;
                // Until the local player's Score is found, both totals stay 0 and the label reads
                // 0.
                if (GameObject.Find("Score").GetComponent<ScoreDisplay>().score != null)
                {
                    redScore += GameObject.Find("Score").GetComponent<ScoreDisplay>().score.RedScore;
                    blueScore += GameObject.Find("Score").GetComponent<ScoreDisplay>().score.BlueScore;
                }

                if (Team == Team.Red)
                {
                    GetComponent<GUIText>().text = string.Empty + redScore;
                }
                else
                {
                    GetComponent<GUIText>().text = string.Empty + blueScore;
                }
            }
        }
        catch (Exception e)
        {
            
        }
    }
}
