using UnityEngine;

/// <summary>
/// Drifts downward each frame and destroys itself once it leaves the play area; the bounds are
/// asymmetric in x, matching the enemy bullet limits.
/// </summary>
public class AttributeItem : MonoBehaviour
{
    public float speed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //移動
        transform.Translate(Vector2.down * speed * Time.deltaTime);

        //画面外に出たら消す
        if (this.transform.position.y >= 4.6)
        {
            Destroy(this.gameObject);
        }
        if (this.transform.position.y <= -4.6)
        {
            Destroy(this.gameObject);
        }
        if (this.transform.position.x >= 5.1)
        {
            Destroy(this.gameObject);
        }
        if (this.transform.position.x <= -9.5)
        {
            Destroy(this.gameObject);
        }
    }
}
