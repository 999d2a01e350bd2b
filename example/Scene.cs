using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as a Unity scene would hold it: every object active at load, and
/// every reference the scripts need set as the Inspector would. The prefabs sit under one inactive
/// root, so they never play themselves.
/// </summary>
public class Scene
{
    public UIManager uiManager;
    public PlayerCtrl player;
    public enemy enemy;
    public HeartUI heartUI;
    public BombUI bombUI;
    public AttributeUI attributeUI;
    public EnemyUI enemyUI;

    /// <summary>
    /// Empties the engine's world and builds the scene in it; the first frame starts it.
    /// </summary>
    public static Scene Build()
    {
        EngineLoop.Reset();
        Scene scene = new Scene();
        Transform prefabs = Make("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        GameObject manager = Make("UIManager", null, typeof(UIManager), typeof(AudioSource));
        UIManager ui = scene.uiManager = manager.GetComponent<UIManager>();
        ui.clip1 = new AudioClip { name = "clip1" };
        ui.clip2 = new AudioClip { name = "clip2" };
        ui.clip3 = new AudioClip { name = "clip3" };

        ui.StartUI = Make("StartUI", null);
        ui.ColorStart = Make("ColorStart", ui.StartUI.transform);
        ui.ColorStory = Make("ColorStory", ui.StartUI.transform);
        ui.ColorManual = Make("ColorManual", ui.StartUI.transform);
        ui.ColorCredit = Make("ColorCredit", ui.StartUI.transform);
        ui.ColorExit = Make("ColorExit", ui.StartUI.transform);
        ui.StoryUI = Make("StoryUI", null);
        ui.ManualUI = Make("ManualUI", null);
        ui.CreditUI = Make("CreditUI", null);
        ui.DifficultyUI = Make("DifficultyUI", null);
        ui.EasyBack = Back("EasyBack", ui.DifficultyUI, 0);
        ui.NormalBack = Back("NormalBack", ui.DifficultyUI, 30);
        ui.HardBack = Back("HardBack", ui.DifficultyUI, 60);
        ui.UltimateBack = Back("UltimateBack", ui.DifficultyUI, 90);
        ui.ClearUI = Make("ClearUI", null);
        ui.StartScreenBack = Make("StartScreenBack", ui.ClearUI.transform);
        ui.ExitBack = Make("ExitBack", ui.ClearUI.transform);
        ui.GameOverUI = Make("GameOverUI", null);
        ui.GameOverStartScreenBack = Make("GameOverStartScreenBack", ui.GameOverUI.transform);
        ui.GameOverExitBack = Make("GameOverExitBack", ui.GameOverUI.transform);

        // The HUD
        ui.GameUI = Make("GameUI", null);
        HeartUI hearts = scene.heartUI = Make("HeartUI", ui.GameUI.transform, typeof(RectTransform), typeof(HeartUI)).GetComponent<HeartUI>();
        hearts.fullHeart = Picture("FullHeart", prefabs);
        hearts.halfHeart = Picture("HalfHeart", prefabs);
        hearts.emptyHeart = Picture("EmptyHeart", prefabs);
        hearts.maxHP = hearts.StartHP = 6;
        BombUI stars = scene.bombUI = Make("BombUI", ui.GameUI.transform, typeof(RectTransform), typeof(BombUI)).GetComponent<BombUI>();
        stars.fullStar = Picture("FullStar", prefabs);
        stars.halfStar = Picture("HalfStar", prefabs);
        stars.emptyStar = Picture("EmptyStar", prefabs);
        stars.maxBombs = stars.startBombs = 3;
        AttributeUI icons = scene.attributeUI = Make("AttributeUI", ui.GameUI.transform, typeof(AttributeUI)).GetComponent<AttributeUI>();
        icons.normalBulletIcon = Picture("NormalBulletIcon", icons.transform);
        icons.specialBulletIcon = Picture("SpecialBulletIcon", icons.transform);
        icons.bombIcon = Picture("BombIcon", icons.transform);
        icons.playerIcon = Picture("PlayerIcon", icons.transform);
        EnemyUI bossHP = scene.enemyUI = Make("EnemyHP", ui.GameUI.transform, typeof(RectTransform), typeof(Text), typeof(EnemyUI)).GetComponent<EnemyUI>();
        bossHP.healthText = bossHP.GetComponent<Text>();

        // The player, with its hitbox and the two points its shots leave from
        ui.Player = Body("Player", null, "Player", 0.1f, typeof(PlayerCtrl), typeof(FlashController));
        PlayerCtrl player = ui.playerCtrl = icons.playerCtrl = scene.player = ui.Player.GetComponent<PlayerCtrl>();
        player.collisionDetection = Make("CollisionDetection", ui.Player.transform, typeof(SortingGroup), typeof(SpriteRenderer));
        player.bulletPoint = Make("BulletPoint", ui.Player.transform).transform;
        player.bulletPoint.localPosition = new Vector3(-0.2f, 0.3f, 0);
        player.bulletPoint2 = Make("BulletPoint2", ui.Player.transform).transform;
        player.bulletPoint2.localPosition = new Vector3(0.2f, 0.3f, 0);
        player.prefabBullet = Body("Playerbullet", prefabs, "PlayerBullet", 0.1f, typeof(Playerbullet));
        player.prefabBullet_l = Body("Playerbullet_l", prefabs, "PlayerBullet_l", 0.1f, typeof(Playerbullet_l));
        player.prefabBullet_m = Body("Playerbullet_m", prefabs, "PlayerBullet_m", 0.1f, typeof(Playerbullet_m));
        player.prefabBullet_s = Body("PlayerBullet_s", prefabs, "PlayerBullet_s", 0.1f, typeof(PlayerBullet_s));
        player.prefubSpecialBullet_l = Body("playerspecialbullet_l", prefabs, "PlayerBullet_l", 0.1f, typeof(playerspecialbullet_l));
        player.prefubSpecialBullet_m = Body("playerspecialbullet_m", prefabs, "PlayerBullet_m", 0.1f, typeof(playerspecialbullet_m));
        player.prefubSpecialBullet_s = Body("playerspecialbullet_s", prefabs, "PlayerBullet_s", 0.1f, typeof(playerspecialbullet_s));
        player.heartUI = ui.heartUI = hearts;
        player.attributeUI = ui.attributeUI = icons;
        player.uiManager = ui;

        // The boss, at the top centre of the field, with the items that fall while it is on screen
        ui.Enemy = Body("Enemy", null, "enemy", 1f, typeof(enemy), typeof(SpriteRenderer), typeof(ItemGenerator));
        ui.Enemy.transform.position = new Vector3(-2.3f, 3f, 0);
        enemy boss = ui.enemy = bossHP.enemy = scene.enemy = ui.Enemy.GetComponent<enemy>();
        boss.uiManager = ui;
        boss.NormalAula = new Sprite { name = "NormalAula" };
        boss.LifeAula = new Sprite { name = "LifeAula" };
        boss.MachineAula = new Sprite { name = "MachineAula" };
        boss.SpiritAula = new Sprite { name = "SpiritAula" };
        foreach (string kind in new[] { "n", "l", "m", "s" })
        {
            // The boss's prefabs are private [SerializeField] fields, which Unity's serializer sets.
            string name = kind == "n" ? "EnemyBullet" : "EnemyBullet_" + kind;
            GameObject bullet = Body(name, prefabs, name, 0.1f, typeof(EnemyBullet), typeof(Rigidbody2D));
            typeof(enemy).GetField("bulletPrefab_" + kind, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(boss, bullet);
        }
        ItemGenerator items = ui.itemGenerator = ui.Enemy.GetComponent<ItemGenerator>();
        items.items = new[] { Item("l", 1, typeof(AttributeItem_l)), Item("m", 2, typeof(AttributeItem_m)), Item("s", 3, typeof(AttributeItem_s)) };
        items.generationY = 4.4f;
        GameObject Item(string kind, int attribute, Type marker)
        {
            GameObject item = Body("AttributeItem_" + kind, prefabs, "AtItem_" + kind, 0.3f, typeof(AttributeItem), marker, typeof(AttributeItemManager));
            item.GetComponent<AttributeItemManager>().ItemAttribute = attribute;
            return item;
        }
        return scene;
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject gameObject = new GameObject(name, components);
        gameObject.transform.parent = parent;
        return gameObject;
    }

    /// <summary>
    /// An object with a tag and a circle collider, which the 2D triggers go by.
    /// </summary>
    static GameObject Body(string name, Transform parent, string tag, float radius, params Type[] components)
    {
        GameObject gameObject = Make(name, parent, components);
        gameObject.tag = tag;
        gameObject.AddComponent<CircleCollider2D>().radius = radius;
        return gameObject;
    }

    static GameObject Back(string name, GameObject parent, float startRotation)
    {
        GameObject back = Make(name, parent.transform, typeof(DifficultyUIBack));
        back.GetComponent<DifficultyUIBack>().startRotation = startRotation;
        return back;
    }

    /// <summary>
    /// A blank image of 30 by 30 in place of missing art.
    /// </summary>
    static Image Picture(string name, Transform parent)
    {
        Image image = Make(name, parent, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        image.rectTransform.sizeDelta = new Vector2(30, 30);
        return image;
    }
}
