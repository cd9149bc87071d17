/*
 * On mouse release, stores WeaponName as the ClassWeapon preference, then loads the
 * MultiplayerMenu scene.
 */
using UnityEngine;

public class ChooseWeapon : MonoBehaviour {
	public string WeaponName;

	void OnMouseUp () {
		PlayerPrefs.SetString ("ClassWeapon", WeaponName);
		Application.LoadLevel ("MultiplayerMenu");
	}
}
