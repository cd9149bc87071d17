/*
 * During its first Update, shows the GUITexture on the object named "Sniper" and removes this
 * object. Both branches do the same thing, whatever the stored flag is.
 */
using UnityEngine;

public class BuySniper : MonoBehaviour {
    void Update()
    {
        if (PlayerPrefs.GetInt("HasWeapon_SniperRifle") == 1)
        {
            GameObject.Find("Sniper").GetComponent<GUITexture>().enabled = true;
            Destroy(this.gameObject);
        }
        GameObject.Find("Sniper").GetComponent<GUITexture>().enabled = true;
        Destroy(this.gameObject);
    }
}
