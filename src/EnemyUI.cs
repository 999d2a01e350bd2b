/*
 * Each frame writes the linked enemy's current Hp and StartHP into healthText.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyUI : MonoBehaviour
{
    public Text healthText; // 敵のHPを表示するTextコンポーネント
    public enemy enemy; // 敵への参照

    void Update()
    {
        // 敵のHPを更新
        healthText.text = "敵のHP: " + enemy.Hp + " / " + enemy.StartHP;
    }
}
