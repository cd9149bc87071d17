/*
 * A networked block that survives scene loads and darkens as it takes damage. It is destroyed on
 * all peers once its health reaches zero.
 */
using UnityEngine;

public class MPDestructibleBlock : MonoBehaviour {
    public float Health = 75;
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Each hit lowers red, green and blue by 0.05, whatever the damage. At 25 damage per hit, 75
    /// health is gone on the third hit.
    /// </summary>
    public void ApplyDamage(float amount)
    {
        Health -= amount;
        Color c = gameObject.renderer.material.color;
        gameObject.renderer.material.color = new Color(c.r-0.05f, c.g-0.05f, c.b-0.05f, c.a);
        if (Health <= 0)
        {
            Network.Destroy(gameObject);
        }
    }
}
