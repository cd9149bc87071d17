/*
 * A clickable NAT toggle. Each click flips the stored UseNAT value between 0 and 1, and every
 * frame the label reads YES when the value is 0 and NO otherwise.
 */
using UnityEngine;

public class ToggleNAT : MonoBehaviour
{
    void Start()
    {
   
    }
    void Update()
    {
        int useNat = PlayerPrefs.GetInt("UseNAT");
        if (useNat == 0)
        {
            guiText.text = "Use NAT: YES";
        }
        else
        {
            guiText.text = "Use NAT: NO";
        }
    }

    void OnMouseUp()
    {
        int useNat = PlayerPrefs.GetInt("UseNAT");
        if (useNat == 0)
        {
            PlayerPrefs.SetInt("UseNAT", 1);
        }
        else
        {
            PlayerPrefs.SetInt("UseNAT", 0);
        }
    }
}
