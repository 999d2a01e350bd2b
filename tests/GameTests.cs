/*
 * Drives the shooter through whole frames and checks what each play rule produces: player
 * movement, firing and limits, boss attacks and its attribute cycle, damage, items, homing shots,
 * bullet clearing and the bounds where objects leave. Every test builds a fresh scene with New,
 * and most then enter play with StartGame. They advance frames with keys held and read positions,
 * tags, counts, HUD images and private fields through the shared Play helpers. Expected values are
 * exact frame counts and coordinates, so a change to a speed, timing or limit shows up as a
 * changed number here.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// Names of every live object under the four player-shot tags, each name once, so a check can
    /// see which shot kinds one press fired.
    /// </summary>
    static string Shots() => string.Join(" ", new[] { "PlayerBullet", "PlayerBullet_l", "PlayerBullet_m", "PlayerBullet_s" }
        .SelectMany(GameObject.FindGameObjectsWithTag).Select(s => s.name).Distinct());

    /// <summary>
    /// Direction of v in the xy plane in degrees, counter-clockwise from +x: (0, 1) gives 90 and
    /// (1, 1) gives 45.
    /// </summary>
    static float Angle(Vector3 v) => Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;

    [Fact]
    public void PlayerMovesSlowsStaysInItsLimitsAndFiresPairs()
    {
        PlayerCtrl player = New().player;
        StartGame();
        GameObject hitbox = player.collisionDetection;
        // The same start position the reset test in the menu tests expects after a win.
        Assert.Equal(new Vector3(-2.3f, -4f, 0), player.transform.position);

        // Ten unshifted frames move the player 0.51 left, from -2.3 to -2.81. Ten frames with
        // LeftShift below move it only 0.06 up, from -4 to -3.94.
        Frames(10, KeyCode.LeftArrow);
        Assert.Equal(-2.81f, player.transform.position.x, 3);
        Frames(10, KeyCode.UpArrow, KeyCode.LeftShift);
        Assert.Equal(-3.94f, player.transform.position.y, 3);
        // While LeftShift is held the hitbox sorts at 2. After the 300 frames without it, the
        // order drops back to -1.
        Assert.Equal(2, hitbox.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder);
        // 300 frames is far more travel than the field allows, so the player must stop at the
        // limit corner (8.4, -4.4) on both axes.
        Frames(300, KeyCode.RightArrow, KeyCode.DownArrow);
        Assert.Equal(new Vector3(8.4f, -4.4f, 0), player.transform.position);
        Assert.Equal(-1, hitbox.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder);

        // One Z frame spawns a pair 0.2 to either side of the player, at x 8.2 and 8.6, and 0.3
        // above it, at y -4.1.
        Frames(1, KeyCode.Z);
        GameObject[] pair = GameObject.FindGameObjectsWithTag("PlayerBullet");
        Assert.Equal(new[] { 8.2f, 8.6f }, pair.Select(s => System.MathF.Round(s.transform.position.x, 3)).OrderBy(x => x));
        Assert.Equal(-4.1f, pair[0].transform.position.y, 3);
        // After 14 more held frames a second pair exists, and the first pair has climbed 0.14,
        // from -4.1 to -3.96.
        Frames(14, KeyCode.Z);
        Assert.Equal(4, Count("PlayerBullet"));
        Assert.Equal(-3.96f, pair[0].transform.position.y, 3);
    }

    [Fact]
    public void BarrageFiresABurstAndAimedFireAndTheBossCyclesItsAttributes()
    {
        enemy boss = New().enemy;
        StartGame();
        // Stopping the boss's own coroutines leaves only the barrage call's bullets to count.
        boss.StopAllCoroutines();
        boss.barrage();
        Frames(2);
        float[] speeds = GameObject.FindGameObjectsWithTag("EnemyBullet").Select(b => ((Vector3)b.GetComponent<Rigidbody2D>().velocity).magnitude).ToArray();
        Assert.Equal(10, speeds.Count(v => System.Math.Abs(v - 10) < 0.01));

        boss = New().enemy;
        StartGame();
        SpriteRenderer sprite = boss.GetComponent<SpriteRenderer>();
        string cycle = "";
        // Frame counts add up, so the sprite is read after 50, 850, 1050, 1250 and 1650 frames.
        // The cycle comes back to NormalAula at the end.
        foreach (int frames in new[] { 50, 800, 200, 200, 400 })
        {
            Bomb(frames);
            cycle += sprite.sprite.name + " ";
        }
        Assert.Equal("NormalAula LifeAula MachineAula SpiritAula NormalAula ", cycle);
    }

    [Fact]
    public void HitsTakeTheBossHPUntilTheWinScreen()
    {
        Scene scene = New(s => s.enemy.StartHP = 6);
        UIManager ui = scene.uiManager;
        StartGame();
        Frames(1);
        Assert.Equal("敵のHP: 6 / 6", scene.enemyUI.healthText.text);
        // One tap fires a pair of normal shots. At 2 each, which is the attribute-0 row of the
        // damage table, they take 4, leaving 2 of 6, and no player shot remains.
        Tap(KeyCode.Z);
        Bomb(700);
        Assert.Equal("敵のHP: 2 / 6", scene.enemyUI.healthText.text);
        Assert.Equal(0, Count("PlayerBullet"));

        // Fires until the win screen shows, then expects clip3 to be playing.
        FireUntil(ui.ClearUI, 1000, true);
        Assert.True(ui.ClearUI.activeSelf);
        Assert.Equal("clip3", ui.GetComponent<AudioSource>().playing.name);
    }

    [Fact]
    public void ItemsFallInEasyAndAPickupRecoloursTheShotsIcon()
    {
        Scene scene = New();
        // One step before the default difficulty gives the easy game, where the boss drops items.
        StartGame(-1);
        Bomb(100);
        // Takes the last item under any of the three item tags, which must fall 0.1 in one frame.
        GameObject item = GameObject.FindGameObjectsWithTag("AtItem_l").Concat(GameObject.FindGameObjectsWithTag("AtItem_m"))
            .Concat(GameObject.FindGameObjectsWithTag("AtItem_s")).Last();
        float y = item.transform.position.y;
        Frames(1);
        Assert.Equal(y - 0.1f, item.transform.position.y, 3);

        // Moved onto the player, the item is collected on the next frame. The tag's last letter
        // picks the expected icon colour: l green, m red, s blue.
        item.transform.position = scene.player.transform.position;
        char kind = item.tag.Last();
        Frames(1);
        Assert.True(item == null);
        Assert.Equal(kind == 'l' ? Color.green : kind == 'm' ? Color.red : Color.blue, scene.attributeUI.normalBulletIcon.color);
    }

    [Fact]
    public void HomingShotReachesTheBossOffTheStraightLine()
    {
        enemy boss = New().enemy;
        StartGame();
        // A special l shot fired from (1, -2), off the boss's straight line, must still land on
        // the boss within 700 frames.
        Spawn(boss.uiManager.playerCtrl.prefubSpecialBullet_l, new Vector3(1, -2, 0));
        Bomb(700);
        Assert.Equal(9998, boss.Hp);
    }

    [Fact]
    public void EnemyBulletHitTakesAHeartUntilGameOver()
    {
        Scene scene = New();
        StartGame();
        // An n bullet placed on the player takes one whole heart, so only the sixth image goes
        // empty.
        Spawn(BulletPrefab("n"), scene.player.transform.position);
        Frames(1);
        Assert.Equal("FFFFFE", Drawn(scene.heartUI));

        // Letting the boss keep firing until game over leaves all six hearts empty.
        FireUntil(scene.uiManager.GameOverUI, 2000);
        Assert.True(scene.uiManager.GameOverUI.activeSelf);
        Assert.Equal("EEEEEE", Drawn(scene.heartUI));
    }

    [Fact]
    public void GClearsEveryEnemyBullet()
    {
        New();
        StartGame();
        // After 220 frames the boss has bullets out, and one frame with G leaves none.
        Frames(220);
        Assert.NotEqual(0, EnemyBullets);
        Frames(1, KeyCode.G);
        Assert.Equal(0, EnemyBullets);
    }

    [Fact]
    public void EachDestroyMethodRemovesOneTagOfEnemyBullets()
    {
        PlayerCtrl player = New().player;
        StartGame();
        string[] kinds = { "n", "l", "m", "s" };
        // Two bullets of each kind, one at (0, 0) and one at (1, -1).
        foreach (string kind in kinds)
        {
            Spawn(BulletPrefab(kind), new Vector3(0, 0, 0));
            Spawn(BulletPrefab(kind), new Vector3(1, -1, 0));
        }
        string left = "";
        // Each group of digits counts the kinds in n, l, m, s order. The expected steps show
        // DestroyLife removes l, DestroyNormal n, DestroySpirit s and DestroyMachne m, and no call
        // touches another kind.
        foreach (System.Action destroy in new System.Action[] { player.DestroyLife, player.DestroyNormal, player.DestroySpirit, player.DestroyMachne })
        {
            destroy();
            Frames(1);
            left += string.Concat(kinds.Select(k => Count(k == "n" ? "EnemyBullet" : "EnemyBullet_" + k))) + " ";
        }
        Assert.Equal("2022 0022 0020 0000 ", left);
    }

    [Fact]
    public void DamageTablesWeighTheTagAgainstTheAttribute()
    {
        Scene scene = New();
        StartGame();
        // Builds one row per target attribute, 0 to 3, with one digit per bullet kind. Each cell
        // refills HP, spawns the bullet on the target and reads the damage after one frame. It
        // then destroys the bullet and spends a frame, so the bullet cannot hit again in the next
        // cell.
        string Table(Component target, string attributeField, GameObject[] bullets, System.Func<float> damage, System.Action refill)
        {
            string table = "";
            for (int attribute = 0; attribute < 4; attribute++, table += " ")
            {
                Set(target, attributeField, attribute);
                foreach (GameObject prefab in bullets)
                {
                    refill();
                    GameObject bullet = Spawn(prefab, target.transform.position);
                    Frames(1);
                    table += damage();
                    Object.Destroy(bullet);
                    Frames(1);
                }
            }
            return table;
        }
        PlayerCtrl p = scene.player;
        // The enemy and the player share one table. Attribute 0 takes 2 from every kind. Attribute
        // 1, for example, takes 1 from n and l, 2 from m and 0 from s.
        Assert.Equal("2222 1120 1012 1201 ", Table(scene.enemy, "attribute", new[] { p.prefabBullet, p.prefabBullet_l, p.prefabBullet_m, p.prefabBullet_s },
            () => 100 - scene.enemy.Hp, () => Set(scene.enemy, "hp", 100f)));
        // For the player, hp counts half-hearts down from 12 and currentHP counts hearts down from
        // 6. Damage returns the halves lost only when the two agree.
        Assert.Equal("2222 1120 1012 1201 ", Table(p, "PlayerAttribute", new[] { "n", "l", "m", "s" }.Select(BulletPrefab).ToArray(),
            () => Damage(12 - Get<int>(p, "hp"), (6 - Get<float>(scene.heartUI, "currentHP")) * 2), () => { Set(p, "hp", 12); scene.heartUI.HeartReset(); }));
        // The hearts lost follow the half-hearts lost, or the table shows -1.
        static float Damage(int halves, float hearts) => halves == hearts ? halves : -1;
    }

    [Fact]
    public void PickupsShiftTheAttributeQueueAndTheColours()
    {
        Scene scene = New();
        StartGame();
        AttributeUI ui = scene.attributeUI;
        string colours = "";
        // Each pickup puts its colour on the normal-shot icon and shifts the earlier colours on,
        // first to the special-shot icon and then to the player icon.
        foreach (GameObject item in scene.uiManager.itemGenerator.items)
        {
            Spawn(item, scene.player.transform.position);
            Frames(1);
            colours += $"{ui.normalBulletIcon.color} {ui.specialBulletIcon.color} {ui.playerIcon.color}, ";
        }
        Assert.Equal("green white white, red green white, blue red green, ", colours);
        Assert.Equal(Color.white, scene.player.collisionDetection.GetComponent<Renderer>().material.color);

        // With blue, red and green in the three slots, one tap fires the s normal shot and the m
        // special shot and turns the hitbox green.
        Tap(KeyCode.Z);
        Assert.Equal("playerspecialbullet_m(Clone) PlayerBullet_s(Clone)", Shots());
        Assert.Equal(Color.green, scene.player.collisionDetection.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void AimedFireSpreadsItsVolleysAndReloadsAndTheRoseWaitsThenFliesOut()
    {
        enemy boss = New().enemy;
        StartGame();
        boss.StopAllCoroutines();
        // The checks below measure this setting as l bullets at speed 3, four to a volley, spread
        // 20 degrees apart.
        boss.SetWaySetting(BulletPrefab("l"), 3, 4, 0.1f, 20, 10, 0.5f);
        boss.StartShooting();
        Frames(1);
        // Angles are taken against the line from the boss to the player, so a volley centred on
        // the player reads -30, -10, 10 and 30.
        float aim = Angle(boss.uiManager.playerCtrl.transform.position - boss.transform.position);
        GameObject[] volley = GameObject.FindGameObjectsWithTag("EnemyBullet_l");
        Assert.Equal(new[] { -30f, -10f, 10f, 30f }, volley.Select(b => System.MathF.Round(Angle(b.GetComponent<Rigidbody2D>().velocity) - aim)));
        Assert.All(volley, b => Assert.Equal(3f, ((Vector3)b.GetComponent<Rigidbody2D>().velocity).magnitude, 3));
        // Frame counts add up: three volleys exist by frame 15, none is added through frame 35,
        // and a fourth appears by frame 41.
        Frames(14);
        Assert.Equal(12, Count("EnemyBullet_l"));
        Frames(20);
        Assert.Equal(12, Count("EnemyBullet_l"));
        Frames(6);
        Assert.Equal(16, Count("EnemyBullet_l"));

        boss.StopShooting();
        // With m bullets, 14 bullets sit still after 13 frames. Two frames later the fifteenth
        // exists, and all of them fly outward from the boss at speed 5.
        boss.SetRoseSetting(BulletPrefab("m"), 0.01f, 15, 1f, 5f, 4f);
        boss.StartCoroutine("SpawnBullets");
        Frames(13);
        GameObject[] rose = GameObject.FindGameObjectsWithTag("EnemyBullet_m");
        Assert.Equal(14, rose.Length);
        Assert.All(rose, b => Assert.Equal(0f, ((Vector3)b.GetComponent<Rigidbody2D>().velocity).magnitude));
        Frames(2);
        rose = GameObject.FindGameObjectsWithTag("EnemyBullet_m");
        Vector3 from = boss.transform.position;
        Assert.Equal(15, rose.Length);
        Assert.All(rose, b => Assert.Equal(5f, Vector3.Dot(b.GetComponent<Rigidbody2D>().velocity, (b.transform.position - from).normalized), 3));
    }

    [Fact]
    public void HomingShotsTurnToTheNearestTargetAndFlyStraightWithNone()
    {
        Scene scene = New();
        GameObject homing = scene.player.prefubSpecialBullet_m;
        // With no target before StartGame, the homing shot climbs straight up, 0.05 in 5 frames.
        GameObject straight = Spawn(homing, new Vector3(0, 0, 0));
        Frames(5);
        Assert.Equal((0f, 0.05f), (straight.transform.position.x, System.MathF.Round(straight.transform.position.y, 4)));

        StartGame();
        // The decoy tagged enemy at (3, -2) is nearer to the shot at (2, -3) than the boss, so
        // that shot turns 45 degrees towards it. The shot at x -2.3 flies at 90 degrees, straight
        // up to the boss.
        GameObject decoy = new GameObject("Decoy") { tag = "enemy" };
        decoy.transform.position = new Vector3(3, -2, 0);
        GameObject toDecoy = Spawn(homing, new Vector3(2, -3, 0));
        GameObject toBoss = Spawn(homing, new Vector3(-2.3f, 0, 0));
        Frames(2);
        Assert.Equal(45f, Angle(toDecoy.transform.position - new Vector3(2, -3, 0)), 1);
        Assert.Equal(90f, Angle(toBoss.transform.position - new Vector3(-2.3f, 0, 0)), 1);
    }

    [Fact]
    public void ShotsBulletsAndItemsLeaveAtTheirBounds()
    {
        Scene scene = New();
        PlayerCtrl p = scene.player;
        GameObject[] items = scene.uiManager.itemGenerator.items;
        // Spawns the prefab at each (x, y) pair in turn and runs one frame. It records x if the
        // object is gone and - if it remains.
        string Left(GameObject prefab, params float[] xy)
        {
            string left = "";
            for (int i = 0; i < xy.Length; i += 2)
            {
                GameObject o = Spawn(prefab, new Vector3(xy[i], xy[i + 1], 0));
                Frames(1);
                left += o == null ? "x" : "-";
            }
            return left;
        }
        // Normal and special l shots stay at y 4.4 but are gone at 4.495 and at -4.6. The s shot
        // stays at 5.4 and is gone at 5.495.
        Assert.Equal("x-x", Left(p.prefabBullet, 0, 4.495f, 0, 4.4f, 0, -4.6f));
        Assert.Equal("-xx", Left(p.prefabBullet_s, 0, 5.4f, 0, 5.495f, 0, -4.6f));
        Assert.Equal("x-x", Left(p.prefubSpecialBullet_l, 0, 4.495f, 0, 4.4f, 0, -4.6f));
        // The enemy bullet stays at x 4.9 and -9.4 and is gone at 5, -9.5 and y ±4.5. The item
        // stays at x 5 and -9.4 and is gone at 5.15, -9.5, y -4.55 and y 4.75.
        Assert.Equal("x-x-xx", Left(BulletPrefab("s"), 5, 0, 4.9f, 0, -9.5f, 0, -9.4f, 0, 0, 4.5f, 0, -4.5f));
        Assert.Equal("x-x-xx", Left(items[1], 5.15f, 0, 5, 0, -9.5f, 0, -9.4f, 0, 0, -4.55f, 0, 4.75f));
    }
}
