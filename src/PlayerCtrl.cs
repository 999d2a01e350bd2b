/*
 * Drives the player ship: each physics step reads the arrow keys, Shift and Z to move, slow down,
 * fire, and clamp the ship to the play area. Three attribute slots hold its state: BulletAttribute
 * picks the normal shot, SpecialBulletAttribute adds a homing shot, and PlayerAttribute sets the
 * hitbox colour and how much each enemy bullet type costs. Item pickups shift new values through
 * these slots and report them to AttributeUI. Hits lower both the integer hp and the HeartUI
 * display. Update opens UI page 3 once hp is spent.
 */
using UnityEngine;

public class PlayerCtrl : MonoBehaviour
{
    public float speed = 0.05f;
    /// <summary>
    /// Per-step distance while Left Shift is held. This value and speed are added without
    /// Time.deltaTime, so the arrow-key part of movement scales with the physics step rate.
    /// </summary>
    public float shiftspeed = 0.005f;
    private float realspeed;

    /// <summary>
    /// Bounds for the final clamp in FixedUpdate; the position written at the end of each step lies
    /// inside them.
    /// </summary>
    public float xLimitplus = 8.4f;
    public float yLimitplus = 4.4f;
    public float xLimitminus = -8.4f;
    public float yLimitminus = -4.4f;

    /// <summary>
    /// Hitbox object. Shift raises its SortingGroup order to 2 (otherwise -1), and Attack recolours
    /// its material according to PlayerAttribute.
    /// </summary>
    public GameObject collisionDetection;

    public GameObject prefabBullet;
    public GameObject prefabBullet_m;
    public GameObject prefabBullet_s;
    public GameObject prefabBullet_l;
    public GameObject prefubSpecialBullet;
    public GameObject prefubSpecialBullet_m;
    public GameObject prefubSpecialBullet_s;
    public GameObject prefubSpecialBullet_l;

    public Transform bulletPoint;
    public Transform bulletPoint2;

    public float interval = 0.2f;

    
    /// <summary>
    /// Attribute slots start at 0. The values 1, 2 and 3 select the _l, _m and _s bullet prefabs,
    /// and they are set by the AtItem_l, AtItem_m and AtItem_s pickups.
    /// </summary>
    private int BulletAttribute = 0;
    private int SpecialBulletAttribute = 0;
    private int PlayerAttribute = 0;

    /// <summary>
    /// Health in half-heart units. Each loss of 2 is paired with DecreaseHP(1f) on heartUI, and
    /// each loss of 1 with DecreaseHP(0.5f), so 12 matches six hearts.
    /// </summary>
    private int hp = 12;

    public HeartUI heartUI;

    /// <summary>
    /// Fire cooldown in seconds; Z fires only while it is at or below 0.
    /// </summary>
    private float timer;

    public AttributeUI attributeUI;

    public GameObject enemyBullet_n;
    public GameObject enemyBullet_l;
    public GameObject enemyBullet_m;
    public GameObject enemyBullet_s;

    public EnemyBullet enemyBullet;

    private float disableKeyInputTime = 0.3f;
    private bool keyInputEnabled = true;

    public UIManager uiManager;

    private FlashController flashController;
    /// <summary>
    /// Restores the attribute slots, hp and the start position; heartUI and attributeUI are not
    /// updated here. Unity also calls a method with this name in the editor when the component is
    /// reset.
    /// </summary>
    public void Reset()
    {
        BulletAttribute = 0;
        SpecialBulletAttribute = 0;
        PlayerAttribute = 0;
        hp = 12;
        transform.position = new Vector2(-2.3f, -4f);
        
    }
    void Start()
    {
        

        // attributeUIが設定されていない場合にエラー
        if (attributeUI == null)
        {
            Debug.LogWarning("AttributeUI is not found.");
        }

        
        // プレイヤーの初期位置を設定
        transform.position = new Vector2(-2.3f, -4f);

        // FlashControllerをアタッチ
        flashController = GetComponent<FlashController>();

    }

