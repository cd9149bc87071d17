/*
 * During its first Update, shows the GUITexture on the object named "Shotgun" and removes this
 * object. Both branches do the same thing, whatever the stored flag is.
 */
using UnityEngine;

public class BuyShotgun : MonoBehaviour {
    void Update()
    {
        if (PlayerPrefs.GetInt("HasWeapon_Shotgun") == 1)
        {
            GameObject.Find("Shotgun").GetComponent<GUITexture>().enabled = true;
            Destroy(this.gameObject);
        }
        GameObject.Find("Shotgun").GetComponent<GUITexture>().enabled = true;
        Destroy(this.gameObject);
    }
}
