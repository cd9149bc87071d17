/*
 * Shows a centred name field limited to 12 characters and pre-filled from PlayerPrefs. ConfirmName
 * reads PlayerName from here.
 */
using UnityEngine;

public class EditName : MonoBehaviour {
    public string PlayerName;

    int buttonSize = 64;
    void Start()
    {
        PlayerName = PlayerPrefs.GetString("PlayerName");
    }

    void OnGUI()
    {
        GUIStyle guiStyle = new GUIStyle();
		guiStyle.font = (Font)Resources.Load("Commodore");
        guiStyle.normal.background = (Texture2D)Resources.Load("whitesquare");
        guiStyle.alignment = TextAnchor.MiddleCenter;

        // The rectangle matches ConnectGUI's address field: centred at 3/4 of the screen width,
        // just above the vertical middle.
        PlayerName = GUI.TextField(
            new Rect(Screen.width / 8, Screen.height / 2 - buttonSize, Screen.width / 4 * 3, buttonSize),
            PlayerName, 12, guiStyle );
    }
}