    void FixedUpdate()
    {
        //新しい移動処理(らしい)

  

        if (Input.GetKey(KeyCode.LeftShift))
        {
            // Slow mode uses a smaller step and draws the hitbox at sorting order 2. Releasing
            // Shift returns to speed and order -1.
            realspeed = shiftspeed;
            collisionDetection.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 2;
        }
        else
        {
            realspeed = speed;
            collisionDetection.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = -1;
        }

        // The arrow keys move a copy of the position by realspeed per step. Two keys on different
        // axes move diagonally, and opposite keys cancel out.
        Vector2 Position = transform.position;

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            Position.x -= realspeed;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            Position.x += realspeed;
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            Position.y += realspeed;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            Position.y -= realspeed;
        }
        // Firing happens before the move is written back, and the cooldown then counts down by the
        // step time. With interval 0.2 and a 0.02 s step, holding Z fires about every tenth step.
        if (Input.GetKey(KeyCode.Z) && timer <= 0)
        {
            Attack();
            timer = interval;
        }

        if(timer > 0)
        {
            timer -= Time.deltaTime;
        }
        transform.position = Position;

        //プレイヤーを横移動させる
        float moveHorizontal = Input.GetAxisRaw("Horizontal"); // -1, 0, 1
        float moveVertical = Input.GetAxisRaw("Vertical");     // -1, 0, 1
        transform.Translate(new Vector3(moveHorizontal,moveVertical,0f) * speed * Time.deltaTime);

