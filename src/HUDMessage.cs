/*
 * Keeps one on-screen message at a time: on start it destroys every other object tagged
 * HUDMessage, then destroys itself once more than five seconds have passed since the component was
 * created.
 */
using UnityEngine;
using System;

public class HUDMessage : MonoBehaviour
{
    private DateTime startTime = DateTime.Now;

    void Start()
    {
        foreach (GameObject message in GameObject.FindGameObjectsWithTag("HUDMessage"))
        {
            if (message != gameObject)
            {
                Destroy(message);
            }
        }
    }

    void Update()
    {
        if ((DateTime.Now - startTime).TotalSeconds > 5)
        {
            Destroy(gameObject);
        }
    }
}
