/*
 * Draws a row of heart icons for a health value kept in heart units, where a 0.5 step shows as a
 * half heart. DecreaseHP and IncreaseHP clamp the value to the range 0 to maxHP. Every change, as
 * well as Start and HeartReset, goes through UpdateHearts. UpdateHearts destroys all child objects
 * and then rebuilds the full, half and empty icons from left to right.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartUI : MonoBehaviour
{
    public Image fullHeart;
    public Image halfHeart;
    public Image emptyHeart;
    public float heartSpacing = 10f;
    public float maxHP;
    public float StartHP;
    /// <summary>
    /// Health in heart units. It is private and is written only by HeartReset, Start, DecreaseHP
    /// and IncreaseHP.
    /// </summary>
    private float currentHP;
    public void HeartReset()
    {
        currentHP = StartHP;
        UpdateHearts(currentHP);
    }

    private void Start()
    {
        currentHP = StartHP; // Set initial HP
        UpdateHearts(currentHP);
    }
    public void DecreaseHP(float amount)
    {
        // Decrease by the specified amount (e.g., 0.5 or 1.0)
        currentHP -= amount;

        // Ensure HP doesn't go below 0
        if (currentHP < 0)
        {
            currentHP = 0;
        }
      
        UpdateHearts(currentHP);
    }

    
    public void IncreaseHP(float amount) {
        currentHP += amount;

        if (currentHP > maxHP) {
            currentHP = maxHP;
        }

        UpdateHearts(currentHP);
    }


    private void UpdateHearts(float hp) {
    
        // Example with maxHP 6 and hp 2.5: this gives two full hearts, one half heart (2.5 − 2 is
        // approximately 0.5) and 6 − 2 − 1 = 3 empty hearts. A remainder other than 0.5, such as
        // 0.3, draws no half icon and is dropped.
        int fullHearts = Mathf.FloorToInt(hp);  // Full hearts
        int halfHearts = (Mathf.Approximately(hp - fullHearts, 0.5f)) ? 1 : 0;  // Half heart if there's a half-heart
        int emptyHearts = Mathf.FloorToInt(maxHP) - fullHearts - halfHearts;  // Empty hearts to fill up the rest

        // Remove old hearts
        for (int i = transform.childCount - 1; i >= 0; i--) {
            Destroy(transform.GetChild(i).gameObject);
        }

        // Instantiate full hearts
        for (int i = 0; i < fullHearts; i++) {
            // Every slot, whatever its icon, uses the full heart template's width plus
            // heartSpacing as its stride. Slot i therefore sits at i times that stride on x.
            Image heartImage = Instantiate(fullHeart, transform);
            heartImage.rectTransform.anchoredPosition = new Vector2(i * (fullHeart.rectTransform.rect.width + heartSpacing), 0);
        }

        // Instantiate half hearts (if applicable)
        for (int i = 0; i < halfHearts; i++) {
            Image halfHeartImage = Instantiate(halfHeart, transform);
            halfHeartImage.rectTransform.anchoredPosition = new Vector2((i + fullHearts) * (fullHeart.rectTransform.rect.width + heartSpacing), 0);
        }

        // Instantiate empty hearts
        for (int i = 0; i < emptyHearts; i++) {
            Image emptyHeartImage = Instantiate(emptyHeart, transform);
            emptyHeartImage.rectTransform.anchoredPosition = new Vector2((i + fullHearts + halfHearts) * (fullHeart.rectTransform.rect.width + heartSpacing), 0);
        }
    }

    private void Update()
    {
    }
}