        //Playerの動く範囲を制限する
        Vector3 pos = transform.position;
        pos.x = Mathf.Clamp(pos.x, xLimitminus, xLimitplus);
        pos.y = Mathf.Clamp(pos.y, yLimitminus, yLimitplus);
        transform.position = pos;
    }


    /// <summary>
    /// Spawns one bullet at each of the two bullet points, using the normal prefab chosen by
    /// BulletAttribute (prefabBullet at 0). It adds a homing pair when SpecialBulletAttribute is 1
    /// to 3, so up to four bullets per call. It then colours the hitbox white, green, red or blue
    /// for PlayerAttribute 0 to 3.
    /// </summary>
    public void Attack()
    {

        //通常弾発射
        if (BulletAttribute == 0)
        {
            Instantiate(prefabBullet, bulletPoint.position, bulletPoint.rotation);
            Instantiate(prefabBullet, bulletPoint2.position, bulletPoint2.rotation);
        }

        //赤弾発射
        if (BulletAttribute == 1)
        {
            Instantiate(prefabBullet_l, bulletPoint.position, bulletPoint.rotation);
            Instantiate(prefabBullet_l, bulletPoint2.position, bulletPoint2.rotation);
        }
        if (SpecialBulletAttribute == 1)
        {
            Instantiate(prefubSpecialBullet_l, bulletPoint.position, bulletPoint.rotation);
            Instantiate(prefubSpecialBullet_l, bulletPoint2.position, bulletPoint2.rotation);
        }

        //緑弾発射
        if (BulletAttribute == 2)
        {
            Instantiate(prefabBullet_m, bulletPoint.position, bulletPoint.rotation);
            Instantiate(prefabBullet_m, bulletPoint2.position, bulletPoint2.rotation);
        }
        if (SpecialBulletAttribute == 2)
        {
            Instantiate(prefubSpecialBullet_m, bulletPoint.position, bulletPoint.rotation);
            Instantiate(prefubSpecialBullet_m, bulletPoint2.position, bulletPoint2.rotation);
        }

        //青弾発射
        if (BulletAttribute == 3)
        {
            Instantiate(prefabBullet_s, bulletPoint.position, bulletPoint.rotation);
            Instantiate(prefabBullet_s, bulletPoint2.position, bulletPoint2.rotation);
        }
        if (SpecialBulletAttribute == 3)
        {
            Instantiate(prefubSpecialBullet_s, bulletPoint.position, bulletPoint.rotation);
            Instantiate(prefubSpecialBullet_s, bulletPoint2.position, bulletPoint2.rotation);
        }

        //プレイヤーの当たり判定を変更
        if (PlayerAttribute == 0)
        {
            if (collisionDetection != null)
            {
                collisionDetection.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1f);
            }
        }
        else if (PlayerAttribute == 1)
        {
            if (collisionDetection != null)
            {
                collisionDetection.GetComponent<Renderer>().material.color = new Color(0.0f, 1.0f, 0.0f, 1f);
            }
        }
        else if (PlayerAttribute == 2)
        {
           
            if (collisionDetection != null)
            {
                collisionDetection.GetComponent<Renderer>().material.color = new Color(1.0f, 0.0f, 0.0f, 1f);
            }
        }
        else if (PlayerAttribute == 3)
        {
            
            if (collisionDetection != null)
            {
                collisionDetection.GetComponent<Renderer>().material.color = new Color(0.0f, 0.0f, 1.0f, 1f);
            }
        }
    }

    /// <summary>
    /// Pickup tags are checked as separate if blocks. Enemy bullet tags form a single else-if
    /// chain, and each subtracts hp according to PlayerAttribute.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // nullチェックを最初に行う
        if (other == null) return;

        //プレイヤーと弾の当たり判定
        if (other.gameObject.tag == "AtItem_l")
        {
            // Each pickup shifts the slots: the old special value becomes PlayerAttribute, the old
            // normal value becomes the special, and the item sets the normal. Starting from 0,0,0,
            // picking up _l, then _m, then _s gives Bullet 3, Special 2, Player 1.
            PlayerAttribute = SpecialBulletAttribute;
            SpecialBulletAttribute = BulletAttribute;
            BulletAttribute = 1;
            Destroy(other.gameObject);
            Debug.Log(BulletAttribute);

            // attributeUI が null でないか確認
            if (attributeUI == null)
            {
                Debug.LogError("attributeUI is not assigned!");
            }
            else
            {
                attributeUI.GetPlayerAttribute(BulletAttribute,SpecialBulletAttribute,PlayerAttribute);
            }
        }

        if (other.gameObject.tag == "AtItem_m")
        {
            PlayerAttribute = SpecialBulletAttribute;
            SpecialBulletAttribute = BulletAttribute;
            BulletAttribute = 2;
            Destroy(other.gameObject);
            Debug.Log(BulletAttribute);


            if (attributeUI == null)
            {
                Debug.LogError("attributeUI is not assigned!");
            }
            else
            {
                attributeUI.GetPlayerAttribute(BulletAttribute, SpecialBulletAttribute, PlayerAttribute);
            }
        }

        if (other.gameObject.tag == "AtItem_s")
        {
            PlayerAttribute = SpecialBulletAttribute;
            SpecialBulletAttribute = BulletAttribute;
            BulletAttribute = 3;
            Destroy(other.gameObject);
            Debug.Log(BulletAttribute);


            if (attributeUI == null)
            {
                Debug.LogError("attributeUI is not assigned!");
            }
            else
            {
                attributeUI.GetPlayerAttribute(BulletAttribute, SpecialBulletAttribute, PlayerAttribute);
            }
        }


        if (other.gameObject.tag == "EnemyBullet")
        {
            // A plain EnemyBullet costs 2 at attribute 0 and 1 at attributes 1 to 3.
            if (PlayerAttribute == 0)
            {
                
                //ハートを１つ減らす
                hp -= 2;
                heartUI.DecreaseHP(1f);
            }
            else if (PlayerAttribute == 1)
            {
                //ハートを半分減らす
                hp -= 1;
                heartUI.DecreaseHP(0.5f);
            }
            else if (PlayerAttribute == 2)
            {

                hp -= 1;
                heartUI.DecreaseHP(0.5f);
            }
            else if(PlayerAttribute == 3)
            {

                hp -= 1;
                heartUI.DecreaseHP(0.5f);
            }
            Debug.Log(hp);
        }
        else if (other.gameObject.tag == "EnemyBullet_l")
        {
            // EnemyBullet_l costs 2 at attributes 0 and 3 and 1 at attribute 1. At attribute 2 no
            // branch matches, so it costs nothing.
            if (PlayerAttribute == 0)
            {
                hp -= 2;
                heartUI.DecreaseHP(1f);
            }
            else if (PlayerAttribute == 1)
            {
                hp -= 1;
                heartUI.DecreaseHP(0.5f);
            }
            else if (PlayerAttribute == 3)
            {

                hp -= 2;
                heartUI.DecreaseHP(1f);
            }

            Debug.Log(hp);
        }
        else if (other.gameObject.tag == "EnemyBullet_m")
        {
            // EnemyBullet_m costs 2 at attributes 0 and 1, 1 at attribute 2, and nothing at 3.
            if (PlayerAttribute == 0)
            {

              //ハートを１つ減らす
                hp -= 2;
                heartUI.DecreaseHP(1f);
            }
            else if (PlayerAttribute == 1)
            {
                //ハートを1つ減らす
                hp -= 2;
                heartUI.DecreaseHP(1f);
            }
            else if (PlayerAttribute == 2)
            {

               
                hp -= 1;
                heartUI.DecreaseHP(0.5f);
            }

            Debug.Log(hp);
        }
        else if (other.gameObject.tag == "EnemyBullet_s")
        {
            // EnemyBullet_s costs 2 at attributes 0 and 2, 1 at attribute 3, and nothing at 1.
            if (PlayerAttribute == 0)
            {
                
                hp -= 2;
                heartUI.DecreaseHP(1f);
            }
            else if (PlayerAttribute == 2)
            {

             
                hp -= 2;
                heartUI.DecreaseHP(1f);
            }
            else if (PlayerAttribute == 3)
            {

               
                hp -= 1;
                heartUI.DecreaseHP(0.5f);
            }

            Debug.Log(hp);
        }
        
    }

    private void Update()
    {
        // Checked every frame, so SetUIPage(3) and the log repeat each frame while hp stays at or
        // below 0. Within this class, only Reset raises hp.
        if (hp <= 0)
        {
            // ゲームオーバー処理
            uiManager.SetUIPage(3);
            Debug.Log("GameOver");

        }
    }

    /// <summary>
    /// Destroys every object currently tagged EnemyBullet. The three methods below do the same for
    /// the EnemyBullet_l, EnemyBullet_m and EnemyBullet_s tags.
    /// </summary>
    public void DestroyNormal()
    {
        GameObject[] targetObjects = GameObject.FindGameObjectsWithTag("EnemyBullet");

        foreach (GameObject obj in targetObjects)
        {
            Destroy(obj);
        }
    }

    public void DestroyLife()
    {
        GameObject[] targetObjects = GameObject.FindGameObjectsWithTag("EnemyBullet_l");

        foreach (GameObject obj in targetObjects)
        {
            Destroy(obj);
        }
    }

    public void DestroyMachne()
    {
        GameObject[] targetObjects = GameObject.FindGameObjectsWithTag("EnemyBullet_m");

        foreach (GameObject obj in targetObjects)
        {
            Destroy(obj);
        }
    }

    public void DestroySpirit()
    {
        GameObject[] targetObjects = GameObject.FindGameObjectsWithTag("EnemyBullet_s");

        foreach (GameObject obj in targetObjects)
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Coroutine that sets keyInputEnabled to false for disableKeyInputTime seconds, then back to
    /// true.
    /// </summary>
    private System.Collections.IEnumerator DisableKeyInput()
    {
        keyInputEnabled = false;
        yield return new WaitForSeconds(disableKeyInputTime);  
        keyInputEnabled = true;
    }
}
