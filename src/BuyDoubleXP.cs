/*
 * Removes its own game object during its first Update, whatever the stored DoubleXP value is.
 */
using UnityEngine;

public class BuyDoubleXP : MonoBehaviour {

    void Update()
    {
        if (PlayerPrefs.GetInt("DoubleXP") == 1)
        {
            Destroy(this.gameObject);
        }
        Destroy(this.gameObject);
    }

}
