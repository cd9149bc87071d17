/*
 * On click, saves the name typed into EditName and opens the multiplayer menu. An empty name does
 * nothing.
 */
using UnityEngine;

public class ConfirmName : MonoBehaviour {

	void OnMouseDown () {
        string newName = Camera.main.GetComponent<EditName>().PlayerName;
        if (newName != string.Empty)
        {
            PlayerPrefs.SetString("PlayerName", newName);
            Application.LoadLevel("MultiplayerMenu");
        }
	}
}
