using UnityEngine;

/// <summary>
/// Every frame while the AK47 flag is 1, removes the locked overlay and shows the AK47 GUITexture.
/// </summary>
public class WeaponUnlocker : MonoBehaviour {
    void Update()
    {
        if (PlayerPrefs.GetInt("HasWeapon_AK47") == 1)
        {
            Destroy(GameObject.Find("AK47_Locked"));
            GameObject.Find("AK47").GetComponent<GUITexture>().enabled = true;
        }
    }
}
