/*
 * Each frame the object turns to face the active object named Player. While farther than
 * StopDistance, it steps Speed units toward it per frame, not per second.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public float Speed = 0.1f;
    public float StopDistance = 2;

    void Update()
    {
        Transform player = GameObject.Find("Player").transform;
        transform.LookAt(player);
        if ((player.position - transform.position).magnitude > StopDistance)
        {
            transform.position += transform.TransformDirection(Vector3.forward) * Speed;
        }
    }
}
