/*
 * Holds a public Team setting and has empty Start and Update hooks.
 */
using UnityEngine;

public class TeamSpawn : MonoBehaviour
{
	public Team Team;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
