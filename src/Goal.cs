/*
 * Squashes this object flat along z. Each frame it copies the rotation of the object named
 * "Player" and forces its y scale negative.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
    void Start()
    {
        Vector3 newScale = gameObject.transform.localScale;
        newScale.z = 0.00001f;
        gameObject.transform.localScale = newScale;
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.rotation = GameObject.Find("Player").transform.rotation;
        Vector3 newScale = gameObject.transform.localScale;
        // The y scale is forced negative without changing its size: 2 becomes −2, and −2 stays −2.
        newScale.y = -Mathf.Abs(newScale.y);
        gameObject.transform.localScale = newScale;
    }

}
