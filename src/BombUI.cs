/*
 * Shows a bomb count as a row of star images, counted in halves. Start, DecreaseBombs and
 * IncreaseBombs change currentBombs, which is clamped to 0 and maxBombs. Each of them then
 * rebuilds the whole row with UpdateStars.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombUI : MonoBehaviour
{
    public Image fullStar;
    public Image halfStar;
    public Image emptyStar;
    public float maxBombs; // MAXのボム数
    public float startBombs; // 初期ボム数
    public float starSpacing = 10f; // 星の間隔

    private float currentBombs; // 現在のボム数

    void Start()
    {
        currentBombs = startBombs; // 初期ボム数を設定
        UpdateStars(currentBombs); // 初期状態を更新
    }

    // ボムを減らすメソッド
    public void DecreaseBombs(float amount)
    {
        currentBombs -= amount;
        if (currentBombs < 0)
        {
            currentBombs = 0;
        }
        UpdateStars(currentBombs);
    }

    // ボムを増やすメソッド
    public void IncreaseBombs(float amount)
    {
        currentBombs += amount;
        if (currentBombs > maxBombs)
        {
            currentBombs = maxBombs;
        }
        UpdateStars(currentBombs);
    }

    // 星の表示を更新する
    private void UpdateStars(float bombs)
    {
        // bombsの値に応じて、全星、割り星、空星の数を計算
        int fullStarCount = Mathf.FloorToInt(bombs); // 全星の数
        // Only a fraction of about 0.5 yields a half star. For 2.5 bombs with maxBombs 5 that
        // gives 2 full, 1 half and 5 − 2 − 1 = 2 empty stars, while 2.3 gives 2 full, no half and
        // 3 empty.
        int halfStarCount = Mathf.Approximately(bombs - fullStarCount, 0.5f) ? 1 : 0; // 割り星の数
        int emptyStarCount = Mathf.FloorToInt(maxBombs) - fullStarCount - halfStarCount; // 空星の数

        // 既存の星を一旦すべて破棄
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            // Destroy takes effect at the end of the frame, so the old stars are gone before the
            // new row is drawn.
            Destroy(transform.GetChild(i).gameObject);
        }

        // 全星を表示
        for (int i = 0; i < fullStarCount; i++)
        {
            Image star = Instantiate(fullStar, transform);
            // Every slot is spaced by the fullStar width plus starSpacing, including the half and
            // empty stars.
            star.rectTransform.anchoredPosition = new Vector2(i * (fullStar.rectTransform.rect.width + starSpacing), 0);
        }

        // 割り星を表示
        for (int i = 0; i < halfStarCount; i++)
        {
            Image star = Instantiate(halfStar, transform);
            star.rectTransform.anchoredPosition = new Vector2((i + fullStarCount) * (fullStar.rectTransform.rect.width + starSpacing), 0);
        }

        // 空星を表示
        for (int i = 0; i < emptyStarCount; i++)
        {
            Image star = Instantiate(emptyStar, transform);
            star.rectTransform.anchoredPosition = new Vector2(((i + fullStarCount + halfStarCount) * (fullStar.rectTransform.rect.width + starSpacing)), 0);
        }
    }

    // 毎フレームの更新は不要
    void Update()
    {
    }
}
