using UnityEngine;

public class NoFFA : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("GameType") == 0)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
    }
}
