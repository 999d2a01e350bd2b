/*
 * Runs a boss enemy that tracks hit points and takes damage from player bullets according to its
 * current attribute, swapping its sprite to match. SpawnBullets lays a rose-curve ring of bullets
 * one at a time, then launches them all outward. FixedUpdate fires aimed fans with a burst limit
 * and a reload. Both read shared fields that SetRoseSetting and SetWaySetting overwrite. The
 * Barrage coroutines drive everything on a fixed timeline by setting attribute, calling those
 * setters and toggling canShoot. Once hp reaches zero, Update asks uiManager for page 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class enemy : MonoBehaviour
{
    /// <summary>
    /// Set to StartHP in Start and EnemyReset and lowered only by OnTriggerEnter2D; it can fall
    /// below zero.
    /// </summary>
    private float hp;
    public float StartHP = 10000;
    private int damage;
    //性質項目
    private int attribute;

    //敵の画像管理
    public Sprite NormalAula;
    public Sprite LifeAula;
    public Sprite MachineAula;
    public Sprite SpiritAula;

    /// <summary>
    /// Fetched in Start. Update writes through it every frame, so the object needs a SpriteRenderer
    /// before its first Update.
    /// </summary>
    private SpriteRenderer spriteRenderer;

    public UIManager uiManager;

///////ーーーーーーーーーーー///////
    private GameObject bulletPrefab;

    /// <summary>
    /// Each pattern step passes one of these into SetRoseSetting or SetWaySetting, matching the
    /// attribute set at that step.
    /// </summary>
    [SerializeField] private GameObject bulletPrefab_n;
    [SerializeField] private GameObject bulletPrefab_l;
    [SerializeField] private GameObject bulletPrefab_m;
    [SerializeField] private GameObject bulletPrefab_s;
    private string answerTag = "PlayerBullet";

    /// <summary>
    /// Assigned only by SetWaySetting, which must run before StartShooting so FixedUpdate has a
    /// prefab to instantiate.
    /// </summary>
    private GameObject bulletwayPrefab;

    //バラまき弾の場合
    [SerializeField] private float spawnDelay = 0.1f; // 弾を発射する間隔
    /// <summary>
    /// SpawnBullets sizes its array from this value when it starts but rereads it on each step, so
    /// the value must not grow while a run is still placing bullets.
    /// </summary>
    [SerializeField] private int bulletCount = 36; // 一度に発射する弾の数
    [SerializeField] private float radius = 2f; // 弾が生成される半径
    [SerializeField] private float speed = 5f; // 弾の移動速度
    /// <summary>
    /// This is the petal factor in the rose curve r = cos(n·θ)·radius. With n = 4, negative cos
    /// values mirror points through the center, so a full ring traces eight lobes.
    /// </summary>
    [SerializeField] private float n = 4f; // 花弁の枚数

    //指向性のある弾の場合
    [SerializeField]
    private float bulletSpeed; //弾の速さ
    [SerializeField]
    private int bulletWay; //一度に出る弾の数
    [SerializeField]
    private float fireRate; //弾を打つ間隔
    [SerializeField]
    private float bulletAngleInterval; //bulletWayを2以上にすることで動作する弾と弾の角度の間隔
    /// <summary>
    /// Counts bullets, not volleys: FixedUpdate adds one per bullet and starts the reload once the
    /// count reaches this value.
    /// </summary>
    [SerializeField]
    private int maxBulletCount; //連続で撃つ回数
    [SerializeField]
    private float reloadTime; //リロード時間

    /// <summary>
    /// Set in Start from the object tagged Player. If none is found it stays null and FixedUpdate
    /// never fires.
    /// </summary>
    private Transform player; // プレイヤーの位置を参照するための変数
    private float nextFire; // 次に弾を発射できる時間
    /// <summary>
    /// False until StartShooting is called. While it is false FixedUpdate returns at once, which
    /// also skips its sprite update.
    /// </summary>
    private bool canShoot; // 射撃を許可するかどうかのフラグ

    private int currentBulletCount; // 現在の連続で撃った弾数
    /// <summary>
    /// −1 means not reloading; any value of zero or more is the Time.time at which the reload
    /// began.
    /// </summary>
    private float reloadStartTime; // リロードが開始した時間

    public bool IsActive { get; set; }
    public float Hp
    {
        get { return hp; }
    }

    /// <summary>
    /// Restores full health, sets attribute to 0 and disables aimed fire. It also halts every
    /// coroutine this enemy started, including a running Barrage loop and any rose placement.
    /// Bullets that a halted SpawnBullets had placed but not yet launched keep zero velocity.
    /// </summary>
    public void EnemyReset()
    {
        hp = StartHP;
        StopAllCoroutines(); // コルーチンをリセット
        attribute = 0;
        StopShooting();
    }

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        hp = StartHP;

        // プレイヤーを検索して位置情報を取得
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        if (playerObject != null)
        {
            player = playerObject.transform;
        }
        else
        {
            Debug.LogWarning("Player not found");
        }

        nextFire = Time.time; // 次に弾を発射できる時間を初期化
        currentBulletCount = 0; // 現在の連続で撃った弾数を初期化
        reloadStartTime = -1; // リロード開始時間をリセット

    }
    /// <summary>
    /// Plain PlayerBullet deals 2 at attribute 0 and 1 otherwise. Each suffixed tag deals 2 at
    /// attribute 0, and against attributes 1 to 3 one of them deals 2, one deals 1 and one deals 0.
    /// For example, at attribute 2 _s deals 2, _m deals 1 and _l deals 0. An attribute outside 0 to
    /// 3 deals nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        //判定
        if (other.gameObject.tag == "PlayerBullet")
        {
            if (attribute == 0)
            {
                hp = hp - 2.0f;
            }
            if (attribute == 1)
            {
                hp = hp - 1.0f;
            }
            if (attribute == 2)
            {
                hp = hp - 1.0f;
            }
            if (attribute == 3)
            {
                hp = hp - 1.0f;
            }
            // The bullet is destroyed even when the hit deals 0, so a zero-damage hit still
            // absorbs it.
            Destroy(other.gameObject);
            Debug.Log(hp);
        }
        if (other.gameObject.tag == "PlayerBullet_l")
        {
            if (attribute == 0)
            {
                hp = hp - 2.0f;
            }
            if (attribute == 1)
            {
                hp = hp - 1.0f;
            }
            if (attribute == 2)
            {
                hp -= 0f;
            }
            if (attribute == 3)
            {
                hp = hp - 2.0f;
            }
            Destroy(other.gameObject);
            Debug.Log(hp);
        }
        if (other.gameObject.tag == "PlayerBullet_m")
        {
            if (attribute == 0)
            {
                hp -= 2.0f;
            }
            if (attribute == 1)
            {
                hp = hp - 2.0f;
            }
            if (attribute == 2)
            {
                hp = hp - 1.0f;
            }
            if (attribute == 3)
            {
                hp -= 0f;
            }
            Destroy(other.gameObject);
            Debug.Log(hp);
        }
        if (other.gameObject.tag == "PlayerBullet_s")
        {
            if (attribute == 0)
            {
                hp -= 2.0f;
            }
            if (attribute == 1)
            {
                hp -= 0f;
            }
            if (attribute == 2)
            {
                hp -= 2.0f;
            }
            if (attribute == 3)
            {
                hp -= 1.0f;
            }
            Destroy(other.gameObject);
            Debug.Log(hp);
        }
    }

    /// <summary>
    /// Requires an object tagged Player when it starts. It reads bulletPrefab, spawnDelay, radius,
    /// n and speed from fields at each step, so a SetRoseSetting call during a run changes the rest
    /// of that run.
    /// </summary>
    IEnumerator SpawnBullets()
    {
        // 敵からプレイヤーへのベクトルを計算
        Vector3 dir = (GameObject.FindGameObjectWithTag("Player").transform.position - transform.position).normalized;
        // 敵からプレイヤーへの角度を計算し、オフセットとして使用
        float angleOffset = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        // The spacing is even and starts at the player direction; with 36 bullets, each bullet is
        // 10 degrees from the last.
        float angle = 360f / bulletCount; // 各弾の角度を計算
        GameObject[] bullets = new GameObject[bulletCount];

        for (int i = 0; i < bulletCount; i++)
        {
            float rad = (angle * i + angleOffset) * Mathf.Deg2Rad;
            // The radial distance is cos(n·rad)·radius. With n = 4, the first bullet has cos(0) =
            // 1 and sits a full radius toward the player. At 22.5 degrees past that, cos(90°) = 0
            // and the bullet sits on the enemy.
            float x = Mathf.Cos(n * rad) * Mathf.Cos(rad) * radius;
            float y = Mathf.Cos(n * rad) * Mathf.Sin(rad) * radius;

            // 半径×4枚花弁のバラ曲線に基づく位置を計算
            Vector3 bulletPosition = new Vector3(x, y, 0) + transform.position;

            // 弾を生成
            GameObject bullet = Instantiate(bulletPrefab, bulletPosition, Quaternion.identity);
            // Every bullet waits in place until the whole ring has been placed.
            bullet.GetComponent<Rigidbody2D>().velocity = Vector2.zero; // 初期の速度をゼロに設定
            bullets[i] = bullet;

            // Placement takes at least bulletCount × spawnDelay seconds, for example 32 × 0.01 =
            // 0.32 s. Each wait resumes on a frame, so tiny delays stretch to frame length.
            yield return new WaitForSeconds(spawnDelay);
        }

        // 敵の中心位置を取得
        Vector3 enemyCenter = transform.position;

        // 各弾を敵の中心へ向けて飛ばす
        foreach (var bullet in bullets)
        {
            // Unity's overloaded null check skips bullets destroyed during placement, such as
            // those that crossed the bounds or were cleared by G.
            if (bullet != null)
            {
                Vector3 bulletDirection = (enemyCenter - bullet.transform.position).normalized;
                // bulletDirection points toward the enemy's position at launch, so its negation
                // sends each bullet straight away from it. A bullet placed exactly at that point,
                // where cos was 0, normalizes to zero and stays still.
                bullet.GetComponent<Rigidbody2D>().velocity = -bulletDirection * speed;
            }
        }
    }

    /// <summary>
    /// Aimed fire has three states: idle (no player or not allowed), reloading, and firing once
    /// nextFire has passed and the burst has room. The sprite mapping at the end runs only when
    /// neither early return was taken.
    /// </summary>
    void FixedUpdate()
    {
        if (player == null || !canShoot) return;

        if (reloadStartTime >= 0)
        {
            // The reload ends once reloadTime seconds have passed, for example 0.5 s, and the
            // count restarts. The step that ends the reload does not fire.
            if (Time.time - reloadStartTime >= reloadTime)
            {
                reloadStartTime = -1;
                currentBulletCount = 0;
            }
            return;
        }

        if (Time.time > nextFire && currentBulletCount < maxBulletCount)
        {
            //弾の発射元と発射方向
            Vector2 p1 = transform.position;
            // This is the aim angle in degrees toward the player's current position. Bullet i is
            // rotated by (i − (bulletWay − 1)/2) × bulletAngleInterval around it, so 4-way at 20
            // degrees gives offsets −30, −10, 10 and 30. Velocity follows each bullet's rotated
            // right axis.
            float angle = Mathf.Atan2(player.position.y - p1.y, player.position.x - p1.x) * Mathf.Rad2Deg;



            //もしbulletWayが1以上なら、その数だけ角度を変えて打つ。
            for (int i = 0; i < bulletWay; i++)
            {
                //弾を生成
                GameObject bullet = Instantiate(bulletwayPrefab, p1, Quaternion.Euler(0, 0, angle + (i - (float)(bulletWay - 1) / 2) * bulletAngleInterval));

                //弾に速度を与える
                bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right * bulletSpeed;

                // The count rises per bullet and the loop never breaks, so a volley always fires
                // all bulletWay bullets. With 4-way and a limit of 10, the counts go 4, 8, 12 and
                // the reload starts during the third volley.
                currentBulletCount++;

                if (currentBulletCount >= maxBulletCount)
                {
                    reloadStartTime = Time.time;
                }

                // 次の発射可能時間を更新
                nextFire = Time.time + fireRate;
            }

        }
        // Same mapping as in Update, repeated at the physics step.
        if (attribute == 0)
        {
            spriteRenderer.sprite = NormalAula;
        }
        if (attribute == 1)
        {
            spriteRenderer.sprite = LifeAula;
        }
        if (attribute == 2)
        {
            spriteRenderer.sprite = MachineAula;
        }
        if (attribute == 3)
        {
            spriteRenderer.sprite = SpiritAula;
        }
    }
    /// <summary>
    /// Gates only FixedUpdate's aimed fire; a SpawnBullets run already in progress keeps placing
    /// and launching.
    /// </summary>
    public void StartShooting()
    {
        canShoot = true;
    }

    public void StopShooting()
    {
        canShoot = false;
    }

    // Update is called once per frame
    void Update()
    {
        // 0 shows Normal, 1 Life, 2 Machine and 3 Spirit; any other value leaves the current
        // sprite in place.
        if (attribute == 0)
        {
            spriteRenderer.sprite = NormalAula;
        }
        if (attribute == 1)
        {
            spriteRenderer.sprite = LifeAula;
        }
        if (attribute == 2)
        {
            spriteRenderer.sprite = MachineAula;
        }
        if (attribute == 3)
        {
            spriteRenderer.sprite = SpiritAula;
        }
        // This is checked every frame, so while hp stays at or below zero the page request and the
        // log repeat each frame.
        if (hp <= 0)
        {
            uiManager.SetUIPage(2); //ステージクリアのUIに移動
            Debug.Log("Clear");
        }

    }


    /// <summary>
    /// Logs timeOut every timeOut seconds without end; only StopAllCoroutines, as in EnemyReset,
    /// ends it.
    /// </summary>
    IEnumerator WaitCoroutine(float timeOut)
    {
        while (true)
        {
            yield return new WaitForSeconds(timeOut);
            Debug.Log(timeOut);
        }
    }

    /// <summary>
    /// Starts a 64-bullet rose, the logging loop, and 10-way fire at 8 degrees every 0.1 s. Because
    /// maxBulletCount is 1, a 0.1 s reload follows every volley. The SetWaySetting call right after
    /// the rose starts does not touch the rose, since the two patterns use separate fields.
    /// </summary>
    public void barrage()
    {
        SetRoseSetting(bulletPrefab_n, 0.01f, 64, 2f, 5f, 4f);
        StartCoroutine(SpawnBullets());
        StartCoroutine(WaitCoroutine(6));
        SetWaySetting(bulletPrefab_n, 10f, 10, 0.1f, 8, 1, 0.1f);
        StartShooting();
        Debug.Log(canShoot);
    }

    /*パターン映すゾーン*/
    IEnumerator BarrageEasyCoroutine()
    {
        // Each pass spends 32 seconds in waits and steps attribute through 0, 1, 2 and 3,
        // switching to the matching bullet prefab at each step. It repeats until StopAllCoroutines
        // halts it.
        while (true)
        {
            attribute = 0;
            yield return new WaitForSeconds(3.0f);
            SetRoseSetting(bulletPrefab_n, 0.01f, 32, 2f, 5f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(3.0f);
            // Arguments in order: speed 3, 4-way, one volley per 0.1 s, 20 degrees apart, 10
            // bullets per burst, then a 0.5 s reload.
            SetWaySetting(bulletPrefab_n, 3, 4, 0.1f, 20, 10, 0.5f);
            StartShooting();
            yield return new WaitForSeconds(10.0f);
            StopShooting();
            attribute = 1;
            SetWaySetting(bulletPrefab_l, 5, 4, 0.1f, 20, 10, 0.3f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            SetRoseSetting(bulletPrefab_l, 0.01f, 32, 2f, 5f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(2.0f);
            // This is a second rose with unchanged settings; the first one, needing at least 32 ×
            // 0.01 s, has normally finished placing by now.
            StartCoroutine(SpawnBullets());
            StopShooting();
            attribute = 2;
            SetWaySetting(bulletPrefab_m, 5, 5, 0.1f, 20, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            StopShooting();
            SetRoseSetting(bulletPrefab_m, 0.01f, 32, 2f, 3f, 4f);
            StartCoroutine(SpawnBullets());
            // Set right after the rose starts, because aimed fire and the rose read separate
            // fields and so run together.
            SetWaySetting(bulletPrefab_m, 5, 4, 0.1f, 30, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            StopShooting();
            attribute = 3;
            // Three roses start one second apart. Each places for at least 32 × 0.02 = 0.64 s and
            // launches with the speed in effect when it finishes.
            SetRoseSetting(bulletPrefab_s, 0.02f, 32, 1f, 3f, 8f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetRoseSetting(bulletPrefab_s, 0.02f, 32, 1f, 3f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetRoseSetting(bulletPrefab_s, 0.02f, 32, 1f, 5f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetWaySetting(bulletPrefab_s, 5, 9, 0.1f, 10, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(5.0f);
            StopShooting();
        }
    }
    /// <summary>
    /// Follows the same 32-second timeline as the easy loop, with 64-bullet roses and mostly 9-way
    /// fans at 10 degrees.
    /// </summary>
    IEnumerator BarrageNormalCoroutine()
    {
        while (true)
        {
            attribute = 0;
            yield return new WaitForSeconds(3.0f);
            SetRoseSetting(bulletPrefab_n, 0.01f, 64, 2f, 5f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(3.0f);
            SetWaySetting(bulletPrefab_n, 5, 9, 0.1f, 10, 10, 0.5f);
            StartShooting();
            yield return new WaitForSeconds(10.0f);
            StopShooting();
            attribute = 1;
            SetWaySetting(bulletPrefab_l, 7, 9, 0.1f, 10, 10, 0.3f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            SetRoseSetting(bulletPrefab_l, 0.01f, 64, 2f, 5f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(2.0f);
            StartCoroutine(SpawnBullets());
            StopShooting();
            attribute = 2;
            SetWaySetting(bulletPrefab_m, 7, 9, 0.1f, 10, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            StopShooting();
            SetRoseSetting(bulletPrefab_m, 0.01f, 64, 2f, 3f, 4f);
            StartCoroutine(SpawnBullets());
            SetWaySetting(bulletPrefab_m, 7, 9, 0.1f, 10, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            StopShooting();
            attribute = 3;
            // At 0.02 s per bullet, 64 bullets take at least 1.28 s to place, longer than the 1 s
            // gap. The next SetRoseSetting therefore changes n, and then speed, for the earlier
            // run's remaining bullets and launch.
            SetRoseSetting(bulletPrefab_s, 0.02f, 64, 1f, 3f, 8f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetRoseSetting(bulletPrefab_s, 0.02f, 64, 1f, 3f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetRoseSetting(bulletPrefab_s, 0.02f, 64, 1f, 5f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetWaySetting(bulletPrefab_s, 7, 9, 0.1f, 10, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(5.0f);
            StopShooting();
        }
    }
    /// <summary>
    /// Follows the same 32-second timeline; the opening rose has 128 bullets with n = 8 and speed
    /// 12, and the fans are 5 to 6 degrees apart.
    /// </summary>
    IEnumerator BarrageHardCoroutine()
    {
        while (true)
        {
            attribute = 0;
            yield return new WaitForSeconds(3.0f);
            SetRoseSetting(bulletPrefab_n, 0.01f, 128, 2f, 12f, 8f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(3.0f);
            SetWaySetting(bulletPrefab_n, 8, 15, 0.1f, 6, 10, 0.5f);
            StartShooting();
            yield return new WaitForSeconds(10.0f);
            StopShooting();
            attribute = 1;
            SetWaySetting(bulletPrefab_l, 10, 9, 0.1f, 5, 10, 0.3f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            SetRoseSetting(bulletPrefab_l, 0.01f, 128, 2f, 5f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(2.0f);
            StartCoroutine(SpawnBullets());
            StopShooting();
            attribute = 2;
            SetWaySetting(bulletPrefab_m, 9, 5, 0.1f, 5, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            StopShooting();
            SetRoseSetting(bulletPrefab_m, 0.01f, 128, 2f, 3f, 4f);
            StartCoroutine(SpawnBullets());
            SetWaySetting(bulletPrefab_m, 7, 9, 0.1f, 5, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            StopShooting();
            attribute = 3;
            // 64 × 0.01 = 0.64 s nominal placement per rose, within each 1 s gap if frames keep
            // up.
            SetRoseSetting(bulletPrefab_s, 0.01f, 64, 1f, 3f, 8f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetRoseSetting(bulletPrefab_s, 0.01f, 64, 1f, 3f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetRoseSetting(bulletPrefab_s, 0.01f, 64, 1f, 5f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetWaySetting(bulletPrefab_s, 7, 9, 0.1f, 5, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(5.0f);
            StopShooting();
        }
    }

    /// <summary>
    /// Follows the same 32-second timeline with 256-bullet roses and fans of up to 18 ways.
    /// </summary>
    IEnumerator BarrageUltimateCoroutine()
    {
        while (true)
        {
            attribute = 0;
            yield return new WaitForSeconds(3.0f);
            // Nominally 256 × 0.005 = 1.28 s, but each wait resumes on a later frame; at 60 fps
            // placement takes about 256 frames, over 4 s, before the ring launches.
            SetRoseSetting(bulletPrefab_n, 0.005f, 256, 2f, 5f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(3.0f);
            SetWaySetting(bulletPrefab_n, 5, 9, 0.1f, 3, 10, 0.5f);
            StartShooting();
            yield return new WaitForSeconds(10.0f);
            StopShooting();
            attribute = 1;
            SetWaySetting(bulletPrefab_l, 15, 18, 0.1f, 5, 10, 0.3f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            SetRoseSetting(bulletPrefab_l, 0.01f, 256, 2f, 10f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(2.0f);
            StartCoroutine(SpawnBullets());
            StopShooting();
            attribute = 2;
            SetWaySetting(bulletPrefab_m, 15, 9, 0.1f, 3, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            StopShooting();
            SetRoseSetting(bulletPrefab_m, 0.01f, 256, 2f, 6f, 4f);
            StartCoroutine(SpawnBullets());
            SetWaySetting(bulletPrefab_m, 9, 9, 0.05f, 4, 10, 0.1f);
            StartShooting();
            yield return new WaitForSeconds(2.0f);
            StopShooting();
            attribute = 3;
            // Each of these roses needs at least 256 × 0.02 = 5.12 s, while a new SetRoseSetting
            // comes every second. The three runs therefore overlap, and each later step of every
            // run uses the newest radius, n and speed.
            SetRoseSetting(bulletPrefab_s, 0.02f, 256, 1f, 6f, 8f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetRoseSetting(bulletPrefab_s, 0.02f, 256, 1f, 6f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetRoseSetting(bulletPrefab_s, 0.02f, 256, 1f, 10f, 4f);
            StartCoroutine(SpawnBullets());
            yield return new WaitForSeconds(1.0f);
            SetWaySetting(bulletPrefab_s, 18, 14, 0.1f, 5, 10, 0.2f);
            StartShooting();
            yield return new WaitForSeconds(5.0f);
            StopShooting();
        }
    }
    /// <summary>
    /// Overwrites the fields that SpawnBullets reads, so call it before
    /// StartCoroutine(SpawnBullets()). Any run still placing picks up the new values, and count
    /// must not exceed the value a running SpawnBullets began with, since that run sized its array
    /// from it.
    /// </summary>
    public void SetRoseSetting(GameObject prefab, float delay, int count, float r, float s, float nValue)
    {
        bulletPrefab = prefab;
        spawnDelay = delay;
        bulletCount = count;
        radius = r;
        speed = s;
        n = nValue;
    }
    /// <summary>
    /// Takes effect at the next physics step. It does not reset currentBulletCount or a reload in
    /// progress, so a new burst limit applies to the count already reached.
    /// </summary>
    public void SetWaySetting(GameObject wayprefab, float bulletS, int bulletW, float rate, float bulletA, int maxBulletC, float reloadT)
    {
        this.bulletwayPrefab = wayprefab;
        this.bulletSpeed = bulletS;
        this.bulletWay = bulletW;
        this.fireRate = rate;
        this.bulletAngleInterval = bulletA;
        this.maxBulletCount = maxBulletC;
        this.reloadTime = reloadT;
    }
}
