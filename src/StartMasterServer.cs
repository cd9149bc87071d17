/*
 * Starts a dedicated server from a text file. It reads servername:, gametype: and mapname: lines
 * from foo.txt, stores them in PlayerPrefs with dedicated mode on and both team scores at 0, then
 * loads the named map.
 */
using UnityEngine;
using System.IO;

public class StartMasterServer : MonoBehaviour
{
    private string serverName;
    private int gameType;
    private string mapName;

    void Start()
    {	
        FileStream fs = null;
        StreamReader sr = null;
        try
        {
            fs = new FileStream("foo.txt", FileMode.Open);
            sr = new StreamReader(fs);
            while (true)
            {
                // Read the next line
                string line = sr.ReadLine();

                // Check if we've finished reading the file
                if (line == null) break;

                // The key is removed wherever it appears in the line, and when several lines
                // match, the last one wins; for example, gametype:2 stores 2.
                if (line.Contains("servername:"))
                {
                    serverName = line.Replace("servername:", string.Empty);
                }
                else if (line.Contains("gametype:"))
                {
                    // A non-numeric value throws here and ends Start; the finally block still
                    // closes both streams.
                    gameType = int.Parse(line.Replace("gametype:", string.Empty));
                }
                else if (line.Contains("mapname:"))
                {
                    mapName = line.Replace("mapname:", string.Empty);
                }
                Debug.Log(line);
            }
        }
        finally
        {
            if (sr != null) sr.Close();
            if (fs != null) fs.Close();
        }

        PlayerPrefs.SetInt("DedicatedServer", 1);
        PlayerPrefs.SetString("ServerName", serverName);
        PlayerPrefs.SetInt("GameType", gameType);
        PlayerPrefs.SetInt("RedScore", 0);
        PlayerPrefs.SetInt("BlueScore", 0);
        PlayerPrefs.SetString("CurrentLevel", mapName);
        Application.LoadLevel(mapName);
    }


    void Update()
    {

    }
}
