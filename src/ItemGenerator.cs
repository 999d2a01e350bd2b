/*
 * Spawns a random prefab from items every generationInterval seconds, at height generationY and a
 * random x from -8 to 4. It does this in an endless coroutine started from Start.
 */
using UnityEngine;

public class ItemGenerator : MonoBehaviour
{
    
    public GameObject[] items;
    public float generationInterval = 2f;   
    public float generationY;          

    void Start() {
        StartCoroutine(GenerateItem());  
    }

    private System.Collections.IEnumerator GenerateItem() {
       
        while (true) {
            
            Vector2 generationPosition = new Vector2(
                Random.Range(-8f, 4f),       
                generationY                  
            );

           
            // The integer overload excludes its maximum, so the index stays below items.Length.
            int randomIndex = Random.Range(0, items.Length);

         
            Instantiate(items[randomIndex], generationPosition, Quaternion.identity);

           
            yield return new WaitForSeconds(generationInterval);
        }
    }

}
