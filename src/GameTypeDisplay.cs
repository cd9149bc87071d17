/*
 * Each frame, writes the stored game type into this object's GUIText, cast to the GameType enum
 * and shown by its name.
 */
using UnityEngine;

public class GameTypeDisplay : MonoBehaviour
{
    void Start()
    {
   
    }

    void Update()
    {
        guiText.text = ((GameType) PlayerPrefs.GetInt("GameType")).ToString();
    }
}
