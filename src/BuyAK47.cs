/*
 * Declares a mouse-release handler with an empty body, so clicking the object does nothing.
 */
using UnityEngine;

public class BuyAK47 : MonoBehaviour {
	
	void OnMouseUp()
	{
	}
}
