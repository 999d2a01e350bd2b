/*
 * Moves the bullet up at bulletspeed units per second each physics step, and destroys it once y
 * reaches 4.5 or drops to -4.5.
 */
using UnityEngine;

public class Playerbullet_l : MonoBehaviour
{
    public float bulletspeed = 0.5f;
    public int attribute = 1;
    void Start()
    {
    }

    void FixedUpdate()
    {
        transform.position += new Vector3(0.00f, bulletspeed * Time.deltaTime, 0.00f);
        if (transform.position.y >= 4.5f)
        {
            Destroy(gameObject);
        }

        if (transform.position.y <= -4.5f)
        {
            Destroy(gameObject);
        }
    }

}
