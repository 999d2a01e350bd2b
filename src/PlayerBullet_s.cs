/*
 * Moves the bullet up at bulletspeed units per second each physics step, and destroys it once y
 * reaches 5.5 or drops to -4.5.
 */
using UnityEngine;

public class PlayerBullet_s : MonoBehaviour
{
    public float bulletspeed = 0.5f;
    public int attribute = 3;
    void Start()
    {
    }

    void FixedUpdate()
    {
        transform.position += new Vector3(0.00f, bulletspeed * Time.deltaTime, 0.00f);
        if (transform.position.y >= 5.5f)
        {
            Destroy(gameObject);
        }

        if (transform.position.y <= -4.5f)
        {
            Destroy(gameObject);
        }
    }

}
