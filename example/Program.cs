using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The host's part, done as Unity would: builds the scene, plays it with the keys read from standard
// input, and prints one line of what the screen shows after each input line. A line is a frame count
// and the names of the keys held for those frames, e.g. "5 DownArrow" or "60".
Scene scene = Scene.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    string wrong = words.Skip(1).FirstOrDefault(w => !Enum.GetNames<KeyCode>().Contains(w));
    if (!int.TryParse(words[0], out int frames) || frames < 0 || wrong != null)
    {
        Console.WriteLine($"Skipped \"{line}\": {wrong ?? words[0]} is not {(wrong == null ? "a frame count" : "a KeyCode")}.");
        continue;
    }
    KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
    for (int i = 0; i < frames && EngineLoop.Frame(keys); i++)
    {
    }
    Console.WriteLine(Screen());
    if (EngineLoop.quit)
    {
        Console.WriteLine("The game called Application.Quit: the end.");
        return;
    }
}
Console.WriteLine("End of input: the end.");

// The frame; the screen shown and its highlighted entry; the clip playing; and in the game the HUD,
// the hitbox, the player, the shots by kind, the enemy bullets and the items.
string Screen()
{
    UIManager ui = scene.uiManager;
    GameObject shown = new[] { ui.StartUI, ui.StoryUI, ui.ManualUI, ui.CreditUI, ui.DifficultyUI, ui.GameUI, ui.ClearUI, ui.GameOverUI }
        .FirstOrDefault(s => s.activeSelf);
    List<string> parts = new List<string> { $"frame {EngineLoop.frameCount}", shown?.name ?? "no screen" };
    if (shown != null && shown != ui.GameUI)
    {
        parts[1] += string.Concat(Children(shown.transform).Where(c => c.gameObject.activeSelf).Select(c => " " + c.name));
    }
    parts.Add(ui.GetComponent<AudioSource>().playing?.name ?? "silence");
    if (shown == ui.GameUI)
    {
        GameObject hitbox = scene.player.collisionDetection;
        AttributeUI icons = scene.attributeUI;
        parts.Add(scene.enemyUI.healthText.text);
        parts.Add("boss " + scene.enemy.GetComponent<SpriteRenderer>().sprite?.name);
        parts.Add("hearts " + string.Concat(Children(scene.heartUI.transform).Select(c => c.name[0])));
        parts.Add("stars " + string.Concat(Children(scene.bombUI.transform).Select(c => c.name[0])));
        parts.Add($"icons {icons.normalBulletIcon.color} {icons.specialBulletIcon.color} {icons.bombIcon.color} {icons.playerIcon.color}");
        parts.Add($"hitbox {hitbox.GetComponent<Renderer>().material.color} order {hitbox.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder}");
        parts.Add("player " + (Vector2)scene.player.transform.position);
        IEnumerable<GameObject> shots = Tagged("PlayerBullet", "PlayerBullet_l", "PlayerBullet_m", "PlayerBullet_s");
        parts.Add("shots" + string.Concat(shots.GroupBy(s => s.name.Replace("(Clone)", "")).Select(g => $" {g.Key} x{g.Count()}")));
        parts.Add($"enemy bullets {Tagged("EnemyBullet", "EnemyBullet_l", "EnemyBullet_m", "EnemyBullet_s").Count()}");
        parts.Add("items" + string.Concat(Tagged("AtItem_l", "AtItem_m", "AtItem_s").Select(i => $" {i.tag} {(Vector2)i.transform.position}")));
    }
    return string.Join(" | ", parts);
}

static IEnumerable<Transform> Children(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild);

static IEnumerable<GameObject> Tagged(params string[] tags) => tags.SelectMany(GameObject.FindGameObjectsWithTag);
