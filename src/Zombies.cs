/*
 * Clicking the object opens a fixed web address in the system browser.
 */
using UnityEngine;

public class Zombies : MonoBehaviour
{
    void Start()
    {
    }

    void OnMouseDown()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.blockzombies");
    }
}
