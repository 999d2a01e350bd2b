using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// The scripts share one engine world, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene through the engine's frames, as the program does.
/// </summary>
static class Play
{
    public static Scene scene;

    /// <summary>
    /// A new scene, run for ten frames: the start menu shows.
    /// </summary>
    public static Scene New(Action<Scene> inspector = null)
    {
        Console.SetOut(TextWriter.Null);
        scene = Scene.Build();
        inspector?.Invoke(scene);
        Frames(10);
        return scene;
    }

    public static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++) EngineLoop.Frame(keys);
    }

    /// <summary>
    /// Holds the key for one frame, then lets go for another.
    /// </summary>
    public static void Tap(KeyCode key)
    {
        Frames(1, key);
        Frames(1);
    }

    /// <summary>
    /// Holds the key for one step of the menus' 0.125 s throttle.
    /// </summary>
    public static void Step(KeyCode key) => Frames(7, key);

    /// <summary>
    /// From the start menu: Z on Start, Down steps from Normal (Up for Easy), Z, and one frame on.
    /// </summary>
    public static void StartGame(int steps = 0)
    {
        Tap(KeyCode.Z);
        Frames(15);
        for (int i = 0; i < Math.Abs(steps); i++) Step(steps < 0 ? KeyCode.UpArrow : KeyCode.DownArrow);
        Tap(KeyCode.Z);
    }

    /// <summary>
    /// Holds Z until the object shows, at most limit frames; bombing taps G every other frame.
    /// </summary>
    public static void FireUntil(GameObject shown, int limit, bool bombing = false)
    {
        for (int i = 0; i < limit && !shown.activeSelf; i++)
        {
            EngineLoop.Frame(bombing && i % 2 == 0 ? new[] { KeyCode.Z, KeyCode.G } : new[] { KeyCode.Z });
        }
    }

    /// <summary>
    /// Taps G every other frame, so the player lives on, until the object shows if one is given.
    /// </summary>
    public static void Bomb(int frames, GameObject shown = null)
    {
        for (int i = 0; i < frames && !(shown?.activeSelf ?? false); i++)
        {
            EngineLoop.Frame(i % 2 == 0 ? new[] { KeyCode.G } : new KeyCode[0]);
        }
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position) => Object.Instantiate(prefab, position, Quaternion.identity);

    /// <summary>
    /// The boss's bullet prefab for n, l, m or s.
    /// </summary>
    public static GameObject BulletPrefab(string kind) => Get<GameObject>(scene.enemy, "bulletPrefab_" + kind);

    public static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

    public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

    static FieldInfo Field(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    public static int Count(params string[] tags) => tags.Sum(t => GameObject.FindGameObjectsWithTag(t).Length);

    public static int EnemyBullets => Count("EnemyBullet", "EnemyBullet_l", "EnemyBullet_m", "EnemyBullet_s");

    /// <summary>
    /// The names of the active ones, as the screen shows them.
    /// </summary>
    public static string Active(params GameObject[] objects) => string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name));

    /// <summary>
    /// The first letters of the children's names: F, H or E for the hearts and stars.
    /// </summary>
    public static string Drawn(Component parent) =>
        string.Concat(Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).name[0]));
}
