/*
 * At start, removes its object when the stored game type is free-for-all, and leaves it in place
 * for team modes.
 */
using UnityEngine;

public class NoFFA : MonoBehaviour
{
    void Start()
    {
        if ((GameType)PlayerPrefs.GetInt("GameType") == GameType.FFA)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
    }
}
