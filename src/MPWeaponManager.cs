/*
 * Shows only the child object of the chosen weapon. It deactivates all children, then activates
 * the one looked up by name.
 */
using UnityEngine;

public class MPWeaponManager : MonoBehaviour {
    public Weapon SelectedWeapon = Weapon.MP5;
    // Use this for initialization
    void Start()
    {
    }

    public void SelectWeapon(Weapon weapon)
    {
        SelectedWeapon = weapon;
        // All children are switched off first, so only one weapon stays active.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActiveRecursively(false);
        }

        GetCurrentWeaponObject().SetActiveRecursively(true);
    }

    /// <summary>
    /// Each enum value maps to a child with a fixed name. Any value not listed returns null.
    /// </summary>
    GameObject GetCurrentWeaponObject()
    {
        switch (SelectedWeapon)
        {
            case Weapon.MP5:
                return transform.FindChild("MP5").gameObject;
            case Weapon.Sniper:
                return transform.FindChild("SniperRifle").gameObject;
            case Weapon.AK47:
                return transform.FindChild("AK47").gameObject;
            case Weapon.Shotgun:
                return transform.FindChild("Shotgun").gameObject;
            case Weapon.Rifle:
                return transform.FindChild("Rifle").gameObject;
            default:
                return null;
        }
    }
}
