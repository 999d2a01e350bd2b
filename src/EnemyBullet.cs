/*
 * Removes an enemy bullet once it reaches or passes any of four bounds, checked each frame; by
 * default these are x −9.5 to 5 and y −4.5 to 4.5. It also removes the bullet when G is pressed.
 * Each live bullet reads the key itself, so one press clears them all.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public float xLimitplus = 5f;
    public float yLimitplus = 4.5f;

    public float xLimitminus = -9.5f;
    public float yLimitminus = -4.5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.position.y >= yLimitplus)
        {
            Destroy(this.gameObject);
        }
        if (this.transform.position.y <= yLimitminus)
        {
            Destroy(this.gameObject);
        }
        if (this.transform.position.x >= xLimitplus)
        {
            Destroy(this.gameObject);
        }
        if (this.transform.position.x <= xLimitminus)
        {
            Destroy(this.gameObject);
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            UseBomb();
        }
    }
    public void UseBomb()
    {
        Destroy(this.gameObject);
        Debug.Log("bomb");
    }
}
